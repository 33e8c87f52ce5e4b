/*
 * A generic confirmation popup, configured by a ConfirmPopUp object passed as Init data that
 * supplies its text, its callbacks and whether to show an IAP button.
 */
using System;
using UnityEngine;

public class ConfirmPopUp
{
    public string text;
    public Action OnConfirm;
    public Action OnDecline;
    public bool HideHud;
    public bool ShowIAP;
}

public class ConfirmPopUpView : View
{
    public UILabel label;
    ConfirmPopUp confirmPopUp;
    public UIButton ConfirmButton;
    public UIButton DeclineButton;
    public UIButton OkButton;
    public GameObject IAPButton;

    /// <summary>
    /// data must be a ConfirmPopUp. A null OnDecline switches the popup to a single OK button
    /// instead of Confirm and Decline.
    /// </summary>
    public override void Init(object data, object secondaryData = null)
    {
        confirmPopUp = data as ConfirmPopUp;
        label.text = confirmPopUp.text;

        if (confirmPopUp.OnDecline == null)
        {
            ConfirmButton.gameObject.SetActive(false);
            DeclineButton.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(true);
        }
        else
        {
            ConfirmButton.gameObject.SetActive(true);
            DeclineButton.gameObject.SetActive(true);
            OkButton.gameObject.SetActive(false);
        }

        IAPButton.SetActive(confirmPopUp.ShowIAP);
    }

    /// <summary>
    /// PressYes and PressNo only invoke the callbacks; hiding the popup is left to those callbacks.
    /// Each callback must be set on any popup whose button calls it.
    /// </summary>
    public void PressYes()
    {
        confirmPopUp.OnConfirm();
    }

    public void PressNo()
    {
        confirmPopUp.OnDecline();
    }
}
