/*
 * Reports player behaviour to analytics services. Most methods log Firebase Analytics events with
 * named parameters, and every shard expense goes through ShardSpend. Purchases are parsed from the
 * Unity IAP receipt and passed to the backend and to Kochava, and a few events go to Facebook app
 * events. Events that must count once per device store a flag in ObscuredPrefs, through
 * checkIfAlreadySentThisData or the key checks in StartFunnelEvent and AdminEvent.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using Firebase.Analytics;
using Kochava;
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Analytics : Singleton<Analytics> {
    public static string TYPE_SHOP = "Shop";
    public static string TYPE_FIGHT = "Fight";
    public static string TYPE_QUEST = "Quest";
    public static string TYPE_REDEEM = "Redeem";
    public static string TYPE_START = "Start";
    public static string TYPE_PVPCHEST = "PVPChest";
    public static string TYPE_CHEST = "Chest";
    public static string TYPE_UNSTUCK = "Unstuck";
    public static string TYPE_EXPERIMENT = "Experiment";
    public static string CURRENCY_GOLD = "Gold";

    /// <summary>
    /// setCurrentScreen passes the enum value's name as both the screen name and the screen class.
    /// </summary>
    public enum ScreenName {
        Start,
        CreateCharacter,
        World,
        BattlePvE,
        BattlePvP,
        Intro
    }

    public Analytics () {

    }

    public void initialize () {
     
    }


    // PVP ANALYTICS
    public void newPVPFightSearch () {

    }

    public void newPVPFightFound () {

    }

    public void newPVPFightCompletedOK () {
      
    }

    public void newPVPFightCompletedError () {

    }

    // Economy
    public void BloodStonePurchase (BloodStonePurchaseType type, int costInShards) {
        // Reported as a shard spend at location Bloodstone, with the purchase type's enum name as
        // the item.
        ShardSpend("Bloodstone", type.ToString(), costInShards);
    }

    public void BoostDecision (BoostEventType type, string choice, int cost) {
        Parameter BoostType = new Parameter("BoosterType", type.ToString());
        Parameter BoostChoice = new Parameter("BoosterChoice", choice);
        Parameter BoostCost = new Parameter("Cost", cost);
        FirebaseAnalytics.LogEvent("BoostDecision", BoostType, BoostChoice, BoostCost);

        // The choice is logged even when it is free; only a positive cost also counts as shard
        // spending.
        if (cost > 0) {
            ShardSpend("Booster", type.ToString(), cost);
        }
    }

    public void CosmeticPurchase (CosmeticType type, int costInShards) {
        ShardSpend("Cosmetics", type.ToString(), costInShards);
    }

    /// <summary>
    /// Common shard expense event: the currency is always Shards, the amount goes in the standard
    /// value parameter, and where names the game area in a custom SpendLocationInGame parameter.
    /// </summary>
    public void ShardSpend (string where, string what, int costInShards) {
        Parameter ShopItem = new Parameter(FirebaseAnalytics.ParameterItemName, what);
        Parameter ShardCurrency = new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, "Shards");
        Parameter expenseValue = new Parameter(FirebaseAnalytics.ParameterValue, costInShards);
        Parameter whereSpent = new Parameter("SpendLocationInGame", where);
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSpendVirtualCurrency, ShopItem, ShardCurrency, expenseValue, whereSpent);
    }

    public void PurchaseEvent (Product product, string type, string source) {
        // Nothing is reported for a product without a receipt, or one missing metadata or
        // definition.
        if (product == null || product.metadata == null || product.definition == null || !product.hasReceipt)
            return;

        ParsedReceipt parsedReceipt = null;
        PayloadAndroid payloadAndroid = null;
        // Three separate try blocks keep a failure in parsing, backend sending or Kochava sending
        // from stopping the steps after it; a failed parse leaves the receipt objects null, and
        // they are still passed on.
        try {
            var deserializeSettings = new Newtonsoft.Json.JsonSerializerSettings();
            deserializeSettings.MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore;
            // The Unity IAP receipt is JSON with Store, TransactionID and Payload; on Android the
            // Payload is itself JSON carrying json and signature, so it is parsed a second time.
            // Ignoring missing members skips receipt fields the classes lack instead of throwing.
            parsedReceipt = Newtonsoft.Json.JsonConvert.DeserializeObject<ParsedReceipt>(product.receipt, deserializeSettings);
            payloadAndroid = null;
            if (Application.platform == RuntimePlatform.Android)
                payloadAndroid = Newtonsoft.Json.JsonConvert.DeserializeObject<PayloadAndroid>(parsedReceipt.Payload, deserializeSettings);
        } catch (Exception e) {
            Debug.LogWarning("Could not parse purchase receipt!");
            Debug.LogWarning("Exception: " + e.Message);
        }

        try {
            Backend.Instance.SendPurchaseData(product, type, source, parsedReceipt, payloadAndroid);
        } catch (Exception e) {
            Debug.LogWarning("Could not send purchasedata to GS!");
            Debug.LogWarning("Exception: " + e.Message);
        }

        try {
            SendPurchaseDataToKochava(product, parsedReceipt, payloadAndroid);
        } catch (Exception e) {
            Debug.LogWarning("Could not send purchasedata to Kochava!");
            Debug.LogWarning("Exception: " + e.Message);
        }
    }



    /// <summary>
    /// Builds a Kochava purchase event from the localized price and from what
    /// H.getLastPartOfPurchaseID returns for the product id. Android attaches the Google Play
    /// receipt json and signature, iOS attaches the base64 payload, and other platforms send
    /// nothing. If receipt parsing failed, the null objects make this throw, which PurchaseEvent
    /// catches and logs.
    /// </summary>
    void SendPurchaseDataToKochava (UnityEngine.Purchasing.Product product, ParsedReceipt parsedReceipt, PayloadAndroid payloadAndroid) {
        if (Application.platform == RuntimePlatform.Android) {
            var eventPurchase = new Kochava.Event(Kochava.EventType.Purchase);
            eventPurchase.price = (double)product.metadata.localizedPrice;
            eventPurchase.name = H.getLastPartOfPurchaseID(product.definition.id); ;
            eventPurchase.setReceiptFromGooglePlayStore(payloadAndroid.json, payloadAndroid.signature);
            Tracker.SendEvent(eventPurchase);
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            var eventPurchase = new Kochava.Event(Kochava.EventType.Purchase);
            eventPurchase.price = (double)product.metadata.localizedPrice;
            eventPurchase.name = H.getLastPartOfPurchaseID(product.definition.id);
            eventPurchase.setReceiptFromAppleAppStoreBase64EncodedString(parsedReceipt.Payload);
            Tracker.SendEvent(eventPurchase);
        }
    }

    [Serializable]
    public class ParsedReceipt {
        public string Store;
        public string TransactionID;
        public string Payload;

        /// <summary>
        /// Json.NET calls this parameterless constructor, so fields missing from the receipt JSON
        /// stay empty strings instead of null.
        /// </summary>
        public ParsedReceipt () {
            Store = TransactionID = Payload = string.Empty;
        }

        public ParsedReceipt (string store, string transactionID, string payload) {
            Store = store;
            TransactionID = transactionID;
            Payload = payload;
        }

    }
    [Serializable]
    public class PayloadAndroid {
        public string json;
        public string signature;

        public PayloadAndroid () {
            json = signature = string.Empty;
        }

        public PayloadAndroid (string _json, string _signature) {
            json = _json;
            signature = _signature;
        }
    }

    public void ShardPurchase (string source, int package) {
        Parameter SPSource = new Parameter("PurchaseSource", source);
        Parameter package1 = new Parameter("Amount", package);
        FirebaseAnalytics.LogEvent("ShardPurchase", SPSource, package1);
    }

    public void InstaFinishCrafting (string source, int cost) {
        ShardSpend("InstaCraft", source, cost);
    }

    public void startQuest (string quest) {
        string identifier = H.RemoveSpecialCharacters(quest);

        // The start and finish suffixes give each quest two separate once-only flags, so a quest's
        // start and its end are each logged once per device.
        if (checkIfAlreadySentThisData(identifier + "start"))
            return;

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelStart, FirebaseAnalytics.ParameterLevelName, identifier);
    }

    public void finishQuest (string quest) {
        string identifier = H.RemoveSpecialCharacters(quest);

        if (checkIfAlreadySentThisData(identifier + "finish"))
            return;

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelEnd, FirebaseAnalytics.ParameterLevelName, identifier);
    }

    /// <summary>
    /// Returns true if the id was flagged before; otherwise it flags and saves the id and returns
    /// false, so the caller logs only on the first call. For example, Q1start returns false once
    /// and then true in every later session, because the flag persists in ObscuredPrefs and is not
    /// tied to a character.
    /// </summary>
    bool checkIfAlreadySentThisData (string id) {
        if (ObscuredPrefs.HasKey(id) && ObscuredPrefs.GetBool(id)) {
            return true;
        }

        ObscuredPrefs.SetBool(id, true);
        ObscuredPrefs.Save();
        return false;
    }

    public void achievmentCompleted (string achivementName, int playerLevel) {
        string identifier = H.RemoveSpecialCharacters(achivementName);
        if (checkIfAlreadySentThisData(identifier))
            return;

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventUnlockAchievement, FirebaseAnalytics.ParameterAchievementId, identifier);

    }

    public void fightWon (EnemyEnum enemy, int playerLevel) {

    }


    public void fightLost (EnemyEnum enemy, int playerLevel) {

    }

    public void fightStarted (EnemyEnum enemy, int playerLevel) {

    }

    public void sendFacebookEvent (string eventString) {
        try {
            // The event name gets a Custom prefix, so EnteredAvan is logged as CustomEnteredAvan;
            // SDK exceptions are logged as warnings, not rethrown.
            FB.LogAppEvent("Custom" + eventString);
        } catch (Exception ee) {
            Debug.LogWarning(ee.Message);
        }
    }

    public void sendTutorialCompletedToFacebook () {
        try {
            // Uses Facebook's standard tutorial-completion event name.
            FB.LogAppEvent("fb_mobile_tutorial_completion");
        } catch (Exception ee) {
            Debug.LogWarning(ee.Message);
        }
    }

    public void trackGold (int amount, string type, int sourceID) {


    }

    public void trackGold (int amount, string type, string sourceID = "") {

    }

    public void trackLegitAPKSource (bool legit) {
        try {
            // Sets a Firebase user property rather than logging an event, so the value describes
            // the user instead of one action.
            if (legit) {
                FirebaseAnalytics.SetUserProperty("AndroidInstallValidity", "Legit");
            } else {
                FirebaseAnalytics.SetUserProperty("AndroidInstallValidity", "Ripped");
            }
        } catch {
            H.print("Failed to send analytics");
        }
    }


    public void trackLineage (string lineage) {
        // Uses a single fixed flag, so only the first lineage selection on this device is logged.
        if (checkIfAlreadySentThisData("lineageselection"))
            return;

        FirebaseAnalytics.LogEvent("LineageSelected", "Lineage", lineage);
    }

    public void trackWatchedFirstIntro (bool watchedIntro) {

    }

    public void setCurrentScreen (Analytics.ScreenName screenName) {
        FirebaseAnalytics.SetCurrentScreen(screenName.ToString(), screenName.ToString());
    }

    public void setNGPlus (int resetCount) {
        // The level is sent as text with a plus sign, so a resetCount of 2 logs +2.
        FirebaseAnalytics.LogEvent("NGPlusStarted", new Parameter("Level", "+" + resetCount));
    }

    /// <summary>
    /// Logs each start funnel step once per device, and only while ResetCount is 0. Step X uses the
    /// flag StartFunnel:X and the Firebase event SFX. For instance, ExitStartingVillage also sends
    /// Facebook's tutorial-completion event and Firebase's tutorial-complete event before
    /// SFExitStartingVillage. The flag is saved only after logging.
    /// </summary>
    public void StartFunnelEvent (StartFunnelStep funnelStep) {
        string key = "StartFunnel:" + funnelStep.ToString();
        string firebaseStep = "SF" + funnelStep.ToString();

        if (Character.Instance.ResetCount > 0)
            return;

        if (ObscuredPrefs.GetBool(key))
            return;

        // Send some extra information if it is one of the important funnel steps
        if (funnelStep == StartFunnelStep.PressOkPPandToS) {
         FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin);
        }
        else if (funnelStep == StartFunnelStep.ExitStartingVillage) {
           sendTutorialCompletedToFacebook();
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete);
        }
        else if (funnelStep == StartFunnelStep.EnteredAvan) {
            sendFacebookEvent(funnelStep.ToString());
        }
        else if (funnelStep == StartFunnelStep.RevealWM) {
            sendFacebookEvent(funnelStep.ToString());
        }

        // Send event to Firebase that it has happend.
        FirebaseAnalytics.LogEvent(firebaseStep);
        ObscuredPrefs.SetBool(key, true);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Sets the Admin1 flag once; nothing is sent to any analytics service.
    /// </summary>
    public void AdminEvent () {
        string key = "Admin1";

        if (ObscuredPrefs.GetBool(key))
            return;

        ObscuredPrefs.SetBool(key, true);
        ObscuredPrefs.Save();
    }

    public void TrackBattleAction(string action, int fpCost) {
        // Character.Instance.Level is cast to int for the Firebase parameter.
        FirebaseAnalytics.LogEvent(
            "BattleAction",
            new Parameter("Action", action),
            new Parameter("PlayerLevel", (int)Character.Instance.Level),
            new Parameter("FPCost", fpCost)
        );
    }

    /// <summary>
    /// With no arguments, the defaults report a finished ad from the Unity network.
    /// </summary>
    public void trackAd (string result = "Finished", string network = "Unity") {
        FirebaseAnalytics.LogEvent(
            "Advertisement",
            new Parameter("Result", result),
            new Parameter("Network", network)
        );
    }
}
