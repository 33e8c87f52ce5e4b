/*
 * Opens the storage view in upgrade mode when the player has the full version or any support type.
 * Otherwise it shows a "locked" confirm popup whose purchase option follows ShowSupport.
 * OnInteractionFinished runs right after the lair opens, or when the popup is confirmed.
 */
using System;
using UnityEngine;

public class VampiresLairArea : AreaInteractable
{   
    public bool ShowSupport;

    public override void OnInteract(Action OnInteractionFinished = null)
    {
        if (UnlockedManager.HasFullVersion())
        {
            OpenLair(OnInteractionFinished);
            return;
        }

        // Any support type other than None also unlocks the lair.
        if(Singleton<Character>.Instance.GetSupportType() == SupportType.None)
        {
            ConfirmPopUp popUP = new ConfirmPopUp();
            popUP.ShowIAP = ShowSupport;
            popUP.OnConfirm = () =>
            {
                MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
                OnInteractionFinished?.Invoke();
            };
            popUP.text = "It's locked.";
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, popUP);
        }
        else
        {
            OpenLair(OnInteractionFinished);
        }
    }

    void OpenLair(Action OnInteractionFinished)
    {
        InitInventory init = new InitInventory();
        init.isStorage = true;
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.UpgradeViewStorage, null, init);
        OnInteractionFinished?.Invoke();    
    }
}
