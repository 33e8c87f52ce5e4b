/*
 * Runs the supporter-tier purchase screen. Init stores the open options from an IAPInit, or
 * defaults for any other data. Show sets which tier buttons are visible for the character's
 * current SupportType. The purchase callbacks turn a completed product into a tier: they record it
 * locally and on the backend, log an analytics event tagged with the stored source, and close the
 * view one frame later. startPurchase and endPurchase bracket a purchase with a loading window,
 * and both purchase callbacks hide that window before doing anything else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class IAPView : View
{
    public GameObject supportButton;
    public GameObject patronButton;
    public GameObject guardianButton;
    public GameObject ThankYouText;
    /// <summary>
    /// Set in Init; when true, Show defers the Hud button toggle and base.Show by 0.4 seconds.
    /// </summary>
    private bool doDelay;
    /// <summary>
    /// Set in Init; when true, Close only hides this view through the ViewManager instead of
    /// running the base close.
    /// </summary>
    private bool onlyCloseIapWhenClosing;
    /// <summary>
    /// Passed as the source to every purchase analytics event; reset to "Unknown" whenever Init
    /// gets data that is not an IAPInit.
    /// </summary>
    public string purchasesource = "Unknown";
    /// <summary>
    /// Init the view with data.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="secondaryData"></param>
    public override void Init(object data, object secondaryData = null)
    {
        if (data is IAPInit)
        {
            IAPInit initInfo = data as IAPInit;
            doDelay = initInfo.doDelay;
            onlyCloseIapWhenClosing = initInfo.onlyCloseIapWhenClosing;
            purchasesource = initInfo.openSource;
        }
        else
        {
            // Any other data, including null, resets all three options, so values from an earlier
            // opening don't carry over.
            doDelay = false;
            onlyCloseIapWhenClosing = false;
            purchasesource = "Unknown";
        }

        base.Init(data, secondaryData);
    }

    public override void Show()
    {
        if (doDelay)
        {
            // Invoke calls by method name, so renaming InvokedSetup breaks this deferred call
            // without a compile error; the button states below are set at once either way.
            Invoke("InvokedSetup", .4f);
        }
        else
        {
            InvokedSetup();
        }

        ThankYouText.SetActive(false);
        //Toggle the button to purchase on the obtained support status
        switch (Character.Instance.GetSupportType())
        {
            // Each tier hides the buttons for itself and the tiers below it. For example, a Patron
            // sees only the Guardian button, and a Guardian sees no buttons and gets the thank-you
            // text instead.
            case SupportType.None:
                supportButton.SetActive(true);
                patronButton.SetActive(true);
                guardianButton.SetActive(true);
                break;
            case SupportType.Supporter:
                supportButton.SetActive(false);
                patronButton.SetActive(true);
                guardianButton.SetActive(true);
                break;
            case SupportType.Patron:
                supportButton.SetActive(false);
                patronButton.SetActive(false);
                guardianButton.SetActive(true);
                break;
            case SupportType.Guardian:
                supportButton.SetActive(false);
                patronButton.SetActive(false);
                guardianButton.SetActive(false);
                ThankYouText.SetActive(true);
                break;
        }
    }

    private void InvokedSetup()
    {
        Hud.Instance.ToogleButtons(false);
        base.Show();
    }

    public override void Close()
    {
        // Hides only the IAP view, leaving whatever view it was opened over in place.
        if (onlyCloseIapWhenClosing)
            ViewManager.Instance.HideView(ViewType.IapView);
        else
            base.Close();
    }

    public void BuySupporter(Product product)
    {
        // The three Buy methods differ only in the tier passed here; all of them log the same
        // "Support" category with the product and the stored source.
        SetIsSupporter(SupportType.Supporter);
        Analytics.Instance.PurchaseEvent(product, "Support", purchasesource);
        BasicUI.Instance.showMessage("Thank you for supporting us!");
    }

    public void BuyPatron(Product product)
    {
        SetIsSupporter(SupportType.Patron);
        Analytics.Instance.PurchaseEvent(product, "Support", purchasesource);
        BasicUI.Instance.showMessage("Thank you for supporting us!");
    }

    public void BuyGuardian(Product product)
    {
        SetIsSupporter(SupportType.Guardian);
        Analytics.Instance.PurchaseEvent(product, "Support", purchasesource);

        BasicUI.Instance.showMessage("Thank you for supporting us!");
    }

    public void OnPurchaseCompleted(Product product)
    {
        // Hides the loading window first, so it is gone even if the ID check below throws.
        endPurchase();
        Debug.Log("ALNEREL OnPurchaseCompleted called in IAPView with ID " + H.getLastPartOfPurchaseID(product.definition.id) + ". Current scene: " + SceneManager.GetActiveScene().name);

        if (product.definition.id == GameConstants.IAP_ID_SUPPORTER)
        {
            BuySupporter(product);
        }
        else if (product.definition.id == GameConstants.IAP_ID_PATRON)
        {
            BuyPatron(product);
        }
        else if (product.definition.id == GameConstants.IAP_ID_GUARDIAN)
        {
            BuyGuardian(product);
        }
        else
        {
            // An ID other than the three tier constants ends here, after the loading window was
            // already hidden and without any tier change.
            throw new Exception("Player tried to purchase an ID that is not allowed here: " + product.definition.id);
        }
    }

    public void startPurchase()
    {
        BasicUI.Instance.showSmallLoadingWindow();
    }

    public void endPurchase()
    {
        BasicUI.Instance.hideAnyLoadingWindow();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason)
    {
        endPurchase();
        Debug.Log("ALNEREL OnPurchaseFailed called in IAPView with ID " + H.getLastPartOfPurchaseID(product.definition.id) + ". Error: " + purchaseFailureReason.ToString() + ". Current scene: " + SceneManager.GetActiveScene().name);
        ConfirmPopUp confirmData = new ConfirmPopUp();
        // Maps each failure reason to a message; a reason not listed falls to default and adds no
        // message before the product ID line is appended.
        switch (purchaseFailureReason)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                confirmData.text = "Purchasing not available";
                break;
            case PurchaseFailureReason.ExistingPurchasePending:
                confirmData.text = "Error trying to purchase. Existing Purchase Pending.";
                break;
            case PurchaseFailureReason.ProductUnavailable:
                confirmData.text = "Error trying to purchase. Product Unavailable";
                break;
            case PurchaseFailureReason.SignatureInvalid:
                confirmData.text = "Signature Invalid";
                break;
            case PurchaseFailureReason.UserCancelled:
                confirmData.text = "Purchase Cancelled";
                break;
            case PurchaseFailureReason.PaymentDeclined:
                confirmData.text = "Payment Declined";
                break;
            case PurchaseFailureReason.DuplicateTransaction:
                confirmData.text = "Duplicate Transaction";
                break;
            case PurchaseFailureReason.Unknown:
                confirmData.text = "Error trying to purchase. Unknown Error.";
                break;
            default:
                break;
        }
        //We show only the ID here because it is the same id on iOS and Android and is easier to read
        confirmData.text += "\nProduct ID: " + H.getLastPartOfPurchaseID(product.definition.id);

        // Confirming only hides the popup; the IAP view stays as it was.
        confirmData.OnConfirm = delegate
        {
            ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
        };
        ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmData);
    }

    private void SetIsSupporter(SupportType type)
    {
        // The local tier is set before the backend call and is not undone if the server reports
        // failure; the callback only logs a warning.
        Character.Instance.SetSupporter(type);
        Backend.Instance.SetPlayerSupporter((x) =>
        {
            if (!x)
            {
                Debug.LogWarning("Could not set player supporttype on server!");
            }
        }, type);
        Ads.Instance.SetUnseenBarrelsAsSeen();

        // Unity can't start a coroutine on an inactive GameObject, so the delayed close only runs
        // while this view is shown.
        if (gameObject.activeInHierarchy)
            StartCoroutine(closeInOneFrame());

        // Refreshes the support section of the cosmetics view, but only if that view is open, so
        // it reflects the new tier.
        CosmeticsView cmView = ViewManager.Instance.CosmeticView;
        if (cmView.gameObject.activeInHierarchy)
            cmView.SetUpSupport();
    }

    IEnumerator closeInOneFrame()
    {
        // Waits one frame before Close, so the rest of SetIsSupporter and the Buy method that
        // called it finish first.
        yield return null;
        Close();
    }


}
