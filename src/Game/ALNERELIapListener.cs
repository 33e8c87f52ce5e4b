/*
 * Handles Unity IAP purchase results. Each callback first hides the loading window that
 * startPurchase opened, then sorts the product ID into one of two fixed groups. Shard packs are
 * granted at once only in the scene named mainscene; in any other scene the shard count parsed
 * from the store title is stored in ObscuredPrefs instead. Supporter-group IDs either unlock the
 * full version or raise a stored support level that never goes down. Any other ID throws, after
 * the window is already closed.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class ALNERELIapListener : MonoBehaviour {

    public ALNERELIapListener() {
    }

    /// <summary>
    /// Both result callbacks call endPurchase as their first step, so this window closes even when
    /// later handling throws.
    /// </summary>
    public void startPurchase() {
        MonoSingleton<BasicUI>.Instance.showSmallLoadingWindow();
    }

    public void endPurchase() {
        MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();
    }

    public void OnPurchaseCompleted(Product product) {
        endPurchase();
        Debug.Log ("ALNEREL OnPurchaseCompleted called in IAPListener with ID " + H.getLastPartOfPurchaseID (product.definition.id) + ". Current scene: " + SceneManager.GetActiveScene ().name);

        // These IDs are paid out as shards. The supporter-group IDs below take a separate path,
        // and an ID in neither list reaches the exception.
        List<string> shardIds = new List<string> {
            GameConstants.IAP_ID_SHARDS1, GameConstants.IAP_ID_SHARDS2, GameConstants.IAP_ID_SHARDS3, GameConstants.IAP_ID_SHARDS4
        };

        List<string> supporterIds = new List<string>
        {
            GameConstants.IAP_ID_SUPPORTER, GameConstants.IAP_ID_PATRON , GameConstants.IAP_ID_GUARDIAN, GameConstants.IAP_ID_FULLVERSION
        };

        if (shardIds.Contains(product.definition.id))
        {
            // Only the scene named exactly "mainscene" takes the immediate grant path; in any
            // other scene nothing is added to the character now.
            if (SceneManager.GetActiveScene().name == "mainscene")
            {
                FinishShardPurchase(product);
            }
            else
            {
                // The amount is parsed from the localized store title, not from the product ID.
                // SetInt replaces any value already under this key rather than adding to it.
                int shardbonus = H.parseNumberOfShardsFromTitle(product.metadata.localizedTitle);
                ObscuredPrefs.SetInt("addPurchasedShards", shardbonus);
                ObscuredPrefs.Save();
            }
        }
        else if (supporterIds.Contains(product.definition.id))
        {
            // Stored levels are 1 for supporter, 2 for patron and 3 for guardian, and 0 when the
            // key is unset.
            int currentSupportLevel = ObscuredPrefs.GetInt("SupportType", 0);
            H.print("Current support level: " + currentSupportLevel);

            // The full-version product calls SetIsUnlocked and leaves SupportType untouched. Each
            // tier below writes its level only if the stored level is lower, so the level never
            // drops: with a stored 2, buying supporter changes nothing, while guardian raises it
            // to 3.
            if ((ObscuredString)product.definition.id == GameConstants.IAP_ID_FULLVERSION)
            {
                UnlockedManager.SetIsUnlocked();
            }
            else if ((ObscuredString)product.definition.id == GameConstants.IAP_ID_SUPPORTER && currentSupportLevel < 1)
            {
                ObscuredPrefs.SetInt("SupportType", 1);
                ObscuredPrefs.Save();
            }
            else if ((ObscuredString)product.definition.id == GameConstants.IAP_ID_PATRON && currentSupportLevel < 2)
            {
                ObscuredPrefs.SetInt("SupportType", 2);
                ObscuredPrefs.Save();
            }
            else if ((ObscuredString)product.definition.id == GameConstants.IAP_ID_GUARDIAN && currentSupportLevel < 3)
            {
                ObscuredPrefs.SetInt("SupportType", 3);
                ObscuredPrefs.Save();
            }
        }
        else
        {
            // The loading window is already hidden here, and the message shows only the last part
            // of the ID.
            throw new Exception("Purchase ID that is not handled in IapListener: " + H.getLastPartOfPurchaseID(product.definition.id));
        }
    }

    /// <summary>
    /// Adds the parsed shard count to the character, then saves, sends two analytics events and
    /// shows a confirmation. AddDarkShards runs before SaveData so that the save includes the new
    /// shards.
    /// </summary>
    private void FinishShardPurchase(Product product)
    {
        int shardbonus = H.parseNumberOfShardsFromTitle(product.metadata.localizedTitle);
        Singleton<Character>.Instance.AddDarkShards(shardbonus, false);
        PersistenceManager.SaveData(null, false);
        string message = "You have purchased " + shardbonus + " Shards.";
        Singleton<Analytics>.Instance.ShardPurchase("IAPListener", shardbonus);
        Singleton<Analytics>.Instance.PurchaseEvent(product, "Shards", "IAPListener");
        MonoSingleton<BasicUI>.Instance.showMessage(message);
    }

    /// <summary>
    /// Maps each listed failure reason to a text in a local variable; a reason outside these cases
    /// leaves it null.
    /// </summary>
    public void OnPurchaseFailed (Product product, PurchaseFailureReason purchaseFailureReason) {
		endPurchase();
		Debug.Log ("ALNEREL OnPurchaseFailed called in IAPListener with ID " + H.getLastPartOfPurchaseID (product.definition.id) + ". Error: " + purchaseFailureReason.ToString () + ". Current scene: " + SceneManager.GetActiveScene ().name);
        string message = null;
        switch (purchaseFailureReason) {
        case PurchaseFailureReason.PurchasingUnavailable:
                // Indicates that the user has disabled in-app purchase.
                message = "Purchasing not available";
            break;
        case PurchaseFailureReason.ExistingPurchasePending:
                message = "Error trying to purchase. Existing Purchase Pending.";
            break;
        case PurchaseFailureReason.ProductUnavailable:
                message = "Error trying to purchase. Product Unavailable";
            break;
        case PurchaseFailureReason.SignatureInvalid:
                message = "Signature Invalid";
            break;
        case PurchaseFailureReason.UserCancelled:
                message = "Purchase Cancelled";
            break;
        case PurchaseFailureReason.PaymentDeclined:
                message = "Payment Declined";
            break;
        case PurchaseFailureReason.DuplicateTransaction:
                message = "Duplicate Transaction.";
            break;
        case PurchaseFailureReason.Unknown:
                // Indicates a general purchase error.
                message = "Error trying to purchase. Unknown Error.";
            break;
        }
    }
}
