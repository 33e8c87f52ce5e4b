/*
 * Brings up the PVP leaderboard on interaction and labels the overlay "Read".
 */
using System;
using UnityEngine;

class PVPLeaderboardsArea : AreaInteractable
{
    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        PVPLeaderboardManager.Instance.BringUpLeaderboard();
    }

    public override string GetOverlayName()
    {
        return "Read";
    }
}
