/*
 * Hands interaction to OnlineManager.pvpBookClicked and labels the overlay "Circle of Blood".
 */
using System;
using UnityEngine;

class PVPBookArea : AreaInteractable
{
    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        OnlineManager.Instance.pvpBookClicked();
    }

    public override string GetOverlayName()
    {
        return "Circle of Blood";
    }
}
