/*
 * Marks the player as inside the PVP arena while in this area, tells OnlineManager on leaving, and
 * shows no interaction button.
 */
using UnityEngine;

class PVPEngageArea : AreaInteractable
{
    public override void OnEnter()
    {
        OnlineManager.Instance.isInsideArena = true;
    }

    public override void OnExit()
    {
        OnlineManager.Instance.isInsideArena = false;
        OnlineManager.Instance.exitedPVPArea();
    }

    // never show engage button
    public override bool ShowInteractionButton()
    {
        return false;
    }
}
