/*
 * Opens the forge view on interaction and, when showAnvilMark is set, shows an anvil icon from
 * Awake.
 */
using System;
using UnityEngine;

public class ForgeArea : AreaInteractable
{
    public bool showAnvilMark;

    public void Awake()
    {
        if (showAnvilMark)
        {
            SetUpIcon(FloatingIconType.Anvil);
        }
    }

    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        ViewManager.Instance.ActivateView(ViewType.ForgeView);
    }

}
