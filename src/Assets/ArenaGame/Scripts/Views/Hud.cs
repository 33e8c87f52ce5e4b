/*
 * Drives the world-screen HUD as a single scene instance: it shows and hides the menus, joystick,
 * map, interaction and conditional buttons, keeps HP, XP, gold and shard labels in step with the
 * Character singleton, and floats overlay text over world objects. Awake builds one HudCraft slot
 * per craft object, AddActiveCraft and RemoveActiveCraft fill and free those slots, and
 * UpdateDynamicHud, repeated once a second after InitHud, refreshes their countdowns along with
 * the level-up and too-many-items indicators. Start waits for game loading and the first scene
 * before refreshing currencies. MonsterContainer and AttackData are plain data holders, the latter
 * with a field-by-field copy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Hud : MonoSingleton<Hud>
{
    /// <summary>
    /// Every show and hide of interactButton is mirrored on fakeInteractbutton.
    /// </summary>
    public GameObject interactButton;
    public GameObject fakeInteractbutton;
    public GameObject VampireMenu;
    public GameObject bottomMeny;
    public GameObject levelUpButton;
    public GameObject joystick;
    public GameObject joystickContainer;
    public GameObject toManyItems;
    public GameObject crafting;
    public GameObject pvpButton;
    public GameObject hp;
    public GameObject SmallLoading;
    public GameObject MiniMap;
    public GameObject MiniMapTutorialObject;
    public GameObject CraftToggleButton;
    public GameObject CosmeticButton;
    public GameObject ForgeButton;
    public GameObject coin;
    public UILabel coinAmount;
    public UILabel shardAmount;
    public GameObject UnlockedBite;
    public UISprite unlockedAbilityImage;
    public UILabel unlockedAbilityText;
    /// <summary>
    /// While true, UpdateDynamicHud keeps the level-up and interact buttons hidden and
    /// SetInteractButton refuses to show the interact button.
    /// </summary>
    public bool ForceHideDynamicHud;
    public UILabel overLayText;
    public Transform overlayTransform;
    /// <summary>
    /// Read by Update: true makes the overlay drift upward each frame, as AddTextOverlay sets;
    /// AddTextOverlayInteraction clears it so the label stays put.
    /// </summary>
    public bool moveOverlay;
    /// <summary>
    /// While true, ToogleButtons returns at once, freezing the current button visibility.
    /// </summary>
    public bool blockToogeling;
    public UILabel hpLabel;
    public UISlider hpSlider;
    public UILabel vampireLabel;
    public UISlider xpBar;
    public UILabel xpLabel;
    public Fow fow;
    public GameObject PlayerInMap;
    public StomtActivator stomtActivator;
    /// <summary>
    /// Display-only running total for AddFakeGold; SetCoinAmount zeroes it and ResetAddFakeGold
    /// seeds it with the real gold.
    /// </summary>
    private int fakeGoldAmount;
    /// <summary>
    /// Makes UnlockAbilityAnim queue, so only one unlock banner shows at a time.
    /// </summary>
    private bool isPlayingUnlockAbilityAnim;
    /// <summary>
    /// Built in Awake in the same order as craftGameobjects, so the ids passed to DisplayCraftInfo
    /// are indexes into that list; a finishTime of 0 marks a free slot.
    /// </summary>
    private List<HudCraft> hudCrafts = new List<HudCraft>();
    public List<GameObject> craftGameobjects = new List<GameObject>();

    public void Awake()
    {
        ForceHideDynamicHud = false;
        // Starting at zero alpha and inactive lets UnlockAbilityAnim fade the banner in from
        // invisible.
        UnlockedBite.GetComponent<UIWidget>().alpha = 0f;
        UnlockedBite.SetActive(false);
        SetVampireLabel();
        HideSmallLoading();
        SetCoinAmount();
        SetShardsAmount();
        foreach (var craftObject in craftGameobjects)
        {
            // Each craft object needs a UILabel of its own and a UITexture among its children;
            // slots start empty with the icon hidden.
            var hudCraft = new HudCraft()
            {
                craftTime = craftObject.GetComponent<UILabel>(),
                finishTime = 0L,
                craftsprite = craftObject.GetComponentInChildren<UITexture>()
            };
            hudCraft.craftTime.text = string.Empty;
            hudCraft.craftsprite.gameObject.SetActive(false);
            hudCrafts.Add(hudCraft);
        }
    }

    /// <summary>
    /// Unity runs Start as a coroutine because it returns IEnumerator, so the waits below span
    /// frames without blocking.
    /// </summary>
    public IEnumerator Start()
    {
        H.SetSoundOnOrOffFromSetting();
        H.print("HUD Start");
        // The black screen is only shown when the large loading window is not already covering the
        // view.
        if (!MonoSingleton<BasicUI>.Instance.largeLoadingWindow.activeSelf)
        {
            MonoSingleton<BasicUI>.Instance.showBlack();
        }
        Singleton<Analytics>.Instance.setCurrentScreen(Analytics.ScreenName.World);
        Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.MainSceneStarted);
        // Polls each frame until the game is loaded, then waits on a local flag set by the scene
        // loader's first-scene callback before refreshing gold and shards from the loaded data.
        while (!MonoSingleton<GameInitilizer>.Instance.IsGameLoaded)
        {
            yield return null;
        }
        H.print("HUD IsGameLoaded = true");
        bool firstSceneIsLoaded = false;
        MonoSingleton<SceneLoader>.Instance.EnqueueActionUntilFirstSceneIsLoaded(() =>
        {
            firstSceneIsLoaded = true;
            H.print("HUD EnqueueActionUntilFirstSceneIsLoaded");
        });
        while (!firstSceneIsLoaded)
        {
            yield return null;
        }
        SetCoinAmount();
        SetShardsAmount();
    }

    public void InitHud()
    {
        blockToogeling = false;
        interactButton.SetActive(false);
        fakeInteractbutton.SetActive(false);
        // Cancelling first keeps repeated InitHud calls from stacking several once-a-second
        // UpdateDynamicHud timers.
        CancelInvoke("UpdateDynamicHud");
        InvokeRepeating("UpdateDynamicHud", 0f, 1f);
        SetCoinAmount();
        SetShardsAmount();
        SetHPLabel();
        SetXpBarHud();
        MonoSingleton<Hud>.Instance.SetPvPButton(true);
        // The fog of war is set up as a 64 by 64 grid from the character's fog data and then
        // follows the player marker on the map.
        fow.InitMap(64, 64, Singleton<Character>.Instance.fogOfWarData);
        fow.StartFow(PlayerInMap.transform);
    }

    public void UpdateDynamicHud()
    {
        if (ForceHideDynamicHud)
        {
            // The activeSelf checks here and below skip SetActive when the state already matches.
            if (levelUpButton.activeSelf)
            {
                levelUpButton.SetActive(false);
            }
            if (interactButton.activeSelf)
            {
                interactButton.SetActive(false);
                fakeInteractbutton.SetActive(false);
            }
            return;
        }

        var character = Singleton<Character>.Instance;
        // The level-up button appears when either unused skill points or unused non-might ability
        // points exist; GoToLevelupView uses the same two checks.
        if (character.skillManager.GetUnusedSkillPoints((int)character.Level) > 0 || character.abilityManager.GetUnusedNonMightAbilityPoints((int)character.Level) > 0)
        {
            if (!levelUpButton.activeSelf)
            {
                levelUpButton.SetActive(true);
            }
        }
        else if (levelUpButton.activeSelf)
        {
            levelUpButton.SetActive(false);
        }

        if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0)
        {
            if (!toManyItems.activeSelf)
            {
                toManyItems.SetActive(true);
            }
        }
        else if (toManyItems.activeSelf)
        {
            toManyItems.SetActive(false);
        }

        for (int i = 0; i < hudCrafts.Count; i++)
        {
            // Slots with no finish time or no item id are empty and skipped.
            if (hudCrafts[i].finishTime == 0L || hudCrafts[i].itemId == 0)
            {
                continue;
            }
            // finishTime is compared with UtcNow ticks, so craft finish times are taken as UTC
            // ticks; once that moment passes the label is no longer rewritten here.
            if (hudCrafts[i].finishTime > System.DateTime.UtcNow.Ticks)
            {
                // The tick difference is wrapped in a DateTime so TimeHandler can format the
                // remaining span, e.g. 90 seconds left becomes a time of day of 00:01:30.
                var timeLeft = new System.DateTime(hudCrafts[i].finishTime - System.DateTime.UtcNow.Ticks);
                if (hudCrafts[i].DisplayInfo)
                {
                    hudCrafts[i].craftTime.text = TimeHandler.ToTimeString(timeLeft) + " " + hudCrafts[i].GetInfoText();
                }
                else
                {
                    hudCrafts[i].craftTime.text = TimeHandler.ToTimeString(timeLeft);
                }
            }
        }
    }

    public void SetHPLabel()
    {
        ObscuredInt health = Singleton<Character>.Instance.Health;
        int maxHealth = Singleton<Character>.Instance.MaxHealth;
        hpLabel.text = string.Concat(new object[] { health, "/", maxHealth, " HP" });
        // Example: 45 health of 60 gives "45/60 HP" and a slider value of 0.75.
        hpSlider.value = (float)(int)health / (float)maxHealth;
    }

    private void Update()
    {
        // The overlay is only repositioned while it has text; clearing the text, as DoOverlay and
        // CleanUpInteractIndications do, stops the tracking.
        if (overLayText.text.Length > 0)
        {
            if (moveOverlay)
            {
                overlayTransform.position += 0.002f * transform.up;
            }
            // Maps the world-space anchor onto the label's screen position every frame, so the
            // text keeps following the anchor.
            NGUIMath.OverlayPosition(overLayText.transform, overlayTransform);
        }
    }

    public void SetShardsAmount()
    {
        if (shardAmount != null && Singleton<Character>.Instance != null)
        {
            shardAmount.text = Singleton<Character>.Instance.DarkShards.ToString();
        }
    }

    public void SetCoinAmount()
    {
        if (coinAmount != null && Singleton<Character>.Instance != null)
        {
            // Zeroing here means AddFakeGold after a coin refresh counts from 0 unless
            // ResetAddFakeGold runs first.
            fakeGoldAmount = 0;
            coinAmount.text = Singleton<Character>.Instance.Gold.ToString();
        }
    }

    public void ResetAddFakeGold()
    {
        fakeGoldAmount = (int)Singleton<Character>.Instance.Gold;
    }

    /// <summary>
    /// Example: with 100 gold, ResetAddFakeGold then AddFakeGold(25) shows 125 while Character.Gold
    /// is not touched here.
    /// </summary>
    public void AddFakeGold(int value)
    {
        fakeGoldAmount += value;
        coinAmount.text = fakeGoldAmount.ToString();
    }

    public void TurnOffButtonsForView(ViewType viewType)
    {
        // Nothing is hidden while an animation sequence plays or when the view is a confirm popup,
        // so popups leave the HUD underneath as it was.
        if (AnimationSequencePlayer.IsPlayingAnimation)
        {
            return;
        }
        if (viewType == ViewType.ConfirmPopUp)
        {
            return;
        }
        if (viewType == ViewType.Dialog)
        {
            ToogleButtons(false);
        }
        else
        {
            ToogleButtons(false);
        }
    }

    internal void SetVampireLabel()
    {
        if (Singleton<Character>.Instance.HasWorldEvent(WorldEventId.BiteSavaWillingly))
        {
            vampireLabel.text = "Vampire";
        }
        else
        {
            vampireLabel.text = "Recruit";
        }
    }

    public void ToogleButtons(bool isActive)
    {
        // During an animation sequence hiding still goes through and only showing is blocked;
        // blockToogeling blocks both.
        if (AnimationSequencePlayer.IsPlayingAnimation && isActive)
        {
            return;
        }
        if (blockToogeling)
        {
            return;
        }
        // The interact buttons follow isActive only when the area has an interactable to show them
        // for; otherwise they are hidden and the overlay text and highlight are cleared.
        if (MonoSingleton<AreaManager>.Instance.ShowInterActbuttonForActiveInteractable())
        {
            interactButton.SetActive(isActive);
            fakeInteractbutton.SetActive(isActive);
        }
        else
        {
            interactButton.SetActive(false);
            CleanUpInteractIndications();
            fakeInteractbutton.SetActive(false);
        }
        VampireMenu.SetActive(isActive);
        joystickContainer.SetActive(isActive);
        // Resets the joystick's touch flag so a finger held while the HUD toggles does not count
        // as still pressing.
        MonoSingleton<CharacterMovement>.Instance.leftJoystick.fingerOnJoystick = false;
        crafting.SetActive(isActive);
        bottomMeny.SetActive(isActive);
        MiniMap.SetActive(isActive);
        SetPvPButton(isActive);
        // The cosmetic and forge buttons follow isActive only once unlocked; until then they stay
        // hidden.
        if (ShowCosmeticButton())
        {
            CosmeticButton.SetActive(isActive);
        }
        else
        {
            CosmeticButton.SetActive(false);
        }
        if (ShowForgeButton())
        {
            ForgeButton.SetActive(isActive);
        }
        else
        {
            ForgeButton.SetActive(false);
        }
        SetHPLabel();
        // Hiding the HUD also stops any ongoing character movement.
        if (!isActive)
        {
            MonoSingleton<CharacterMovement>.Instance.StopMovement();
        }
    }

    public bool ShowForgeButton()
    {
        // Unlocked after any reset, once the VisitedForge key has been stored, or once quest part
        // 124 is finished.
        return (int)Singleton<Character>.Instance.ResetCount > 0 || ObscuredPrefs.HasKey("VisitedForge") || Singleton<QuestManager>.Instance.IsQuestPartFinished(124);
    }

    private bool ShowCosmeticButton()
    {
        // Without a reset or the VisitedNecro key the button needs a visit to any of the three
        // listed places; otherwise it is always shown.
        if ((int)Singleton<Character>.Instance.ResetCount <= 0 && !ObscuredPrefs.HasKey("VisitedNecro"))
        {
            var places = new List<WorldPartId>() { WorldPartId.Avan, WorldPartId.Kamengrad, WorldPartId.WestwoodFarm };
            return Singleton<Character>.Instance.HaveVisitedAnyOfPlaces(places);
        }
        return true;
    }

    public void SetPvPButton(bool statusIfCanDoPvp)
    {
        // The argument only applies when the online manager allows PvP; otherwise the button is
        // hidden.
        if (MonoSingleton<OnlineManager>.Instance.CanDoPvp())
        {
            pvpButton.SetActive(statusIfCanDoPvp);
        }
        else
        {
            pvpButton.SetActive(false);
        }
    }

    public void ToogleCoins(bool visible)
    {
        VampireMenu.SetActive(true);
        SetHPLabel();
        SetCoinAmount();
    }

    public void SetInteractButton(bool isActive, string text)
    {
        // Hiding is always allowed, but showing is refused while ForceHideDynamicHud is set; the
        // label is rewritten even when hiding and must sit on a child named "Label".
        if (!ForceHideDynamicHud || !isActive)
        {
            interactButton.SetActive(isActive);
            fakeInteractbutton.SetActive(isActive);
            interactButton.transform.Find("Label").GetComponent<UILabel>().text = text;
        }
    }

    public void ShowMap()
    {
        // These views do not open while the Victory view is active; ShowMap refreshes the fog
        // first so the map reflects recent exploration.
        if (!MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory))
        {
            fow.updateFog();
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Map, null, null);
        }
    }

    public void ShowVampireView()
    {
        if (!MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory))
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, null, null);
        }
    }

    public void ShowCosmeticsView()
    {
        if (!MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory))
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Cosmetics, null, null);
        }
    }

    public void ShowForgeView()
    {
        if (!MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory))
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ForgeView, null, null);
        }
    }

    public void ShowQuestLog()
    {
        if (!MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory))
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.QuestPartView, null);
        }
    }

    public void ShowMenuView()
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Menu, null, null);
    }

    public void ShowRedeem()
    {
        // Closes every view before opening the redeem screen; ShopSupportVf and FeedbackClicked do
        // the same before their actions.
        MonoSingleton<ViewManager>.Instance.HideAllViews();
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.RedeemCode, null, null);
    }

    public void ShopSupportVf()
    {
        MonoSingleton<ViewManager>.Instance.HideAllViews();
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.IapView, null, null);
    }

    public void FeedbackClicked()
    {
        MonoSingleton<ViewManager>.Instance.HideAllViews();
        stomtActivator.FeedbackButtonPressed();
    }

    public void PressPvpHudButton()
    {
        MonoSingleton<OnlineManager>.Instance.PressPvPStone();
    }

    public void PressBrutalHudButton()
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Brutals, null, null);
    }

    public void PressMessageQueue()
    {
        MonoSingleton<HUDMessageQueue>.Instance.OnPress();
    }

    public void GoToLevelupView()
    {
        if (MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory))
        {
            return;
        }
        var character = Singleton<Character>.Instance;
        // Unused skill points take priority: the skill page opens first, and the ability page only
        // when no skill points remain.
        if (character.skillManager.GetUnusedSkillPoints((int)character.Level) > 0)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.SkillPartView, null);
        }
        else if (character.abilityManager.GetUnusedNonMightAbilityPoints((int)character.Level) > 0)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.AbilityPartView, null);
        }
    }

    public void AddTextOverlay(string text, Transform worldObject)
    {
        moveOverlay = true;
        overLayText.text = text;
        overLayText.fontSize = 42;
        // Parenting to the world object places the anchor 1.5 units above it; reparenting to the
        // HUD keeps that world position, so the anchor no longer moves with the object.
        overlayTransform.SetParent(worldObject);
        overlayTransform.localPosition = new Vector3(0f, 1.5f, 0f);
        overlayTransform.SetParent(transform);
        StartCoroutine("DoOverlay");
    }

    /// <summary>
    /// Shows the text gray and invisible, fades it in after a short delay, holds it, fades it out,
    /// and finally clears the text so Update stops tracking it; the waits add up to 3.7 seconds.
    /// </summary>
    private IEnumerator DoOverlay()
    {
        overLayText.color = Color.gray;
        overLayText.alpha = 0f;
        yield return new WaitForSeconds(0.1f);
        TweenAlpha.Begin(overLayText.gameObject, 1f, 1f, 0.2f);
        yield return new WaitForSeconds(2.6f);
        TweenAlpha.Begin(overLayText.gameObject, 1f, 0f, 0f);
        yield return new WaitForSeconds(1f);
        overLayText.text = string.Empty;
    }

    public void AddTextOverlayInteraction(string text, Transform worldObject, OverlayType type)
    {
        // default(OverlayType) is the enum's zero value; a type not listed here keeps the previous
        // color.
        if (type == default(OverlayType))
        {
            overLayText.color = new Color32(255, 255, 255, 173);
        }
        else if (type == OverlayType.Fight)
        {
            overLayText.color = new Color32(150, 34, 34, 255);
        }
        else if (type == OverlayType.Quest)
        {
            overLayText.color = new Color32(148, 131, 95, 255);
        }
        // Unlike AddTextOverlay this text stays in place, uses a smaller font and does not clear
        // itself; CleanUpInteractIndications removes it.
        moveOverlay = false;
        overLayText.fontSize = 32;
        overLayText.text = text;
        overlayTransform.SetParent(worldObject);
        overlayTransform.localPosition = new Vector3(0f, 1.5f, 0f);
        overlayTransform.SetParent(transform);
        overLayText.alpha = 0f;
        TweenAlpha.Begin(overLayText.gameObject, 0.1f, 1f, 0f);
    }

    public void CleanUpInteractIndications()
    {
        overLayText.text = string.Empty;
        MonoSingleton<AreaManager>.Instance.removeHighlight();
    }

    public void UnlockAbilityAnimation(AbilityId ability)
    {
        StartCoroutine(UnlockAbilityAnim(ability));
    }

    public void SetXpBarHud()
    {
        ObscuredInt level = Singleton<Character>.Instance.Level;
        // Example: if reaching level 3 needs 100 XP and level 4 needs 250, 160 XP fills 60 of 150
        // for a bar value of 0.4, and the label reads "160 XP / 250 XP".
        int xpForNextLevel = CharacterXpHandler.GetXpRequiredToReachLevel((int)level + 1);
        int xpForCurrentLevel = CharacterXpHandler.GetXpRequiredToReachLevel((int)level);
        int xpIntoLevel = (int)Singleton<Character>.Instance.Xp - xpForCurrentLevel;
        int xpLevelSpan = xpForNextLevel - xpForCurrentLevel;
        xpBar.value = (float)xpIntoLevel / (float)xpLevelSpan;
        xpLabel.text = string.Concat(new object[] { Singleton<Character>.Instance.Xp, " XP / ", xpForNextLevel, " XP" });
    }

    private IEnumerator UnlockAbilityAnim(AbilityId id)
    {
        // Waits in 2-second steps while another banner plays; the flag is set right after the loop
        // with no yield between, so a waiting banner claims it before any other coroutine runs.
        while (isPlayingUnlockAbilityAnim)
        {
            yield return new WaitForSeconds(2f);
        }
        UnlockedBite.gameObject.SetActive(true);
        isPlayingUnlockAbilityAnim = true;
        unlockedAbilityImage.spriteName = Singleton<Character>.Instance.abilityManager.GetAbility(id).SpriteName;
        unlockedAbilityText.text = "You have unlocked " + Singleton<Character>.Instance.abilityManager.GetAbility(id).Name;
        // Fades the banner in, keeps it for 4 seconds, fades it out, then releases the flag for
        // the next queued unlock.
        TweenAlpha.Begin(UnlockedBite, 1f, 1f, 0f);
        yield return new WaitForSeconds(4f);
        TweenAlpha.Begin(UnlockedBite, 1f, 0f, 0f);
        yield return new WaitForSeconds(2f);
        UnlockedBite.gameObject.SetActive(false);
        isPlayingUnlockAbilityAnim = false;
    }

    internal void RemoveActiveCraft(int itemId)
    {
        // Iterates a copy of the slot list; every slot whose itemId matches is reset, so duplicate
        // entries are all cleared.
        var crafts = hudCrafts.ToList();
        foreach (var hudCraft in crafts)
        {
            if (hudCraft.itemId == itemId)
            {
                hudCraft.Reset();
            }
        }
    }

    internal void AddActiveCraft(Craft activeCraft)
    {
        foreach (var hudCraft in hudCrafts)
        {
            // Takes the first free slot; when every slot is busy the craft is not shown on the
            // HUD.
            if (hudCraft.finishTime == 0L)
            {
                hudCraft.finishTime = (long)activeCraft.FinishTime;
                hudCraft.craftsprite.gameObject.SetActive(true);
                hudCraft.DisplayInfo = false;
                var item = Singleton<ItemRepository>.Instance.GetItem((int)activeCraft.ItemId);
                // The icon is only set when the item repository returns an item; the slot counts
                // down either way.
                if (item != null)
                {
                    hudCraft.craftsprite.mainTexture = item.GetIconTexture(Singleton<Character>.Instance);
                }
                // UpdateDynamicHud needs both finishTime and itemId non-zero before it shows a
                // countdown.
                hudCraft.itemId = (int)activeCraft.ItemId;
                return;
            }
        }
    }

    public void ExitGameClick()
    {
        var popUp = new ConfirmPopUp();
        popUp.text = "Exit game?";
        popUp.OnConfirm = () =>
        {
            MonoSingleton<BasicUI>.Instance.showBlack();
            // Quits half a second after the save callback; Invoke calls by name, so InvokedQuit
            // must keep its name.
            PersistenceManager.SaveData(() =>
            {
                Invoke("InvokedQuit", 0.5f);
            }, false);
        };
        popUp.OnDecline = () =>
        {
            MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
        };
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, popUp, null);
    }

    private void InvokedQuit()
    {
        Application.Quit();
    }

    public void ShowSmallLoading()
    {
        SmallLoading.SetActive(true);
    }

    public void HideSmallLoading()
    {
        SmallLoading.SetActive(false);
    }

    internal void DisplayCraftInfo(int id)
    {
        // Ids at or past the slot count are ignored.
        if (id < hudCrafts.Count)
        {
            hudCrafts[id].DisplayInfo = true;
        }
    }

    internal void ResetDisplayCraftInfo(int id)
    {
        if (id < hudCrafts.Count)
        {
            hudCrafts[id].DisplayInfo = false;
        }
    }
}

/// <summary>
/// Marked Serializable so Unity can show and save these fields in the inspector.
/// </summary>
[System.Serializable]
public class MonsterContainer
{
    public EnemyEnum id;
    public DialogRequirement monsterRequirment;
    public ObscuredInt chanceToFight;
}

/// <summary>
/// Carries one attack's inputs, such as damage, crit and stun chances, damage type and impact
/// point, followed by fields named for its outcome; isMeleeAttack starts as true.
/// </summary>
public class AttackData 
{
	public ObscuredInt damage;
	public ObscuredFloat critChance;
	public ObscuredFloat stunChance;
	public ObscuredBool isDodgeable;
	public ObscuredBool isBlockable;
    public ObscuredBool isMeleeAttack = true;
	public DamageType damageType;
	public Transform pointOfImpact;
	
	public ObscuredInt actualDamageTaken;
	public ObscuredBool didCrit;
	public ObscuredBool didDodge;
	public ObscuredBool didBlock;
	public ObscuredBool didStun;
    public ObscuredBool didCounter;
    public DamageEffectiveness effectiveness;
    public ObscuredInt CriticalHitDamage;
    public ObscuredFloat StunningStrikeChance;

    /// <summary>
    /// Builds a new instance with the listed fields copied over; pointOfImpact still refers to the
    /// same Transform.
    /// </summary>
    public AttackData copy() {
		var newData = new AttackData();
		newData.damage = this.damage;
		newData.critChance = this.critChance;	
		newData.stunChance = this.stunChance;
		newData.isDodgeable = this.isDodgeable;
		newData.isBlockable = this.isBlockable;
		newData.damageType = this.damageType;
		newData.pointOfImpact = this.pointOfImpact;	

		newData.actualDamageTaken = this.actualDamageTaken;		
		newData.didCrit = this.didCrit;
		newData.didDodge = this.didDodge;
		newData.didStun = this.didStun;
		newData.didBlock = this.didBlock;
        newData.effectiveness = this.effectiveness;
        newData.CriticalHitDamage = this.CriticalHitDamage;
        newData.StunningStrikeChance = this.StunningStrikeChance;
        newData.isMeleeAttack = this.isMeleeAttack;
		return newData;	
	}
}
