/*
 * Shows the reward screen after a won fight and credits the rewards to the character when it
 * closes. Init stores the BattleResult. Show picks a boost event, fills the XP and loot data and
 * resets the widgets. If there is a boost, it waits on the boost panel until the player buys it,
 * watches an ad or skips. ApplyBooster changes the result or the loot before StartVictoryScreen
 * runs the GiveStuff coroutine, which animates XP, level-ups, coins, items and shards or
 * bloodstones. XP, gold and shards are only written to the character in Close, so the whole
 * animation works on the uncredited BattleResult.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public class VictoryView : View
{
    /// <summary>
    /// Seconds each flying coin takes to reach the HUD; it is also the coin's lifetime, and
    /// AddToTotal fires just after it.
    /// </summary>
    private float coinSpeed = 0.9f;
    private bool play;

    /// <summary>
    /// Rewards shown in the three item slots, by index 0 to 2. A picked-up entry is set to null
    /// rather than removed, so slot numbers stay aligned with list positions.
    /// </summary>
    private List<Item> loot = new List<Item>();
    public GameObject coinPrefab;
    public GameObject coinHolder;
    public GameObject NoLootLabel;
    public UISprite darkScreen;
    public UISlider xpBar;
    public UISprite coin;
    public UILabel coinLabel;
    public UILabel xpLabel;
    public UILabel labelLevel;
    public UILabel xpToReach;
    public UILabel extraLabel;
    public UISprite newAbilitySprite;
    public GameObject newAbility;
    public ParticleSystem levelUpParticles1;
    public ParticleSystem levelUpParticles2;
    public ParticleSystem levelUpParticles3;
    public UISprite coinTotal;
    public UILabel maxHpLabl;
    public UILabel shardsLabel;
    public GameObject shards;
    public UILabel bloodStonesLabel;
    public GameObject bloodstone;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject CloseButton;
    public GameObject SpeedUpButton;

    /// <summary>
    /// Level shown on screen. It starts at the character's level and is raised locally during the
    /// XP animation, ahead of the real XP credit in Close.
    /// </summary>
    private ObscuredInt level;
    private bool isSpeeding = false;

    /// <summary>
    /// Picked-up items the inventory refused; they are handed to the inventory as overflow when the
    /// view closes.
    /// </summary>
    private List<Item> overFlowLoot = new List<Item>();

    /// <summary>
    /// XP progress inside the current level, the width of that level in XP, and the total XP that
    /// level starts at; CalculateXpData sets all three.
    /// </summary>
    private ObscuredInt tempCurrentXp;
    private ObscuredInt xpSpan;
    private ObscuredInt xpNeededForCurrentLevel;

    /// <summary>
    /// Multipliers on the animation waits; SpeedUp lowers them so later waits in GiveStuff get
    /// shorter.
    /// </summary>
    private float speedUpValue = 0.8f;
    private float speedUpValueXp = 0.8f;

    /// <summary>
    /// Guard so Close credits rewards only once per Init.
    /// </summary>
    private ObscuredBool collected;
    /// <summary>
    /// Guard so a boost is applied only once, even if both the ad callback and another path reach
    /// ApplyBooster.
    /// </summary>
    private ObscuredBool boosterApplied;

    private float forModifier = 5;

    Queue<GameObject> coins = new Queue<GameObject>();

    private float currentTotal = 0;

    /// <summary>
    /// Gate for delayed AddToTotal calls; Close clears it so coins still in flight after closing no
    /// longer add to the HUD.
    /// </summary>
    private bool enableAddingFakeGold = false;

    #region BoostEvents!
    /// <summary>
    /// Result passed to Init. Gold and Xp boosts multiply its values in place before they are shown
    /// and credited.
    /// </summary>
    private BattleResult battleResult;

    public GameObject boostparent;
    public UILabel boostCost;
    public UILabel boostHeading;
    public UILabel boostMultiplier;
    public UILabel boostChestDesc;
    public UILabel shardsLabelBoostEvent;
    public GameObject adButton;
    public GameObject skipButton;
    public GameObject buyBoostButton;
    public GameObject noAdsButton;

    private BoostEventType currentBoostEvent;

    /// <summary>
    /// Button positions from the prefab, saved in Awake so SetUpBoosterButtons can put them back
    /// after an earlier event moved them to ±150.
    /// </summary>
    public Vector3 normalPosSkipButton;
    public Vector3 normalPosBuyBoostButton;
    public Vector3 normalPosAdButton;

    public UILabel adAvailable;
    public UILabel adNotAvaible;

    public UILabel activeBoostLabel;

    public UILabel freeAd;

    public UITexture boostTexture;

    public UISprite bsAmount;
    #endregion

    public VictoryView()
    {
    }

    /// <summary>
    /// Reads the layout positions before any SetUpBoosterButtons call can move the buttons.
    /// </summary>
    public void Awake()
    {
        normalPosSkipButton = skipButton.transform.localPosition;
        normalPosBuyBoostButton = buyBoostButton.transform.localPosition;
        normalPosAdButton = adButton.transform.localPosition;
    }

    /// <summary>
    /// Must run before Show. It resets the loot list and both guards so a reused view starts clean
    /// for each fight.
    /// </summary>
    public override void Init(object data, object secondaryData = null)
    {
        battleResult = ((BattleResult)data);
        loot.Clear();
        collected = false;
        boosterApplied = false;
    }

    /// <summary>
    /// Order matters here. SetData sets level and base loot before InitScreen uses level for its
    /// labels. The boost panel is turned on after InitScreen, which hides it.
    /// </summary>
    public override void Show()
    {
        List<BoostEventType> test  = new List<BoostEventType>();

        currentBoostEvent = BoostEventManager.GetBoostEvent(battleResult.enemyDefeated);
        // Starts the view 1000 units to the left and tweens it to the origin over half a second.
        transform.localPosition = new Vector3(-1000, 0, 0);
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(0, 0, 0));

        Hud.Instance.ToogleButtons(false);

        SetData();
        InitScreen();

        if (currentBoostEvent != BoostEventType.None)
        {
            boostparent.SetActive(true);
            boostCost.text = BoostEventManager.GetBoostEventCost(currentBoostEvent).ToString();
            boostHeading.text = BoostEventManager.GetHeadingLabel(currentBoostEvent);
            boostMultiplier.text = BoostEventManager.GetContentLabel(currentBoostEvent);
            boostChestDesc.text = BoostEventManager.GetChestDesc(currentBoostEvent);

            Texture boostSprite = BoostEventManager.GetBoostSprite(currentBoostEvent);
            boostTexture.mainTexture = boostSprite;
            boostTexture.height = boostSprite.height;
            boostTexture.width = boostSprite.width;
            // Shows the player's current shard balance next to the boost cost.
            SetShards();

            // Only the x offset of the artwork changes per event; y and z stay as laid out.
            boostTexture.transform.localPosition = new Vector3(BoostEventManager.GetXOffsetPicture(currentBoostEvent), boostTexture.transform.localPosition.y, boostTexture.transform.localPosition.z);

            if (currentBoostEvent == BoostEventType.ChestBig)
            {
                ShowBsAmount();
            }

            SetUpBoosterButtons();
            // Speeding up is hidden while the player decides; StartVictoryScreen shows the button
            // again.
            SpeedUpButton.gameObject.SetActive(false);
        }
        else
        {
            // Without a boost event, the reward animation starts at once.
            StartVictoryScreen();
        }
    }

    /// <summary>
    /// Lays out the boost buttons. Chest and bloodstone events show only buy and skip, at x = -150
    /// and 150. Other events restore the saved positions and show ad, buy and no-ads. A player with
    /// a support type sees a free ad button instead of buy and no-ads, with ad and skip at -150 and
    /// 150.
    /// </summary>
    private void SetUpBoosterButtons()
    {
        //Remove adButton on chests since they only have on time use per quest!
        if (currentBoostEvent == BoostEventType.ChestMedium || currentBoostEvent == BoostEventType.ChestBig || currentBoostEvent == BoostEventType.BloodStones)
        {
            adButton.SetActive(false);
            buyBoostButton.SetActive(true);
            noAdsButton.SetActive(false);
            skipButton.transform.localPosition = new Vector3(150, skipButton.transform.localPosition.y, skipButton.transform.localPosition.z);
            buyBoostButton.transform.localPosition = new Vector3(-150, buyBoostButton.transform.localPosition.y, buyBoostButton.transform.localPosition.z);
        }
        else
        {
            adButton.SetActive(true);
            freeAd.gameObject.SetActive(false);
            buyBoostButton.SetActive(true);
            noAdsButton.SetActive(true);

            // Only the availability labels differ between these branches; the ad button stays
            // enabled either way, and AdBooster handles the case where no ad can be shown.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                //Can show
                adButton.GetComponent<UIButton>().isEnabled = true;
                adAvailable.gameObject.SetActive(true);
                adNotAvaible.gameObject.SetActive(false);
            }
            else
            {
                adButton.GetComponent<UIButton>().isEnabled = true; ;
                adAvailable.gameObject.SetActive(false);
                adNotAvaible.gameObject.SetActive(true);
            }

            skipButton.transform.localPosition = normalPosSkipButton;
            buyBoostButton.transform.localPosition = normalPosBuyBoostButton;
            adButton.transform.localPosition = normalPosAdButton;

            //Seniority Support
            if (Character.Instance.GetSupportType() != default(SupportType))
            {
                noAdsButton.SetActive(false);
                freeAd.gameObject.SetActive(true);
                adAvailable.gameObject.SetActive(false);
                adNotAvaible.gameObject.SetActive(false);
                buyBoostButton.SetActive(false);
                skipButton.transform.localPosition = new Vector3(150, skipButton.transform.localPosition.y, skipButton.transform.localPosition.z);
                adButton.transform.localPosition = new Vector3(-150, adButton.transform.localPosition.y, adButton.transform.localPosition.z);
            }

        }
    }

    public void ShowBuySupport()
    {
        // Opens the purchase view and marks the source as "Booster" for that view.
        ViewManager.Instance.ActivateView(ViewType.IapView, new IAPInit() { onlyCloseIapWhenClosing = true, openSource = "Booster" });
    }

    public void SetShards()
    {
        shardsLabelBoostEvent.text = Character.Instance.DarkShards.ToString();
    }

    public void PressMoreShards()
    {
        // The purchase source includes the event name, e.g. "BoosterGold".
        ViewManager.Instance.ActivateView(ViewType.Cosmetics, new OpenCosmeticView() { openAsBuyShards = true, PurchaseSource = "Booster" + currentBoostEvent });
    }

    /// <summary>
    /// A player with a support type gets the boost without an ad. Otherwise, if no ad can be shown,
    /// a popup says so and the boost panel stays open. If an ad starts, the decision is logged and
    /// FinishedAdBooster receives the outcome.
    /// </summary>
    public void AdBooster()
    {
        if(Character.Instance.GetSupportType() != default(SupportType))
        {
            ApplyBooster();
            return;
        }

        if(!Ads.Instance.tryToShowAd(WorldObjectId.NoneImportant, FinishedAdBooster))
        {
            ConfirmPopUp confirmPopUpData = new ConfirmPopUp();
            confirmPopUpData.OnConfirm = () => { ViewManager.Instance.HideView(ViewType.ConfirmPopUp); };
            confirmPopUpData.text = "No ad availble.";
            ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUpData);
            return;
        }

        Analytics.Instance.BoostDecision(currentBoostEvent, "Ad", 0);
    }

    public void FinishedAdBooster(ShowResult result)
    {
        // Only a finished ad applies the boost; on a skipped or failed ad the panel stays up so
        // the player can retry, buy or skip.
        if(result == ShowResult.Finished)
        {
            ApplyBooster();
        }
    }

    /// <summary>
    /// When shards are short, opens the shard shop and leaves the boost panel up. Otherwise it
    /// removes the cost, logs the purchase, records it with BoostEventManager and saves before
    /// applying.
    /// </summary>
    public void BuyBooster()
    {
        int shriesRequired = BoostEventManager.GetBoostEventCost(currentBoostEvent);

        if (!Character.Instance.CanAffordDarkShards(shriesRequired))
        {
            ViewManager.Instance.ActivateView(ViewType.Cosmetics, new OpenCosmeticView() { openAsBuyShards = true, PurchaseSource = "Booster" + currentBoostEvent });
            return;
        }

        Character.Instance.RemoveDarkShards(shriesRequired);
        Analytics.Instance.BoostDecision(currentBoostEvent, "Buy", shriesRequired);
        BoostEventManager.BoughtBooster(currentBoostEvent);
        PersistenceManager.SaveData();

        ApplyBooster();
    }

    /// <summary>
    /// Applies the chosen boost, then starts the reward animation. Gold and XP multiply the
    /// BattleResult before anything is shown. The chest events replace the normal drop with fixed
    /// loot. Bloodstones are added to the character right away, unlike gold and XP, which wait for
    /// Close.
    /// </summary>
    public void ApplyBooster()
    {
        if (boosterApplied)
        {
            return;
        }

        boosterApplied = true;
        switch (currentBoostEvent)
        {
            case BoostEventType.None:
                break;
            case BoostEventType.Gold:
                battleResult.Gold = battleResult.Gold * GameSettings.get().GoldBoostMultiplier;
                break;
            case BoostEventType.Xp:
                ObscuredInt xpBoostMultiplier = GameSettings.get().XpBoostMultiplier;
                // The XP multiplier is capped at 6, so a setting of 8 turns 100 XP into 600, not
                // 800.
                if(xpBoostMultiplier > 6)
                {
                    //No xp boost that high!
                    xpBoostMultiplier = 6;
                }
                battleResult.Xp = battleResult.Xp * xpBoostMultiplier;
                break;
            // Small chest: the normal drop is replaced with up to two common items (a null common
            // is skipped).
            case BoostEventType.ChestSmall:
                //Clear loot
                loot.Clear();

                AddCommonItem();
                AddCommonItem();
                break;

            // Medium chest: one common plus one unique, both with booster quality.
            case BoostEventType.ChestMedium:
                //Clear loot
                loot.Clear();
                AddCommonItem();
                AddLoot(GetUniqueItem(), true);
                break;

            // Big chest: common, unique and one mythic with bloodstone upgrades; back armor is
            // never chosen.
            case BoostEventType.ChestBig:
                //Clear loot
                loot.Clear();

                AddCommonItem();

                AddLoot(GetUniqueItem(), true);
                // Once the Thirst quest is finished or the character has reset at least once,
                // hand-held mythics are allowed too.
                if (Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished() || Character.Instance.ResetCount > 0)
                {
                    AddLoot(Singleton<ItemRepository>.Instance.GetItemsForLoot().Where(x => x.Rarity == ItemRarity.Mythic && x.PrimaryType != PrimaryType.BackArmor).ToList().GetRandomFromList(), true, true);
                }
                else
                {
                    //add mythic
                    AddLoot(Singleton<ItemRepository>.Instance.GetItemsForLoot().Where(x => x.Rarity == ItemRarity.Mythic && x.PrimaryType != PrimaryType.HandHeld && x.PrimaryType != PrimaryType.BackArmor).ToList().GetRandomFromList(), true, true);
                }
                break;
            // The same setting is both granted to the character and stored on the result for
            // display.
            case BoostEventType.BloodStones:
                Character.Instance.AddBloodStones((int)GameSettings.get().BloodStonesGainedFromBoosters);
                battleResult.BloodStainsAdded = GameSettings.get().BloodStonesGainedFromBoosters;
                break;
        }

        activeBoostLabel.text = BoostEventManager.GetActiveBoostText(currentBoostEvent);

        StartVictoryScreen();
    }


    /// <summary>
    /// The sprite name is the numeric bloodstone upgrade count for the current reset count, so the
    /// atlas needs a sprite named by each possible number.
    /// </summary>
    private void ShowBsAmount()
    {
        bsAmount.gameObject.SetActive(true);
        bsAmount.spriteName = MonoSingleton<ResetManager>.Instance.GetBloodStoneBoosterIncrease(Character.Instance.ResetCount).ToString();


    }
    /// <summary>
    /// Asks the loot manager for one common drop from the defeated enemies and adds it with booster
    /// quality if there is one.
    /// </summary>
    private void AddCommonItem()
    {
        Item item = Singleton<LootManager>.Instance.GetLoot(battleResult.enemyDefeated, ItemRarity.Common, 1).FirstOrDefault();
        if (item != null)
        {
            AddLoot(item, true);
        }
    }

    /// <summary>
    /// Prefers a unique drop for the defeated enemies and falls back to any random unique from the
    /// full loot pool.
    /// </summary>
    private Item GetUniqueItem()
    {
        Item item = Singleton<LootManager>.Instance.GetLoot(battleResult.enemyDefeated, ItemRarity.Unique, 1).FirstOrDefault();

        if (item == null)
        {
            item = Singleton<ItemRepository>.Instance.GetItemsForLoot().Where(x => x.Rarity == ItemRarity.Unique).ToList().GetRandomFromList();
        }

        return item;
    }

    /// <summary>
    /// Normal battle drops use ordinary loot quality rather than booster quality.
    /// </summary>
    private void AddLoot(List<Item> items)
    {
        foreach (Item item in items)
        {
            AddLoot(item, false);
        }
    }

    /// <summary>
    /// Adds an item with a quality from ResetManager: booster quality for the reset count when
    /// forceQuality is set, normal loot quality otherwise. Bloodstone upgrades are added only when
    /// includeBs is set. Back armor gets no upgrade call at all. A null item is logged and skipped.
    /// </summary>
    private void AddLoot(Item item, bool forceQuality = false, bool includeBs = false)
    {
        if(item == null)
        {
            Debug.LogError("Item is null in victory view. Should not happen");
            return;
        }

        ItemQuality itemQuality = ItemQuality.Basic;
        if (forceQuality == false)
        {
            itemQuality = MonoSingleton<ResetManager>.Instance.GetLootQuality();
            
        }
        else
        {
            itemQuality = MonoSingleton<ResetManager>.Instance.GetItemQualityForBoosterEvent(Character.Instance.ResetCount);
        }

        if(item.PrimaryType != PrimaryType.BackArmor)
        {
            int bsUpgrades = 0;
            if(includeBs)
            {
                bsUpgrades = MonoSingleton<ResetManager>.Instance.GetBloodStoneBoosterIncrease(Character.Instance.ResetCount);
            }
            item.SetItemUpgrades(bsUpgrades, itemQuality);
        }
        loot.Add(item);
    }

    /// <summary>
    /// Logs the skip with zero cost and plays the rewards without a boost.
    /// </summary>
    public void SkipBooster()
    {
        Analytics.Instance.BoostDecision(currentBoostEvent, "Skip", 0);
        StartVictoryScreen();
    }

    /// <summary>
    /// Shared endpoint of every boost path and of the no-boost path; it hides the panel and starts
    /// GiveStuff.
    /// </summary>
    public void StartVictoryScreen()
    {
        boostparent.SetActive(false);
        SpeedUpButton.SetActive(true);
        StartCoroutine(GiveStuff());
    }

    /// <summary>
    /// Editor-only tool. It rolls GetBoostEvent 100000 times for a single enemy after marking a big
    /// chest as bought, then logs each event's share in percent. It also logs the longest and
    /// average number of rolls between big chests.
    /// </summary>
    public void TestOutcomeBoosts()
    {
        if(!Application.isEditor)
        {
            return;
        }

        List<BoostEventType> test = new List<BoostEventType>();

        int waitCount = 0;
        int maxWaitCount  = 0;
        int sumWaitCount = 0;

        EnemyData jasmina = new EnemyData();
        //meat man id
        jasmina.enemyId = 1150;


        BoostEventManager.BoughtBooster(BoostEventType.ChestBig);

        int loop = 100000;
        for (int i = 0; i < loop; i++)
        {
            List<EnemyData> enemies = new List<EnemyData>();
            enemies.Add(jasmina);
            BoostEventType outcome = BoostEventManager.GetBoostEvent(enemies);
            test.Add(outcome);

            // Wait counts include the big chest roll itself: None, None, ChestBig gives a wait of
            // 3.
            if(outcome != BoostEventType.ChestBig)
            {
                waitCount++;
            }
            else
            {
                waitCount++;
                sumWaitCount += waitCount;
                if (waitCount > maxWaitCount)
                {
                    maxWaitCount = waitCount;
                }
                waitCount = 0;
            }
        }

        Debug.Log("none: " + (float)test.Where(x => x == BoostEventType.None).Count() / (float)test.Count * 100 + " %");
        Debug.Log("Xp: " + (float)test.Where(x => x == BoostEventType.Xp).Count() / (float)test.Count * 100 + " %");
        Debug.Log("Gold: " + (float)test.Where(x => x == BoostEventType.Gold).Count() / (float)test.Count * 100 + " %");
        Debug.Log("Small chest: " + (float)test.Where(x => x == BoostEventType.ChestSmall).Count() / (float)test.Count * 100 + " %");
        Debug.Log("Medium chest: " + (float)test.Where(x => x == BoostEventType.ChestMedium).Count() / (float)test.Count * 100 + " %");
        Debug.Log("Big chest: " + (float)test.Where(x => x == BoostEventType.ChestBig).Count() / (float)test.Count * 100 + " %");
        Debug.Log("BloodStones puche: " + (float)test.Where(x => x == BoostEventType.BloodStones).Count() / (float)test.Count * 100 + " %");

        Debug.Log("Max wait for Big chest was:" + maxWaitCount);
        Debug.Log("Avg. wait for Big chest was:" + (float)sumWaitCount / (float)test.Where(x => x == BoostEventType.ChestBig).Count());
    }

    /// <summary>
    /// Resets every widget to its pre-animation state: slots emptied, labels cleared, close button,
    /// max HP text, shards, bloodstone, ability and boost panel hidden. It also clears isSpeeding,
    /// so a new screen starts at normal speed.
    /// </summary>
    private void InitScreen()
    {
        gameObject.SetActive(true);
        darkScreen.alpha = 1;
        coinTotal.alpha = 0;
        isSpeeding = false;
        coin.alpha = 0;

        InitItem(item1);
        InitItem(item2);
        InitItem(item3);

        darkScreen.gameObject.SetActive(false);
        CloseButton.SetActive(false);
        labelLevel.text = "Level " + level;
        NoLootLabel.SetActive(false);
        // Shows the total XP that the next level starts at, e.g. "250 XP".
        xpToReach.text = CharacterXpHandler.GetXpRequiredToReachLevel((int)level + 1) + " XP";

        maxHpLabl.gameObject.SetActive(false);
        maxHpLabl.text = "+ " + GameConstants.HealthIncreasePerLevel + " Max HP!";
        forModifier = 4;
        shards.SetActive(false);
        bloodstone.SetActive(false);

        extraLabel.alpha = 0;
        newAbilitySprite.alpha = 0;

        newAbility.SetActive(false);
        boostparent.SetActive(false);

        activeBoostLabel.text = string.Empty;

        bsAmount.gameObject.SetActive(false);
    }

    /// <summary>
    /// Expects the slot prefab to have children at "ViewButton/PicObject", "Button", "ViewButton"
    /// and "Label"; Find returns null for a missing one and the next call then fails.
    /// </summary>
    private void InitItem(GameObject item)
    {
        item.transform.Find("ViewButton/PicObject").gameObject.SetActive(false);
        item.transform.Find("Button").gameObject.SetActive(false);
        item.transform.Find("ViewButton").gameObject.SetActive(false);

        item.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// Computes the bar position from the character's uncredited XP and adds the normal battle
    /// drop. For example, XP 160 with levels starting at 100 and 250 gives 60 / 150 = 0.4.
    /// </summary>
    private void SetData()
    {
        CalculateXpData(Character.Instance.Level);
        float percent = (float)tempCurrentXp / (float)xpSpan;
        xpBar.value = percent;
        level = Character.Instance.Level;
        AddLoot(Singleton<LootManager>.Instance.GetLoot(battleResult.enemyDefeated, ItemRarity.None, 0));
        xpLabel.text = (int)Character.Instance.Xp + " XP";

    }

    /// <summary>
    /// Derives the level's start, its width and the progress inside it from the character's stored
    /// XP. For example, level 3 starting at 100, level 4 at 250, XP 160 gives start 100, span 150,
    /// progress 60.
    /// </summary>
    private void CalculateXpData(int level)
    {
        int xpToNextLevel = CharacterXpHandler.GetXpRequiredToReachLevel(level + 1);
        xpNeededForCurrentLevel = CharacterXpHandler.GetXpRequiredToReachLevel(level);
        tempCurrentXp = Character.Instance.Xp - xpNeededForCurrentLevel;
        xpSpan = xpToNextLevel - xpNeededForCurrentLevel;
    }

    IEnumerator PlayEffect()
    {
        darkScreen.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        yield return new WaitForSeconds(0.7f);

        play = true;
    }

    /// <summary>
    /// Runs the reward animation in order: XP bar, level-ups, ability unlock, coins, item slots or
    /// the no-loot label, then shards or a bloodstone roll, and finally the close button. Waits
    /// scale with speedUpValue, which is read at each wait, so SpeedUp shortens only what is still
    /// to come.
    /// </summary>
    IEnumerator GiveStuff()
    {
        bool leveledUp = false;
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(1 * speedUpValue);

        yield return new WaitForSeconds(1f * speedUpValue);
        float progress = tempCurrentXp;
        // The battle XP is spread over 40 steps; 200 XP moves the bar 5 XP per step.
        int numberOfIterations = 40;
        float increasePerIteration = (float)battleResult.Xp / numberOfIterations;

        int speedSwitchXp = 0;
        for (int i = 0; i < numberOfIterations; i++)
        {
            // When speeding, the XP loop yields a frame only on every third step, so 40 steps take
            // about 14 frames.
            if (!isSpeeding)
            {
                yield return new WaitForSeconds(0.02f * speedUpValueXp);
            }
            else
            {
                if (speedSwitchXp % 3 == 0)
                {
                    yield return new WaitForEndOfFrame();
                }
                speedSwitchXp++;
            }

            progress += increasePerIteration;
            xpLabel.text = Mathf.Round(progress + xpNeededForCurrentLevel) + " XP";
            xpBar.value = progress / xpSpan;

            // A full bar counts as a level-up. It raises the local level, gives the per-level max
            // HP through AddHealth, plays three particle systems and updates the level labels.
            // Then it recomputes the bar data for the new level and carries progress over into it.
            if (xpBar.value >= 1)
            {
                xpLabel.text = xpNeededForCurrentLevel + xpSpan + " XP";
                float xpOverFlow = xpSpan - progress;
                level++;
                Character.Instance.AddHealth(GameConstants.HealthIncreasePerLevel);
                leveledUp = true;
                levelUpParticles1.Play();
                levelUpParticles2.Play();
                levelUpParticles3.Play();
                yield return new WaitForSeconds(0.6f * speedUpValue);
                labelLevel.text = "Level " + level;
                maxHpLabl.gameObject.SetActive(true);
                xpToReach.text = CharacterXpHandler.GetXpRequiredToReachLevel((int)level + 1) + " XP";
                yield return new WaitForSeconds(1.5f * speedUpValue);
                xpBar.value = 0;
                CalculateXpData(level);
                progress = xpOverFlow;
            }

            if (speedUpValue == 1)
            {
                yield return new WaitForSeconds(battleResult.Xp / 500 * speedUpValue);
            }
        }

        // The character has not been credited yet, so the final figure is its stored XP plus the
        // battle XP.
        xpLabel.text = Character.Instance.Xp + battleResult.Xp + " XP";

        // Only the level reached at the end is checked for an unlocked ability, so with two
        // level-ups only the second level's ability is shown.
        if (leveledUp)
        {
            //Get Ability!
            Ability ability = Character.Instance.abilityManager.GetAbilityUnlockedByLevel(level);

            if (ability != null)
            {
                newAbility.SetActive(true);
                newAbilitySprite.spriteName = ability.SpriteName;
                TweenAlpha.Begin(extraLabel.gameObject, 0.5f, 1, 0);
                TweenAlpha.Begin(newAbilitySprite.gameObject, 0.5f, 1, 0);
            }
        }

        yield return new WaitForSeconds(0.3f * speedUpValue);

        Hud.Instance.ToogleCoins(true);
        coinLabel.text = battleResult.Gold.ToString();
        ObscuredInt currentNumber = battleResult.Gold;
        TweenAlpha.Begin(coin.gameObject, 1, 1, 0);

        yield return new WaitForSeconds(0.2f * speedUpValue);
        yield return new WaitForSeconds(1.5f * speedUpValue);

        // Resets the HUD's display-only gold counter before coins start landing on it.
        Hud.Instance.ResetAddFakeGold();
        enableAddingFakeGold = true;

        int speedSwitch = 0;
        // One coin is spawned per gold point. Each flies from the reward coin to the HUD coin and
        // is destroyed after coinSpeed seconds. AddToTotal is scheduled 5% later (0.945 s at 0.9),
        // so the HUD count rises as each coin arrives.
        for (int i = 0; i < battleResult.Gold; i++)
        {
           

            GameObject addedCoin = NGUITools.AddChild(coinHolder, coinPrefab);
            addedCoin.transform.localPosition = coin.transform.localPosition;
            addedCoin.GetComponent<CoinMovement>().Play(coinSpeed, Hud.Instance.coin.transform.localPosition, coin.transform.localPosition);
            Destroy(addedCoin, coinSpeed);

            //Also add to total

            currentNumber = currentNumber - 1;
            Invoke("AddToTotal", coinSpeed * 1.05f);
            
            coinLabel.text = currentNumber.ToString();

            if (!isSpeeding)
            {
                yield return new WaitForSeconds(0.08f * speedUpValue);
            }
            else
            {
                // When speeding, a frame is yielded only every fourth coin, about four coins per
                // frame.
                if (speedSwitch % 4 == 0)
                {
                    yield return new WaitForEndOfFrame();
                }

                speedSwitch++;
            }
        }

        yield return new WaitForSeconds(0.5f * speedUpValue);
        coinLabel.text = "0";

        // At most three loot entries get a slot; any more are not displayed.
        if (loot.Count>0)
        {
            yield return new WaitForSeconds(1f * speedUpValue);
            ShowItem(1);
        }

        if (loot.Count > 1)
        {
            yield return new WaitForSeconds(1f * speedUpValue);
            ShowItem(2);
        }

        if (loot.Count > 2)
        {
            yield return new WaitForSeconds(1f * speedUpValue);
            ShowItem(3);
        }

        if (loot.Count == 0)
        {
            yield return new WaitForSeconds(1f * speedUpValue);
            NoLootLabel.SetActive(true);
        }

        // Shards from the result take priority. A bloodstone roll happens only when there are
        // none, the fight is dynamic and some defeated enemy is above level 2. A won roll adds one
        // bloodstone to the character at once.
        if (battleResult.Shards != 0)
        {
            shards.SetActive(true);
            shardsLabel.text = battleResult.Shards.ToString();
        }
        else if (battleResult.IsDynamicFight)
        {
            if(battleResult.enemyDefeated.Any(x => x.Level > 2))
            {
                if (RollForBloodStones())
                {
                    bloodstone.SetActive(true);
                    bloodStonesLabel.text = "+1";
                    activeBoostLabel.text = "1 Bloodstone found!";
                    Character.Instance.AddBloodStones(1);
                }
            }
        }

        CloseButton.SetActive(true);
        SpeedUpButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops any fraction of the configured chance, multiplies it by the reset-based increase and
    /// passes the result to H.rollForNumberFloat.
    /// </summary>
    private bool RollForBloodStones()
    {
        float chance = (int)GameSettings.get().ChanceForBloodstoneNormalFight * MonoSingleton<ResetManager>.Instance.GetBloodStoneIncrease(Character.Instance.ResetCount);

        return H.rollForNumberFloat(chance);
    }

    /// <summary>
    /// Called by Invoke once per spawned coin; it adds one to the HUD's display gold and plays a
    /// coin sound, unless Close has already turned it off.
    /// </summary>
    void AddToTotal()
    {
        if (!enableAddingFakeGold)
        {
            return;
        }

        Hud.Instance.AddFakeGold(1);
        MasterAudio.PlaySoundAndForget("coin-fast");
    }

    /// <summary>
    /// itemIndex is 1-based and selects both the slot object and loot[itemIndex - 1]; the
    /// background sprite comes from the item's quality.
    /// </summary>
    void ShowItem(int itemIndex)
    {
        GameObject item = GetItemByIndex(itemIndex);

        Item itemToShow = loot[itemIndex - 1];

        UILabel label = item.transform.Find("Label").gameObject.GetComponent<UILabel>();
        label.text = itemToShow.NameColorTagged;

        item.transform.Find("ViewButton/PicObject").gameObject.SetActive(true);

        itemToShow.RenderItemInGui((item.transform.Find("ViewButton/PicObject")));

        UISprite sprite = item.transform.Find("ViewButton/IQ").GetComponent<UISprite>();

        //Set hexagon background
        sprite.spriteName = itemToShow.GetQualityBackground();

        item.transform.Find("Button").gameObject.SetActive(true);
        item.transform.Find("ViewButton").gameObject.SetActive(true);

    }

    /// <summary>
    /// The clicked object's name must be the slot number ("1" to "3"). The slot is emptied and a
    /// clone goes to the inventory. The loot entry is nulled so HasUncollectedLoot skips it, and a
    /// refused item is kept for overflow.
    /// </summary>
    public void PickUpItem(GameObject itemGameObject)
    {
        int index = int.Parse(itemGameObject.name);

        GameObject item = GetItemByIndex(index);

        item.transform.Find("ViewButton/PicObject").gameObject.SetActive(false);
        item.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
        item.transform.Find("Button").gameObject.SetActive(false);
        item.transform.Find("ViewButton").gameObject.SetActive(false);

        Item itemtoPickUp = (Item)loot[index - 1].Clone();

        bool success = Singleton<CharacterInventory>.Instance.TryAddItem(itemtoPickUp);
        loot[index - 1] = null;

        if (!success)
        {
            overFlowLoot.Add(itemtoPickUp);
        }
    }

    /// <summary>
    /// Opens the comparison view for the slot named by the clicked object's name, using the same
    /// 1-based mapping as PickUpItem.
    /// </summary>
    public void ViewItem(GameObject itemGameObject)
    {
        int index = int.Parse(itemGameObject.name);

        Item item = loot[index - 1];

        ViewManager.Instance.ActivateView(ViewType.CompareItem, item);
    }

    /// <summary>
    /// Maps slot numbers 1 to 3 to their objects and returns null for any other number.
    /// </summary>
    GameObject GetItemByIndex(int index)
    {
        if (index == 1)
        {
            return item1;
        }

        if (index == 2)
        {
            return item2;
        }
        if (index == 3)
        {
            return item3;
        }

        return null;
    }

    /// <summary>
    /// Warns before closing while any shown item is still in the loot list, since leaving drops it;
    /// otherwise closes at once.
    /// </summary>
    public void PressCloseButton()
    {
        //If all items belongs to player, auto close
        if (HasUncollectedLoot())
        {
            ConfirmPopUp confirmPopUpData = new ConfirmPopUp();
            confirmPopUpData.text = "You have uncollected loot. Leave anyway?";
            confirmPopUpData.OnConfirm = () => { ViewManager.Instance.HideView(ViewType.ConfirmPopUp);  Close();  };
            confirmPopUpData.OnDecline = () => { ViewManager.Instance.HideView(ViewType.ConfirmPopUp); };
            ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUpData);
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// On the first call it stores overflow items, stops pending coin additions and credits XP,
    /// gold and shards. It then runs the after-fight step, unhides the dynamic HUD and queues
    /// achievement, tutorial and new attack notices. A second call only closes the view, so rewards
    /// are never credited twice.
    /// </summary>
    public override void Close()
    {
        if (collected)
        {
            base.Close();
            return;
        }

        collected = true;
        if (overFlowLoot.Count > 0)
        {
            Singleton<CharacterInventory>.Instance.SetOverFlowItems(overFlowLoot);
        }

        enableAddingFakeGold = false;

        Analytics.Instance.StartFunnelEvent(StartFunnelStep.CloseVictoryView);
        // Gold and XP here include any boost already multiplied into the BattleResult.
        Character.Instance.AddXP(battleResult.Xp, true);
        Character.Instance.AddGold(battleResult.Gold, false);
        Character.Instance.AddDarkShards(battleResult.Shards, false);
        //Success!
        FightInitializer.AfterVictoryScreen();
        Hud.Instance.ForceHideDynamicHud = false;

        if (battleResult.UnlockedAchivement != null)
        {
            // Achievements for enemy 1117 use their own message type with no text; all others show
            // "Trophy Unlocked!" and the achievement name.
            if(battleResult.UnlockedAchivement.enemyId == 1117)
            {
                HUDMessageQueue.Instance.AddMessage(string.Empty, HudMessageType.GodOfBrutal);
            }
            else
            {
                HUDMessageQueue.Instance.AddMessage("Trophy Unlocked!\n" + battleResult.UnlockedAchivement.Name, HudMessageType.Achievment);
            }
        }

        // Only the first defeated enemy's id decides whether the travel potion tutorial starts.
        if (battleResult.enemyDefeated.First().enemyId == 1001)
        {
            TutorialManager.Instance.DoTravelPotionTutorial();
        }

       

        if (battleResult.NewMightAttack != null)
        {
            Hud.Instance.UnlockAbilityAnimation(battleResult.NewMightAttack.Id);
        }

        base.Close();
    }

    /// <summary>
    /// True while any loot entry is non-null; pickups null their entries, so an emptied list of
    /// three nulls counts as collected.
    /// </summary>
    private bool HasUncollectedLoot()
    {
        if (loot.Count == 0)
        {
            return false;
        }

        foreach (Item item in loot)
        {
            if (item != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Makes the remaining waits 0.12 of a second per unit and switches both loops to frame-batched
    /// steps; the button hides itself so this runs once per screen.
    /// </summary>
    public void SpeedUp()
    {
        SpeedUpButton.gameObject.SetActive(false);

        speedUpValue = 0.12f;
        speedUpValueXp = 0;
        forModifier = 1;
        isSpeeding = true;
    }
}
