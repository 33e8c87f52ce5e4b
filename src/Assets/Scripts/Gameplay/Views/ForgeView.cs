/*
 * Drives the forge screen. On it the player spends bloodstones to raise an item's bloodstone level
 * by chance, raises its quality tier once enough bloodstones are bound to it, melts bound
 * bloodstones back out for a dark-shard fee, and buys bloodstones with gold or shards. Init resets
 * the labels and hides the item controls. A chosen item arrives through UpdateActiveItem, which
 * stores it in activeItem, fills the current and next-level panels, and sets the quality button
 * through SetItemQualityButton. Forge spends one bloodstone and starts ForgeAnimation, which asks
 * ForgeManager for the outcome only once the slider is full. Purchases, melting and quality
 * upgrades change Character balances, refresh the balance labels and save through
 * PersistenceManager.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using UnityEngine;

public class ForgeView : View {
    /// <summary>
    /// Particle systems played by PlayEffects after a successful forge.
    /// </summary>
    public List<ParticleSystem> systems = new List<ParticleSystem>();
    /// <summary>
    /// Particle systems played after a quality upgrade in UpgradeQuality.
    /// </summary>
    public List<ParticleSystem> systemsQuality = new List<ParticleSystem>();

    public UIButton ForgeButton;
    public GameObject arrow;
    public UILabel successChance;
    public UILabel successHeader;
    public UILabel nameLabel;
    public UILabel statsLabel;
    public UILabel moneyLabel;
    public UILabel itemRarity;
    public UILabel selectLabel;
    public UITexture selectedItem;
    public GameObject money;
    public UILabel dps;


    public UILabel nameLabelUpgrade;
    public UILabel statsLabelUpgrade;
    public UILabel moneyLabelUpgrade;
    public UILabel itemRarityUpgrade;
    public GameObject moneyUpgrade;
    public UILabel dpsUpgrade;


    public UISlider slider;
    public UISprite foreGroundSlider;
    public UILabel resultLabel;
    public UILabel plusOneLabelLeft;
    public UILabel meltCostLabel;

    /// <summary>
    /// Item currently shown. UpdateActiveItem sets it and Init clears it to null; UpgradeQuality
    /// and MeltItem return early while it is null.
    /// </summary>
    private Item activeItem;
    /// <summary>
    /// Slider foreground color captured in Init. ForgeAnimation tints the slider green or red for
    /// the result, then restores this color.
    /// </summary>
    private Color32 startColor;
    private Vector3 startPosPlus;
    /// <summary>
    /// Resting position of the +1 label, captured in Init. On success the label floats 45 units up
    /// from here and is snapped back afterwards.
    /// </summary>
    private Vector3 startPosLeftPlus;

    public GameObject closeButton;

    public GameObject colorObjectParent;
    /// <summary>
    /// Captured only on the first Init, while still 0. Later Inits skip it, so they don't record a
    /// position that UpdateActiveItem has already moved to 120 for non-hand-held items.
    /// </summary>
    private float startYPosStatsLabel = 0;


    //BS TOGGLE STUFF VVV
    public UILabel bsCount;
    public UISprite upgradeIndicator;
    public UISprite upgradeIndicatorUpgrade;

    public UILabel shardsCostOne;
    public UILabel shardsCostTen;

	public UILabel GoldCostOne;
	public UILabel GoldCostTen;

	public UILabel TotalGoldLabel;
	public UILabel TotalShardsLabel;

	/// <summary>
	/// Mirrors the character's gold and dark-shard balances. It is called after each gold purchase,
	/// shard purchase and melt so the totals stay current.
	/// </summary>
	public void UpdateShardAndGoldLabel ()
	{
		TotalGoldLabel.text = Character.Instance.Gold.ToString ();
		TotalShardsLabel.text = Character.Instance.DarkShards.ToString ();
	}

	public GameObject getMoreBS;
    public GameObject meltButton;

    public GameObject ItemQualityObject;
    public UILabel ItemQualityLabel;
    public UILabel ItemQualityLabelCompare;
    public UISprite ItemQualitySprite;
    public UISprite ItemQualitySpriteCompare;
    public GameObject UpgradeItemQualityButton;
    public UISprite firstShield;
    public UISprite secondShield;
    public UILabel bsItemQualityCostUpgrade;

    public GameObject BsForge;
    public GameObject QualityForge;
    public UISprite upgradeSheild;

    public GameObject UpgradeItemQualityButtonQualityStuff;
    public GameObject UpgradeItemQualityButtonForgeStuff;
    public GameObject UpgradeItemQualityButtonReqStuff;
    public GameObject UpgradeItemQualityButtonCape;
    public UISprite ReqShield;
    public UISprite ReqBs;

    /// <summary>
    /// Resets the view to its empty "Select Item" state. data and secondaryData are not read here.
    /// </summary>
    public override void Init(object data, object secondaryData = null) {
        // One-time starter grant. The first time the forge opens, a player with zero bloodstones
        // gets one. The BSSTART flag is set either way, so the grant never repeats even if the
        // player runs out later.
        if (!ObscuredPrefs.HasKey("BSSTART")) {
        	if(Character.Instance.BloodStones == 0){
        		Character.Instance.AddBloodStones(1);
        	}
        	ObscuredPrefs.SetBool("BSSTART", true);
        }

        // The view opens on the bloodstone forge panel, not the quality panel.
        ToggleShowBsForgeing(true);

        ForgeButton.gameObject.SetActive(false);
        ItemQualitySprite.gameObject.SetActive(false);
        ItemQualitySpriteCompare.gameObject.SetActive(false);

        nameLabel.text = string.Empty;
        statsLabel.text = string.Empty;
        selectLabel.text = "Select Item";
        moneyLabel.text = string.Empty;

        itemRarity.text = string.Empty;
        dps.text = string.Empty;

        slider.value = 0;
        resultLabel.alpha = 0f;
        slider.gameObject.SetActive(false);

        nameLabelUpgrade.text = string.Empty;
        statsLabelUpgrade.text = string.Empty;
        moneyLabelUpgrade.text = string.Empty;
        itemRarityUpgrade.text = string.Empty;
        dpsUpgrade.text = string.Empty;

        successChance.text = string.Empty;

        upgradeIndicator.spriteName = string.Empty;
        upgradeIndicatorUpgrade.spriteName = string.Empty;

        activeItem = null;
        money.SetActive(false);
        moneyUpgrade.SetActive(false);
        arrow.SetActive(false);

        successHeader.gameObject.SetActive(false);

        plusOneLabelLeft.alpha = 0f;

        // Captured here so ForgeAnimation can restore the slider color and the +1 label position
        // after changing them.
        startColor = foreGroundSlider.color;
        startPosLeftPlus = plusOneLabelLeft.transform.localPosition;

        selectedItem.mainTexture = null;

        closeButton.SetActive(true);

        SetBsLabel();

        ItemQualityLabel.text = string.Empty;
        ItemQualityLabelCompare.text = string.Empty;

        if (startYPosStatsLabel == 0) {
            startYPosStatsLabel = statsLabel.transform.localPosition.y;
        }

        if (!ObscuredPrefs.HasKey("VisitedForge")) {
            ObscuredPrefs.SetBool("VisitedForge", true);
        }

        // Prices for 1 and 10 bloodstones come from the same GameConstants calls that
        // BuyWithShards and BuyWithGold charge, so the labels match the actual cost.
        shardsCostOne.text = GameConstants.GetBsShardsCost(1).ToString();
        shardsCostTen.text = GameConstants.GetBsShardsCost(10).ToString();

		GoldCostOne.text = GameConstants.GetBSGoldCost (1).ToString ();
		GoldCostTen.text = GameConstants.GetBSGoldCost (10).ToString ();

		UpdateShardAndGoldLabel ();

        // These controls need an item; UpdateActiveItem shows them again.
        getMoreBS.SetActive(false);
        meltButton.SetActive(false);
        ItemQualityObject.SetActive(false);
        UpgradeItemQualityButton.SetActive(false);
        meltCostLabel.text = GameConstants.meltCost.ToString();
    }

    /// <summary>
    /// Shows the character's bloodstone balance. Call it after any change to that balance.
    /// </summary>
    private void SetBsLabel() {
        bsCount.text = Character.Instance.BloodStones.ToString();
    }

	public void PressBuyBsOneGold()
	{
		BuyWithGold (1);
	}

	public void PressBuyBsTenGold()
	{
		BuyWithGold (10);
	}

	/// <summary>
	/// When the player can afford the gold cost, a confirmation popup opens. Bloodstones are added
	/// and gold removed only inside OnConfirm, so declining leaves both balances untouched.
	/// Otherwise a one-button "Not enough gold!" notice appears.
	/// </summary>
	private void BuyWithGold(int amount)
	{
		int cost = GameConstants.GetBSGoldCost(amount);

		if(Character.Instance.CanAfford(cost)) {
			ConfirmPopUp confirmPopUp = new ConfirmPopUp();

			// Singular or plural wording chosen by amount.
			if (amount == 1) {
				confirmPopUp.text = "Buy " + amount + " bloodstone?";
			}
			else {
				confirmPopUp.text = "Buy " + amount + " bloodstones?";
			}

			// Runs only when the player confirms. It hides the popup, grants the stones, charges
			// the gold, plays a sound, saves, and refreshes both labels.
			confirmPopUp.OnConfirm = () => {
				ViewManager.Instance.HideView(ViewType.ConfirmPopUp);

				Character.Instance.AddBloodStones(amount);
				Character.Instance.RemoveGold(cost);

				MasterAudio.PlaySoundAndForget("pickup_loot");
				PersistenceManager.SaveData();

				SetBsLabel();
				UpdateShardAndGoldLabel ();
			};

			confirmPopUp.OnDecline = () => {
				ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
			};

			ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
		}else{
			ConfirmPopUp confirmPopUp = new ConfirmPopUp();
			confirmPopUp.text = "Not enough gold!";
			confirmPopUp.OnConfirm = () => {
				ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
			};

			ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
		}

		// These run before the player answers the popup. A confirmed purchase refreshes the labels
		// again inside OnConfirm.
		SetBsLabel();
		UpdateShardAndGoldLabel ();
	}

    public void PressBuyBsOneShards() {
        BuyWithShards(1, BloodStonePurchaseType.bsOne);
    }

    public void PressBuyBsTenShards() {
        BuyWithShards(10, BloodStonePurchaseType.bsTen);
    }

    /// <summary>
    /// Same flow as BuyWithGold, but the cost is in dark shards and a confirmed purchase is
    /// reported to Analytics with its bundle type. When the player can't afford it, the cosmetics
    /// view opens in buy-shards mode instead of an error popup.
    /// </summary>
    private void BuyWithShards(int amount, BloodStonePurchaseType type) {
		int cost = GameConstants.GetBsShardsCost(amount);

        if(Character.Instance.CanAffordDarkShards(cost)) {
            ConfirmPopUp confirmPopUp = new ConfirmPopUp();

            if (amount == 1) {
                confirmPopUp.text = "Buy " + amount + " bloodstone?";
            }
            else {
                confirmPopUp.text = "Buy " + amount + " bloodstones?";
            }

            confirmPopUp.OnConfirm = () => {
                ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
                // Analytics records the purchase only on confirmation, before the balances change.
                Analytics.Instance.BloodStonePurchase(type, amount);

                Character.Instance.AddBloodStones(amount);
                Character.Instance.RemoveDarkShards(cost);

                MasterAudio.PlaySoundAndForget("pickup_loot");
                PersistenceManager.SaveData();

                SetBsLabel();
				UpdateShardAndGoldLabel ();
            };

            confirmPopUp.OnDecline = () => {
                ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
            };

            ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
        }else{
			// PurchaseSource tags where the shard shop was opened from. OpenBuyMoreShards uses the
			// same tag; MeltItem uses "Melt".
			OpenCosmeticView cosmeticView = new OpenCosmeticView ();
			cosmeticView.openAsBuyShards = true;
			cosmeticView.PurchaseSource = "Bloodstones";
			ViewManager.Instance.ActivateView(ViewType.Cosmetics, cosmeticView);
        }
        SetBsLabel();
		UpdateShardAndGoldLabel ();
    }

    /// <summary>
    /// Direct entry to the shard shop, tagged with the same source as a failed shard purchase.
    /// </summary>
    public void OpenBuyMoreShards() {
        OpenCosmeticView cosmeticView = new OpenCosmeticView();
        cosmeticView.openAsBuyShards = true;
        cosmeticView.PurchaseSource = "Bloodstones";
        ViewManager.Instance.ActivateView(ViewType.Cosmetics, cosmeticView);
    }
    //FORGING
    IEnumerator ForgeAnimation() {
        bool forging = true;

        while(forging) {
            yield return new WaitForSeconds(0.01f);
            slider.value += 0.018f;

            if(slider.value >= 1) {
                forging = false;
                // The outcome is rolled here and saved at once, before any effect plays, so the
                // result persists even if the view closes during the animation.
                bool success = ForgeManager.Instance.TryForgeItem(activeItem);
                PersistenceManager.SaveData();

                if(success) {
                    // Started by name so PlayEffects runs alongside this coroutine.
                    StartCoroutine("PlayEffects");
                    yield return new WaitForSeconds(0.05f);
                    foreGroundSlider.color = new Color32(8, 114, 00, 255);
                    resultLabel.color = new Color32(8, 114, 00, 255);
                    resultLabel.text = "Success!";
                    MasterAudio.PlaySoundAndForget("drum-finish", 1f, null, 0.1f);

                    // The +1 label fades in over 0.5 s and rises to 45 units above its captured
                    // start over 1.2 s.
                    TweenAlpha.Begin(plusOneLabelLeft.gameObject, 0.5f, 1f);

                    Vector3 newpos = startPosPlus + Vector3.up * 60;
                    Vector3 newposLeft = startPosLeftPlus + Vector3.up * 45;

                    TweenPosition.Begin(plusOneLabelLeft.gameObject, 1.2f, newposLeft);
                }else{
                    foreGroundSlider.color = new Color32(113, 08, 00, 255);
                    resultLabel.color = new Color32(113, 08, 00, 255);
                    resultLabel.text = "Failed!";

                    MasterAudio.PlaySoundAndForget("fire-being-lit", 1f, null, 0.1f);
                }

                // Both branches fade the result text in. The item is then redrawn with its new
                // bloodstone level, and the chance labels stay hidden until the pause ends.
                TweenAlpha.Begin(resultLabel.gameObject, 0.4f, 1f);
                UpdateActiveItem(activeItem);
                successChance.gameObject.SetActive(false);
                successHeader.gameObject.SetActive(false);

                // The result stays on screen 0.75 s after a failure and 2 s after a success before
                // the slider resets.
                yield return new WaitForSeconds(0.75f);
                if(success) {
                    yield return new WaitForSeconds(1.25f);
                }
                TweenAlpha.Begin(plusOneLabelLeft.gameObject, 0.6f, 0f);

                slider.value = 0;

                TweenAlpha.Begin(resultLabel.gameObject, 1f, 0f);

                foreGroundSlider.color = startColor;
                resultLabel.text = string.Empty;
                // The forge button and close button become usable again only here. This prevents a
                // second forge or leaving the view while one is running.
                ForgeButton.isEnabled = true;
                resultLabel.color = Color.white;


                successChance.gameObject.SetActive(true);
                successHeader.gameObject.SetActive(true);

                closeButton.SetActive(true);

                // Forge hid the melt button; it comes back only after a success.
                if(success) {
                    meltButton.SetActive(true);
                }

                // The +1 label is moved back 2 s later, after its 0.6 s fade-out has finished, so
                // the jump can't be seen.
                yield return new WaitForSeconds(2f);
                plusOneLabelLeft.transform.localPosition = startPosLeftPlus;
                yield break;
            }
        }
    }

    /// <summary>
    /// Opens the Vampire view in its forge part view so the player can choose an item.
    /// </summary>
    public void PressSelectItem() {
        ViewManager.Instance.ActivateView(ViewType.Vampire, PartialViewType.ForgePartView);
    }

    /// <summary>
    /// Stops with a popup at zero bloodstones. Otherwise it locks the close and forge buttons,
    /// starts ForgeAnimation and spends the bloodstone immediately, before the outcome is known.
    /// </summary>
    public void Forge() {
        if(Character.Instance.BloodStones == 0) {
            ConfirmPopUp confirmPopUp = new ConfirmPopUp();
            confirmPopUp.text = "You have no bloodstones!";
            confirmPopUp.OnConfirm = () => {
                ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
            };

            ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
            return;
        }

        closeButton.SetActive(false);
        MasterAudio.PlaySoundAndForget("anvilsound");
        ForgeButton.isEnabled = false;
        // Applies the disabled button color at once instead of tweening to it.
        ForgeButton.UpdateColor(true);

        meltButton.SetActive(false);

        StartCoroutine(ForgeAnimation());

        Character.Instance.UseBloodStone(1);

        bsCount.text = Character.Instance.BloodStones.ToString();
    }

    /// <summary>
    /// Switches between the two panels. From the bloodstone panel it redraws the item as a
    /// quality-upgrade preview and puts the next tier's shield on upgradeSheild. From the quality
    /// panel it redraws the normal bloodstone preview and switches back.
    /// </summary>
    public void PreviewForge() {
        if(BsForge.activeInHierarchy) {
            UpdateActiveItem(activeItem, true);
            Item item = activeItem;
            // The next tier is the quality enum's next numeric value.
            ItemQuality quality = (ItemQuality)(item.Quality+1);
            quality.SetItemQualitySprite(upgradeSheild);
            ToggleShowBsForgeing(false);
        }else{
            UpdateActiveItem(activeItem);
            ToggleShowBsForgeing(true);
        }
    }

    /// <summary>
    /// Central refresh for a chosen item. It stores the item as activeItem and fills the left panel
    /// with its current state. The right panel shows an item fetched from ItemRepository by the
    /// same ID, given one more bloodstone, or one more quality tier when isQualityUpgrade is true.
    /// </summary>
    public void UpdateActiveItem(Item item, bool isQualityUpgrade = false) {
        SetItemQualityButton(item, isQualityUpgrade);

        ForgeButton.gameObject.SetActive(true);
        getMoreBS.SetActive(true);
        ItemQualityObject.SetActive(true);
        ItemQualityObject.GetComponent<UISprite>().spriteName = item.GetQualityBackground();

        ItemQualityLabel.text = item.GetQualityString();

        item.Quality.SetItemQualitySprite(ItemQualitySprite);


        arrow.SetActive(true);
        // The chance depends on the item's primary type and its current bound bloodstones, and is
        // shown with a percent sign.
        successChance.text = ForgeManager.Instance.GetForgeChance(item.PrimaryType, (int)item.BloodStones) + "%";
        slider.gameObject.SetActive(true);

        // Melting is offered only when bloodstones are bound to the item and the quality preview
        // is not showing.
        if (item.BloodStones > 0 && !isQualityUpgrade) {
            meltButton.SetActive(true);
        } else {
            meltButton.SetActive(false);
        }

        // Hand-held items keep the stats labels at the Y recorded in Init; other types place them
        // at Y 120. The upgrade label copies the left label's X and Z.
        if (item.PrimaryType == PrimaryType.HandHeld) {
            statsLabel.transform.localPosition = new Vector3(statsLabel.transform.localPosition.x, startYPosStatsLabel, statsLabel.transform.localPosition.z);
            statsLabelUpgrade.transform.localPosition = new Vector3(statsLabel.transform.localPosition.x, startYPosStatsLabel, statsLabel.transform.localPosition.z);
        }
        else {
            statsLabel.transform.localPosition = new Vector3(statsLabel.transform.localPosition.x, 120f, statsLabel.transform.localPosition.z);
            statsLabelUpgrade.transform.localPosition = new Vector3(statsLabel.transform.localPosition.x, 120f, statsLabel.transform.localPosition.z);
        }


        ItemPresentation presentation = new ItemPresentation(item);
        activeItem = item;

        // The comparison item gets the next level without changing activeItem. For example, an
        // item with 3 bound bloodstones previews 4 at the same quality.
        Item upgradedItem = ItemRepository.Instance.GetItem(activeItem.ID);
        if (isQualityUpgrade) {
            upgradedItem.SetItemUpgrades(item.BloodStones, activeItem.Quality + 1);
        }
        else {
            upgradedItem.SetItemUpgrades(item.BloodStones + 1, activeItem.Quality);
        }

		ItemQualityLabelCompare.text = upgradedItem.GetQualityString();

        upgradedItem.Quality.SetItemQualitySprite(ItemQualitySpriteCompare);

        nameLabel.text = presentation.GetName();
        statsLabel.text = presentation.GetItemPresentation();
        dps.text = presentation.getDefaultDmg();
        itemRarity.text = item.GetRarityName();

        selectLabel.text = string.Empty;
        selectedItem.mainTexture = item.GetIconTexture(Character.Instance);

        upgradeIndicator.spriteName = presentation.GetBloodStoneString();

        // At the bloodstone cap, unless the quality preview is showing, the forge controls and
        // chance labels are hidden and the right panel reads "Fully upgraded" with no stats.
        if(item.BloodStones >= GameConstants.MaxNumberOfBloodStoneUpgrades && !isQualityUpgrade) {
            ForgeButton.gameObject.SetActive(false);
            arrow.SetActive(false);
            slider.gameObject.SetActive(false);
            successChance.text = string.Empty;
            successChance.gameObject.SetActive(false);
            successHeader.gameObject.SetActive(false);

            moneyUpgrade.SetActive(false);

            itemRarityUpgrade.text = string.Empty;
            dpsUpgrade.text = string.Empty;
            statsLabelUpgrade.text = string.Empty;
            nameLabelUpgrade.text = "Fully upgraded";
            moneyLabelUpgrade.text = string.Empty;


            upgradeIndicatorUpgrade.spriteName = string.Empty;
        }else{
            // The presentation receives both the upgraded item and the current one, with
            // previewUpgrade set, to build the right-hand stats text.
            ItemPresentation upgradedStats = new ItemPresentation(upgradedItem, item);
            upgradedStats.previewUpgrade = true;

            nameLabelUpgrade.text = upgradedItem.NameColorTagged;
            statsLabelUpgrade.text = upgradedStats.GetItemPresentation();
            dpsUpgrade.text = upgradedStats.getDefaultDmg();
            successHeader.gameObject.SetActive(true);

            upgradeIndicatorUpgrade.spriteName = upgradedStats.GetBloodStoneString();
            itemRarityUpgrade.text = upgradedItem.GetRarityName();
        }
    }

    /// <summary>
    /// Decides whether the quality button shows and which of its four content groups appears. It is
    /// hidden before the first reset, and also once the item's quality reaches the tier
    /// ResetManager allows for the current reset count.
    /// </summary>
    private void SetItemQualityButton(Item item, bool isQualityUpgrade) {
        firstShield.gameObject.SetActive(true);
        secondShield.gameObject.SetActive(true);

        // Reset to white each time because the Basic case below tints it.
        firstShield.color = Color.white;

        if (Character.Instance.ResetCount == 0 || item.Quality >= ResetManager.Instance.GetItemQualityForStore(Character.Instance.ResetCount)) {
            UpgradeItemQualityButton.SetActive(false);
        }
        else {
            UpgradeItemQualityButton.SetActive(true);
            ItemQuality nextUpgradeQuality = item.Quality + 1;
            int bsForNextUpgrade = GameConstants.GetRequiredBSToUpgrade(nextUpgradeQuality);

            // Back armor is locked to the Cape state unless its ID is 368, 367, 371 or 373. The
            // return skips the cost and shield setup.
            if(item.PrimaryType == PrimaryType.BackArmor && item.ID != 368 && item.ID != 367 && item.ID != 371 && item.ID != 373) {
                SetToggleButtonState(ForgeToggleButtonState.Cape);
                return;
            }

            // The threshold checks bloodstones bound to the item, not the character's balance.
            // UpgradeQuality charges the actual cost from the balance.
            if(item.BloodStones >= bsForNextUpgrade) {
                // Shows the quality content while the bloodstone panel is up, and the forge
                // content while the quality preview is up.
                if (!isQualityUpgrade) {
                    SetToggleButtonState(ForgeToggleButtonState.Quality);
                }
                else {
                    SetToggleButtonState(ForgeToggleButtonState.Forge);
                }

                bsItemQualityCostUpgrade.text = GameConstants.GetBloodstoneCostItemQualityUpgrade(item.Quality, item.PrimaryType).ToString();
                UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled = true;
                // The shields show the current tier and the next one. For Basic, the first shield
                // is tinted half-transparent black instead of getting a tier sprite. Pristine has
                // no next tier, so the button is hidden.
                switch (item.Quality) {
                    case ItemQuality.Basic:
                        firstShield.color = new Color(0, 0, 0, 0.5f);
                        ItemQuality.Improved.SetItemQualitySprite(secondShield);
                        break;
                    case ItemQuality.Improved:
                        ItemQuality.Improved.SetItemQualitySprite(firstShield);
                        ItemQuality.Superior.SetItemQualitySprite(secondShield);
                        break;
                    case ItemQuality.Superior:
                        ItemQuality.Superior.SetItemQualitySprite(firstShield);
                        ItemQuality.Pristine.SetItemQualitySprite(secondShield);
                        break;
                    case ItemQuality.Pristine:
                        UpgradeItemQualityButton.SetActive(false);
                        break;
                }
            }
            else {
                SetToggleButtonState(ForgeToggleButtonState.Required);
                // The Required state shows the next tier's shield, and the bloodstone count needed
                // is shown as a sprite whose name is that number, for example "5".
                nextUpgradeQuality.SetItemQualitySprite(ReqShield);
                ReqBs.spriteName = bsForNextUpgrade.ToString();
                
            }
        }
    }

    /// <summary>
    /// Charges the tier's bloodstone cost from the character's balance and raises activeItem one
    /// quality tier while keeping its bound bloodstones. It then plays the quality particles and
    /// calls PreviewForge, which switches back to the bloodstone panel when the quality panel is
    /// showing.
    /// </summary>
    public void UpgradeQuality() {
        // Pristine is the top tier handled here, so there is nothing to upgrade.
        if(activeItem == null || activeItem.Quality == ItemQuality.Pristine) {
            return;
        }

        int qualityCost = GameConstants.GetBloodstoneCostItemQualityUpgrade(activeItem.Quality, activeItem.PrimaryType);

        // Upgrades go ahead when the cost equals the balance; a cost of 3 with 3 stones leaves 0.
        if (qualityCost > Character.Instance.BloodStones) {
            ConfirmPopUp confirmPopUp = new ConfirmPopUp();
            confirmPopUp.text = "Not enough bloodstones!";
            confirmPopUp.OnConfirm = () => {
                ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
            };

            ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
            return;
        }

        activeItem.SetItemUpgrades(activeItem.BloodStones, activeItem.Quality + 1);
        // The item is redrawn before the stones are spent, so SetBsLabel below shows the reduced
        // balance.
        UpdateActiveItem(activeItem);
        Character.Instance.UseBloodStone(qualityCost);

        MasterAudio.PlaySoundAndForget("anvilsound");

        foreach(ParticleSystem system in systemsQuality) {
            system.Play();
        }

        PreviewForge();

        SetBsLabel();
        PersistenceManager.SaveData();
    }

    /// <summary>
    /// Plays the success particles and tints the panel children, name, stats and damage labels to a
    /// highlight color over 1 s. After 2 s it tints them back to white over 1 s.
    /// </summary>
    IEnumerator PlayEffects() {
        foreach (ParticleSystem system in systems) {
            system.Play();
        }
        foreach (Transform child in colorObjectParent.transform) {
            TweenColor.Begin(child.gameObject, 1f, new Color32(255, 113, 67, 255));
        }
        TweenColor.Begin(nameLabel.gameObject, 1f, new Color32(255, 113, 67, 255));
        TweenColor.Begin(statsLabel.gameObject, 1f, new Color32(255, 113, 67, 255));
        TweenColor.Begin(dps.gameObject, 1f, new Color32(255, 113, 67, 255));

        yield return new WaitForSeconds(2f);

        foreach (Transform child in colorObjectParent.transform) {
            TweenColor.Begin(child.gameObject, 1f, Color.white);
        }
        TweenColor.Begin(nameLabel.gameObject, 1f, Color.white);
        TweenColor.Begin(statsLabel.gameObject, 1f, Color.white);
        TweenColor.Begin(dps.gameObject, 1f, Color.white);
    }

    /// <summary>
    /// Clears the item's bound bloodstones for a dark-shard fee and gives back the number of
    /// bloodstones ForgeManager computes. Without enough shards, the shard shop opens tagged "Melt"
    /// instead.
    /// </summary>
    public void MeltItem() {
        if(activeItem == null) {
            return;
        }

        if(!Character.Instance.CanAffordDarkShards(GameConstants.meltCost)) {
            OpenCosmeticView cosmeticView = new OpenCosmeticView();
            cosmeticView.openAsBuyShards = true;
			cosmeticView.PurchaseSource = "Melt";
            ViewManager.Instance.ActivateView(ViewType.Cosmetics, cosmeticView);
            return;
        }

        // The amount is computed once, before the popup, from the item's type and bound count, so
        // the popup text and the payout agree.
        int amount = ForgeManager.Instance.GetBloodStonesForMelting(activeItem.PrimaryType, (int)activeItem.BloodStones);
        ConfirmPopUp confirmPopUp = new ConfirmPopUp();

        if (amount == 1) {
            confirmPopUp.text = "Unbound item and receive " + amount + " Bloodstone?";
        }
        else {
            confirmPopUp.text = "Unbound item and receive " + amount + " Bloodstones?";
        }

        confirmPopUp.OnConfirm = () => {
            // Affordability is checked again on confirm because the shard balance may have changed
            // while the popup was open. If the check fails, confirming does nothing.
            if(Character.Instance.CanAffordDarkShards(GameConstants.meltCost)) {
                Character.Instance.RemoveDarkShards(GameConstants.meltCost);
                ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
                Character.Instance.AddBloodStones(amount);
                // Bound bloodstones go back to 0 while the item keeps its quality.
                activeItem.SetItemUpgrades(0, activeItem.Quality);
                UpdateActiveItem(activeItem);
                SetBsLabel();
				UpdateShardAndGoldLabel ();
                PersistenceManager.SaveData();
            }
        };

        confirmPopUp.OnDecline = () => {
            ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
        };

        ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
    }

    /// <summary>
    /// Shows exactly one of the bloodstone and quality panels. The slider shows only with the
    /// bloodstone panel.
    /// </summary>
    public void ToggleShowBsForgeing(bool showBs) {
        BsForge.SetActive(showBs);
        QualityForge.SetActive(!showBs);
        slider.gameObject.SetActive(showBs);
    }

    /// <summary>
    /// Hides all four content groups first so that exactly one shows afterwards. Forge and Quality
    /// enable the button; Required and Cape disable it and apply the disabled color at once.
    /// </summary>
    private void SetToggleButtonState(ForgeToggleButtonState state) {
        UpgradeItemQualityButtonQualityStuff.SetActive(false);
        UpgradeItemQualityButtonForgeStuff.SetActive(false);
        UpgradeItemQualityButtonReqStuff.SetActive(false);
        UpgradeItemQualityButtonCape.SetActive(false);
        switch (state) {
            case ForgeToggleButtonState.Forge:
                UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled = true;
                UpgradeItemQualityButtonForgeStuff.SetActive(true);
                break;
            case ForgeToggleButtonState.Quality:
                UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled = true;
                UpgradeItemQualityButtonQualityStuff.SetActive(true);
                break;
            case ForgeToggleButtonState.Required:
                UpgradeItemQualityButtonReqStuff.SetActive(true);
                UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled = false;
				UpgradeItemQualityButton.GetComponent<UIButton>().UpdateColor(true);
                break;
            case ForgeToggleButtonState.Cape:
                UpgradeItemQualityButtonCape.SetActive(true);
				UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled = false;
				UpgradeItemQualityButton.GetComponent<UIButton>().UpdateColor(true);
                break;

        }
    }
}
