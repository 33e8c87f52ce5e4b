/*
 * Drives a three-tab screen whose tabs are Guard achievements, Daily Brutal, and Reset/Rebirth;
 * each tab is shown by enabling its content root and disabling its own tab button. Init rebuilds
 * the achievement trophies, the reset buttons and the reset info first. It then reopens the last
 * category and decides whether the daily content may show at all (online and above the level
 * requirement). Last, it hands SetDailyBrutalUI to DailyBrutalsManager as a callback. Several
 * fields carry state between calls: currentCategory survives between openings,
 * activelocked/activeunlocked mark the pressed achievement, and collected stops OpenChest from
 * paying twice before SetDailyBrutalUI clears it.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BrutalsView : View
{
  //dbconent
  public UILabel streakLabel;
  public UILabel daysHeading;
  public UILabel xpBonusLabel;
  public UILabel currentBrutalDescription;
  public UILabel pressedBrutalDescription;
  public GameObject coin;
  public GameObject shard;
  public List<GameObject> tropheys = new List<GameObject>();
  /// <summary>
  /// Set by OpenChest after a reward is granted and cleared each time SetDailyBrutalUI rebuilds the
  /// daily panel, so one display pays out at most once.
  /// </summary>
  bool collected;
  //guardcontent
  public GameObject contenct;
  public GameObject levelRequirement;
  public GameObject chestOpen;
  public GameObject chestClosed;
  public GameObject DBContent;
  public GameObject GuardContent;
  public GameObject ResetContent;
  public Transform GuardAchivments;
  public UIButton guardCategoryButton;
  public UIButton dailyCategoryButton;
  public UIButton resetCategoryButton;
  /// <summary>
  /// Together with activelocked, this holds the button pair of the last pressed achievement, kept
  /// disabled as the selection marker until another press or PressedClose re-enables it.
  /// </summary>
  public UIButton activeunlocked;
  public UIButton activelocked;
  public UILabel resetReqHeader;
  public GameObject resetHolder;
  public UILabel resetInfo;
  public UILabel choosenResetHeader;
  public UILabel goToMaridText;
  public List<GameObject> resetButtons = new List<GameObject>();
  public List<GameObject> ngImages = new List<GameObject>();
  public GameObject marid;
  public GameObject bronzeMain;
  public GameObject silverMain;
  public GameObject goldMain;
  public GameObject epicMain;
  /// <summary>
  /// Not reset by Init, so reopening the screen returns to whichever tab was active last.
  /// </summary>
  public BrutalViewCategory currentCategory;
  public UILabel rebirthLabel;
  public GameObject exclamationMark;
	// Use this for initialization
	public override void Init (object data, object secondaryData = null)
	{
    // The trophies, mains and reset buttons are rebuilt before the category is chosen, so the tab
    // shown reads current progress.
    InitAchivements(GuardAchivments);
    InitMains();
    ResetResetButtons();
    // Until a reset button is pressed, the info panel describes the reset the character is already
    // on.
    SetResetInfo((int)Singleton<Character>.Instance.ResetCount);
    if (currentCategory == BrutalViewCategory.Guard)
    {
      SetActiveCategory(BrutalViewCategory.Guard);
      guardCategoryButton.UpdateColor(true);
    }
    else
    {
      SetActiveCategory(currentCategory);
    }
    // The mark flags that the next reset (current count plus one) can be done now.
    if(MonoSingleton<ResetManager>.Instance.CanDoReset(Singleton<Character>.Instance.ResetCount+1))
    {
      exclamationMark.SetActive(true);
    }
    else
    {
      exclamationMark.SetActive(false);
    }
    // Reset data is refreshed before the offline and level checks because those early returns only
    // hide the daily content, not the reset tab.
    SetResetData(true);
    if (H.OfflineMode)
    {
      ShowNotAvailable("Not available Offline");
      return;
    }
    if (Singleton<Character>.Instance.Level < GameConstants.DailyBrutalLevelReq)
    {
      ShowNotAvailable("Requires Level " + GameConstants.DailyBrutalLevelReq);
      return;      
    }

    contenct.SetActive(true);
    levelRequirement.SetActive(false);
    // SetDailyBrutalUI does nothing unless the Daily tab is active, so calling it through the
    // manager is harmless on other tabs.
    Singleton<DailyBrutalsManager>.Instance.CheckForDailyBrutalReset(SetDailyBrutalUI);
    SetChestSprite();
  }

  public void InitAchivements(Transform achivments)
  {
    // Only direct children of the transform are visited; each one must carry an AchivementButton
    // with Locked and Unlocked children.
    foreach (Transform a in achivments)
    {
      SetAchivment(a.gameObject);
    }
  }

  /// <summary>
  /// Both child buttons are re-enabled first, which clears any selection left from an earlier
  /// press. Then exactly one of Locked/Unlocked is made visible according to the unlock state. Both
  /// get the same sprite name, so the unlocked state is signalled only by which child is shown.
  /// </summary>
  public void SetAchivment(GameObject go)
  {
    AchivementButton but = go.GetComponent<AchivementButton>();
    Achivement ach = Singleton<AchivementsManager>.Instance.GetAchivement(but.id);
    Transform lockedButton = go.transform.Find("Locked");
    Transform unlockedButton = go.transform.Find("Unlocked");
    lockedButton.GetComponent<UIButton>().isEnabled = true;
    unlockedButton.GetComponent<UIButton>().isEnabled = true;
    if (Singleton<AchivementsManager>.Instance.IsAchivmentUnlocked(ach.Id))
    {
      lockedButton.gameObject.SetActive(false);
      unlockedButton.gameObject.SetActive(true);
    }
    else
    {
      lockedButton.gameObject.SetActive(true);
      unlockedButton.gameObject.SetActive(false);
    }
    // This achievement keeps whatever sprites its buttons already have.
    if(ach.enemyId == EnemyEnum.DEAL_WITH_THE_SICK_ARM)
    {
      return;
    }
    if(ach.IsWildMonster || ach.enemyId == EnemyEnum.LAST_GASP_WILD)
    {
      string trophyName = GetTrophyName(true);
      unlockedButton.GetComponent<UISprite>().spriteName = trophyName;
      lockedButton.GetComponent<UISprite>().spriteName = trophyName;
    }
    else
    {
      string trophyName = GetTrophyName(false);
      unlockedButton.GetComponent<UISprite>().spriteName = trophyName;
      lockedButton.GetComponent<UISprite>().spriteName = trophyName;
    }
  }

  /// <summary>
  /// Maps the BrutalReset world-progress count to a sprite name; counts 3 and 4 share "god", and
  /// any other count matches no case. The wild prefix is added only below 3: count 1 and wild gives
  /// "wild silver", while count 3 and wild gives "god".
  /// </summary>
  private string GetTrophyName(bool isWild)
  {
    int brutalCount = Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset);
    string trophyColor = string.Empty;
    switch (brutalCount)
    {
      case 0:
        trophyColor = "bronze";
        break;
      case 1:
        trophyColor = "silver";
        break;
      case 2:
        trophyColor = "gold";
        break;
      case 3:
        trophyColor = "god";
        break;
      case 4:
        trophyColor = "god";
        break;
    }
    if (isWild && brutalCount < 3)
    {
      trophyColor = "wild " + trophyColor;
    }
    return trophyColor;
  }

  /// <summary>
  /// Each completed brutal reset reveals one more main trophy, so count 2 shows bronze and silver.
  /// Count 3 shows gold, plus epic only once GODOFBRUTAL is unlocked. Counts outside 0–3 leave the
  /// four objects as they were.
  /// </summary>
  private void InitMains()
  {
    switch (Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset))
    {
      case 0:
        bronzeMain.SetActive(false);
        silverMain.SetActive(false);
        goldMain.SetActive(false);
        epicMain.SetActive(false);
        break;
      case 1:
        bronzeMain.SetActive(true);
        silverMain.SetActive(false);
        goldMain.SetActive(false);
        epicMain.SetActive(false);
        break;
      case 2:
        bronzeMain.SetActive(true);
        silverMain.SetActive(true);
        goldMain.SetActive(false);
        epicMain.SetActive(false);
        break;
      case 3:
        if (!Singleton<AchivementsManager>.Instance.IsAchivmentUnlocked(EnemyEnum.GODOFBRUTAL))
        {
          bronzeMain.SetActive(true);
          silverMain.SetActive(true);
          goldMain.SetActive(true);
          epicMain.SetActive(false);
        }
        else
        {
          bronzeMain.SetActive(true);
          silverMain.SetActive(true);
          goldMain.SetActive(true);
          epicMain.SetActive(true);
        }
        break;
    }
  }
  
  public void PressAchivements(GameObject button)
  {
    // A null button clears only the description and leaves the current selection pair untouched.
    if (button == null)
    {
      pressedBrutalDescription.text = string.Empty;
      return;
    }
    // The previous pair is re-enabled before being replaced, so only one achievement looks
    // selected at a time.
    if(activelocked != null)
    {
      activelocked.isEnabled = true;
    }
    activelocked = button.transform.Find("Locked").GetComponent<UIButton>();
    if(activeunlocked !=null)
    {
      activeunlocked.isEnabled = true;
    }
    activeunlocked = button.transform.Find("Unlocked").GetComponent<UIButton>();
    activelocked.isEnabled = false;
    activeunlocked.isEnabled = false;
    AchivementButton but = button.GetComponent<AchivementButton>();
    Achivement ach = Singleton<AchivementsManager>.Instance.GetAchivement(but.id);
    pressedBrutalDescription.text = ach.Name;
  }

  public void PressGuardCategory()
  {
    SetActiveCategory(BrutalViewCategory.Guard);
  }

  public void PressDailyCategory()
  {
    SetActiveCategory(BrutalViewCategory.Daily);
  }

  public void PressResetCategory()
  {
    SetActiveCategory(BrutalViewCategory.Reset);
  }

  /// <summary>
  /// Clears both descriptions, then shows one content root and disables only the active tab's
  /// button so it cannot be pressed again. The Daily branch calls SetDailyBrutalUI after
  /// currentCategory is set, because that method returns early unless Daily is current.
  /// </summary>
  private void SetActiveCategory(BrutalViewCategory category)
  {
    currentCategory = category;
    currentBrutalDescription.text = string.Empty;
    pressedBrutalDescription.text = string.Empty;
    switch(category)
    {
      case BrutalViewCategory.Daily:
        SetDailyBrutalUI();
        DBContent.SetActive(true);
        GuardContent.SetActive(false);
        ResetContent.SetActive(false);
        guardCategoryButton.isEnabled = true;
        resetCategoryButton.isEnabled = true;
        dailyCategoryButton.isEnabled = false;
        break;
      case BrutalViewCategory.Guard:
        DBContent.SetActive(false);
        GuardContent.SetActive(true);
        ResetContent.SetActive(false);
        guardCategoryButton.isEnabled = false;
        resetCategoryButton.isEnabled = true;
        dailyCategoryButton.isEnabled = true;
        break;
      case BrutalViewCategory.Reset :
        DBContent.SetActive(false);
        GuardContent.SetActive(false);
        ResetContent.SetActive(true);
        guardCategoryButton.isEnabled = true;
        dailyCategoryButton.isEnabled = true;
        resetCategoryButton.isEnabled = false;
        SetResetData(false);
        break;
    }
   
  }

  public void SetResetData(bool init)
  {
    // The gate is the level requirement of the first reset; below it the reset buttons are hidden
    // entirely.
    int levelRequirement = MonoSingleton<ResetManager>.Instance.GetLevelRequirementReset(1);
    if (Singleton<Character>.Instance.Level < levelRequirement)
    {
      resetHolder.SetActive(false);
      resetReqHeader.text = "Requires Level " + levelRequirement;
      goToMaridText.gameObject.SetActive(false);
      choosenResetHeader.text = string.Empty;
      // Below the level gate the tab label still reads "Rebirth" once the Thirst quest is
      // finished, and "?" before that.
      if (Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished())
      {
        rebirthLabel.text = "Rebirth";
      }
      else
      {
        rebirthLabel.text = "?";
      }
     
      return;
    }
    resetHolder.SetActive(true);
    resetReqHeader.text = string.Empty;
    rebirthLabel.text = "Rebirth";
    // The loop counter is the list position, so the button whose index equals Character.ResetCount
    // is highlighted; with ResetCount 2 the third button gets the active colour and its activeText
    // child. Each label comes from parsing the button's GameObject name as an integer, so every
    // name must be numeric or int.Parse throws.
    int currentResetCount = 0;
    foreach(GameObject r in resetButtons)
    {
      r.GetComponentInChildren<UILabel>().text = MonoSingleton<ResetManager>.Instance.GetNameReset(int.Parse(r.name));
      if(Singleton<Character>.Instance.ResetCount == currentResetCount)
      {
        r.GetComponentInChildren<UILabel>().color = new Color32(195, 78, 78, 255);
        r.GetComponent<UIButton>().defaultColor = new Color32(195, 78, 78, 255);
        r.GetComponent<UIButton>().UpdateColor(true);
        r.transform.Find("activeText").gameObject.SetActive(true);
        currentResetCount ++;
        continue;
      }
      r.GetComponentInChildren<UILabel>().color = new Color32(255, 255, 255, 255);
      r.transform.Find("activeText").gameObject.SetActive(false);
      r.GetComponent<UIButton>().defaultColor = Color.grey;
      r.GetComponent<UIButton>().UpdateColor(true);
      currentResetCount ++;

    }
  }

  /// <summary>
  /// Re-enables every reset button, shows the info for the count parsed from the pressed button's
  /// name, then disables that button as the selection marker.
  /// </summary>
  public void PressResetButtonInfo(GameObject go)
  {
    ResetResetButtons();
    int resetCount = int.Parse(go.name);
    SetResetInfo(int.Parse(go.name));
    go.GetComponent<UIButton>().isEnabled = false;
  }

  private void ResetResetButtons()
  {
    foreach(GameObject r in resetButtons)
    {
      r.GetComponent<UIButton>().isEnabled = true;
      r.GetComponent<UIButton>().UpdateColor(true);
    }
  }

  /// <summary>
  /// The header is wrapped in NGUI underline tags and coloured per reset.
  /// </summary>
  private void SetResetInfo(int resetCount)
  {
    choosenResetHeader.text= "[u]" + MonoSingleton<ResetManager>.Instance.GetNameReset(resetCount) + "[-]";
    choosenResetHeader.color = MonoSingleton<ResetManager>.Instance.GetResetColor(resetCount);
    int levelRequirement = MonoSingleton<ResetManager>.Instance.GetLevelRequirementReset(resetCount);
    bool canReset = MonoSingleton<ResetManager>.Instance.CanDoReset(resetCount);
    SetNgImage(resetCount);
    // The travel hint appears only when this is exactly the next reset and ResetManager allows it.
    if (canReset && Singleton<Character>.Instance.ResetCount+1 == resetCount)
    {
      goToMaridText.gameObject.SetActive(true);
      marid.SetActive(true);
      goToMaridText.text = "Visit Marid's Lair, south of Avan, to initiate rebirth.";
    }
    else
    {
      marid.SetActive(false);
      goToMaridText.gameObject.SetActive(false);
      goToMaridText.text = string.Empty;
      // The checks here apply only to the immediate next reset (difference of exactly 1). For
      // example, with ResetCount 0 and resetCount 1, an unfinished Thirst quest and too low a
      // level give the combined message. Resets further ahead get no hint text.
      if (Singleton<Character>.Instance.ResetCount < resetCount && (resetCount - Singleton<Character>.Instance.ResetCount)<2)
      {
        if (Singleton<Character>.Instance.Level < levelRequirement && !Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished())
        {
          goToMaridText.gameObject.SetActive(true);
          goToMaridText.text = "Finish main story and reach level " + levelRequirement + " to enable this Rebirth";
        }
        else if (!Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished())
        {
          goToMaridText.gameObject.SetActive(true);
          goToMaridText.text = "Finish main story to enable this Rebirth";
        }
        else if (Singleton<Character>.Instance.Level < levelRequirement)
        {
          goToMaridText.gameObject.SetActive(true);
          goToMaridText.text = "Reach level " + levelRequirement + " to enable this Rebirth";
        }
        
      }
    }
    // Reset 0 is the base game, so only the store quality is listed and no multipliers.
    if (resetCount == 0)
    {
      resetInfo.text = MonoSingleton<ResetManager>.Instance.GetItemQualityForStore((ObscuredInt)resetCount) + " items in store\nNo active bonuses";
    }
    else
    {
      // Resets beyond the current one stay hidden unless they are the next one and the Thirst
      // quest is finished. With ResetCount 1, reset 3 is always hidden, and reset 2 is shown only
      // after the quest.
      if (Singleton<Character>.Instance.ResetCount < resetCount )
      {
        if(Singleton<Character>.Instance.ResetCount+1 != resetCount || !Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished())
        {
          resetInfo.text = "Required level: " + levelRequirement + " \n Complete previous Rebirth difficulty\n to see more information.";
          return;
        }
      }
      ItemQuality quality = MonoSingleton<ResetManager>.Instance.GetItemQualityForStore((ObscuredInt)resetCount);
      // Each multiplier becomes a percentage via (m - 1) * 100, so 1.25 reads "+25%". Enemy gold
      // and enemy XP are rounded with Convert.ToInt32, while the other three are printed as raw
      // floats.
      resetInfo.text = "Store and Forge Augment: " + quality.GetColor(quality.ToString()) + "\nBloodstone Drop [B53737]+" + ((MonoSingleton<ResetManager>.Instance.GetBloodStoneIncrease((ObscuredInt)resetCount)-1)*100f) + "%[-]" + "\nEnemy Gold[D7A756] +" + System.Convert.ToInt32(((MonoSingleton<ResetManager>.Instance.GetMonsterGoldIncrease(resetCount)-1)*100f)) + "%[-]" + "\nEnemy XP[A9A9A9] +" + System.Convert.ToInt32(((MonoSingleton<ResetManager>.Instance.GetMonsterXPIncrease(resetCount)-1)*100f)) + "%[-]" + "\nQuest Gold[D7A756] +" + ((MonoSingleton<ResetManager>.Instance.GetGoldMultiplierQuests(resetCount)-1) *100f) + "%[-]" + "\nQuest XP[A9A9A9] +" + ((MonoSingleton<ResetManager>.Instance.GetXpMultiplierQuests(resetCount)-1)*100) + "%[-]";
    }
 
  }

  private void SetDailyBrutalUI()
  {
    // Runs only on the Daily tab and above the level requirement, which lets Init and the manager
    // callback call it unconditionally.
    if (currentCategory != BrutalViewCategory.Daily || Singleton<Character>.Instance.Level < GameConstants.DailyBrutalLevelReq)
    {
      return;
    }
    // The reward icons are hidden and set fully transparent so OpenChest can fade them in from
    // zero.
    coin.SetActive(false);
    shard.SetActive(false);
    coin.GetComponent<UISprite>().alpha = 0;
    shard.GetComponent<UISprite>().alpha = 0;
    collected = false;
    ObscuredInt streak = Singleton<Character>.Instance.brutalStatus.CurrentStreak;
    streakLabel.text = streak.ToString();
    if (streak == 1)
    {
      daysHeading.text = "Day";
    }
    else
    {
      daysHeading.text = "Days";
    }
    currentBrutalDescription.text = Singleton<Character>.Instance.brutalStatus.GetDescription();

    SetTrophys();
    // Modifier 0 or 7 hides the bonus label. Otherwise the label is placed 8 units left of trophy
    // index modifier - 1; modifier 3 aligns it with tropheys[2].
    int streakModifier = Singleton<Character>.Instance.brutalStatus.GetDailyBrutalStreakModifier();
    if (streakModifier == 0 || streakModifier == 7)
    {
      xpBonusLabel.gameObject.SetActive(false);
    }
    else
    {
      xpBonusLabel.gameObject.SetActive(true);
      xpBonusLabel.transform.localPosition = new Vector3(tropheys[streakModifier-1].transform.localPosition.x - 8f, xpBonusLabel.transform.localPosition.y, xpBonusLabel.transform.localPosition.z);
      xpBonusLabel.text = "Daily Brutal Xp Bonus\n+" + Singleton<Character>.Instance.brutalStatus.GetDailyBrutalBonus() + "%";
    }
  }

  /// <summary>
  /// The level-requirement object doubles as a generic message label, so offline and level messages
  /// share it.
  /// </summary>
  private void ShowNotAvailable(string text)
  {
    contenct.SetActive(false);
    levelRequirement.SetActive(true);
    levelRequirement.GetComponent<UILabel>().text = text;
  }

  /// <summary>
  /// Maps the streak to a position in a 7-day cycle, with exact multiples mapped to 7 so a finished
  /// week shows every trophy. Streak 9 gives 2, so the first two trophies show child 1; streak 14
  /// gives 7. The code needs at least 7 trophies, each with two children.
  /// </summary>
  private void SetTrophys()
  {
    ObscuredInt streak = Singleton<Character>.Instance.brutalStatus.CurrentStreak;
    int bonusTreshold = 0;
    if (streak == 0)
    {
      bonusTreshold = 0;
    }
    else
    {
      bonusTreshold = streak % 7;
      if (bonusTreshold == 0)
      {
        bonusTreshold = 7;
      }
    }
    for (int i = 0; i < 7; i++)
    {
      
      if (bonusTreshold > i)
      {
        tropheys[i].transform.GetChild(0).gameObject.SetActive(false);
        tropheys[i].transform.GetChild(1).gameObject.SetActive(true);
      }
      else
      {
        tropheys[i].transform.GetChild(0).gameObject.SetActive(true);
        tropheys[i].transform.GetChild(1).gameObject.SetActive(false);
      }
    }
  }

  public void OpenChest()
  {
    // Guards against repeat taps within one display; the streak check below is the real
    // eligibility rule.
    if (collected)
    {
      return;
    }
    if (Singleton<Character>.Instance.brutalStatus.CurrentStreak >= Singleton<Character>.Instance.brutalStatus.CollectRewardAt)
    {
      collected = true;
      ObscuredInt coinreward = GameConstants.GetDailyBrutalReward();
      ObscuredInt shardreward = GameConstants.GetDailyBrutalShardsReward();
      coin.SetActive(true);
      coin.GetComponentInChildren<UILabel>().text = "+" + coinreward;
      // NGUI tweens the alpha to 1 over 0.4 seconds, starting from the 0 set in SetDailyBrutalUI.
      TweenAlpha.Begin(coin, 0.4f, 1f, 0f);
      shard.SetActive(true);
      shard.GetComponentInChildren<UILabel>().text = "+" + shardreward;
      TweenAlpha.Begin(shard, 0.4f, 1f, 0f);
      // The manager is told the exact amounts that were displayed, so the label and the stored
      // reward match.
      Singleton<DailyBrutalsManager>.Instance.ChestOpened(coinreward, shardreward);
      chestOpen.SetActive(true);
      chestClosed.SetActive(false);
    }
  }

  /// <summary>
  /// Shows only the image whose list index equals reset; an index past the list hides them all.
  /// </summary>
  public void SetNgImage(int reset)
  {
    int index = 0;
    foreach(GameObject o in ngImages)
    {
      if(reset == index)
      {
        o.SetActive(true);
      }
      else
      {
        o.SetActive(false);
      }
      index ++;
    }
  }

  public void SetChestSprite()
  {
    // The chest shows as open when the streak modifier is 7 but the streak is still below
    // CollectRewardAt; every other combination shows it closed.
    if(Singleton<Character>.Instance.brutalStatus.GetDailyBrutalStreakModifier() == 7 && Singleton<Character>.Instance.brutalStatus.CurrentStreak < Singleton<Character>.Instance.brutalStatus.CollectRewardAt)
    {
      chestOpen.SetActive(true);
      chestClosed.SetActive(false);
    }
    else
    {
      chestOpen.SetActive(false);
      chestClosed.SetActive(true);
    }
  }

  public void PressedClose()
  {
    // Re-enables the selected achievement pair before the view is hidden.
    if (activelocked != null)
    {
      activelocked.GetComponent<UIButton>().isEnabled = true;
    }
    if (activeunlocked != null)
    {
      activeunlocked.GetComponent<UIButton>().isEnabled = true;
    }
    MonoSingleton<ViewManager>.Instance.HideView(ViewType.Brutals);
  }
}
