/*
 * Fills a character sheet panel from the Character singleton and handles its tabs, an achievement
 * category pager and an item quality aura summary. Activate calls SetInfo, which reads stats,
 * resistances, XP and health into labels and sliders. SetInfo then either fills the quality
 * section or shows the level at which it unlocks. The four Press methods each switch on one of
 * four menus and disable that menu's button, so the disabled button marks the open tab. PressLeft
 * and PressRight step currentState through Guard, Wild and Brutal via SetAchivimentState, which
 * shows one achievement group at a time.
 */
using UnityEngine;
public class CharacterPartView : PartialView
{
    public GameObject menu1;
    public GameObject menu2;
    public GameObject menu3;
    public GameObject menu4;

    public UIButton button1;
    public UIButton button2;
    public UIButton button3;
    public UIButton button4;

    public UILabel nameLabel;
    public UILabel goldLabel;
    public UILabel criticalBonusLabel;
    public UILabel bluntBonusLabel;
    public UILabel piercingBonusLabel;
    public UILabel slashingBonusLabel;
    public UILabel damageBonusLabel;
    public UILabel leftHandAttack;
    public UILabel rightHandAttack;

    public UILabel levelLabel;
    public UILabel healthLabel;
    public UILabel xpLabel;

    public UILabel focusMaxLabel;
    public UILabel focusRegenLabel;
    public UILabel focusStartLabel;

    public UILabel weightPeneltyLabel;

    public UILabel armorLabel;
    public UILabel dodgeLabel;
    public UILabel shieldBlockLabel;
    public UILabel critLabel;

    public UILabel bluntResLabel;
    public UILabel piercResLabel;
    public UILabel slashResLabel;
    public UILabel magicResLabel;
    public UILabel darkResLabel;
    public UILabel fireResLabel;
    public UILabel lightningResLabel;
    public UILabel posionResLabel;
    public UILabel bleedResLabel;
    public UILabel specialResLabel;

    public UISlider xpBar;
    public UISlider healthBar;
    public UISlider weightBar;

    public UISprite weightSprite;
    public UILabel weightLabel;

    public UILabel darkShards;

    public GameObject achivments;
    public UILabel achivmentName;
    public UILabel achivmentDesc;
    public UILabel achivmentCategory;

    public GameObject guardsAch;
    public GameObject wildAch;
    public GameObject brutalsAch;

    public GameObject leftArrow;
    public GameObject rightArrow;
    /// <summary>
    /// Category shown in the achievement pager; PressLeft and PressRight read it, and only
    /// SetAchivimentState changes it.
    /// </summary>
    public AchivementState currentState;

    public UILabel bloodStonesLabel;
    public UILabel QualityUnlockLabel;
    public GameObject QualityParent;
    public UILabel qualityInfo;
    public GameObject qualityPointer1;
    public GameObject qualityPointer2;
    public GameObject qualityPointer3;
    public GameObject qualityPointer4;

    public UILabel qualityWeaponDamage;
    public UILabel qualityHeaderLabel;

    /// <summary>
    /// Re-reads every value from Character.Instance each time the panel is activated, so changes
    /// made elsewhere appear the next time it is shown.
    /// </summary>
    public override void Activate()
    {
        SetInfo();
    }

    public override void Init()
    {
        
    }

    /// <summary>
    /// Steps back one category: Brutal goes to Wild and Wild goes to Guard. At Guard nothing
    /// happens, and SetAchivimentState hides the left arrow there.
    /// </summary>
    public void PressLeft()
    {
        switch (currentState)
        {
            case AchivementState.Wild:
                SetAchivimentState(AchivementState.Guard);
                break;
            case AchivementState.Brutal:
                SetAchivimentState(AchivementState.Wild);
                break;
        }
    }

    /// <summary>
    /// Steps forward one category: Guard goes to Wild and Wild goes to Brutal. At Brutal nothing
    /// happens, and the right arrow is hidden there.
    /// </summary>
    public void PressRight()
    {
        switch (currentState)
        {
            case AchivementState.Guard:
                SetAchivimentState(AchivementState.Wild);
                break;
            case AchivementState.Wild:
                SetAchivimentState(AchivementState.Brutal);
                break;
        }
    }

    /// <summary>
    /// Hides all three groups first so exactly one is visible afterwards. It then shows the chosen
    /// group, sets the category title and hides whichever arrow would lead past either end of the
    /// Guard, Wild, Brutal order.
    /// </summary>
    private void SetAchivimentState(AchivementState state)
    {
        currentState = state;
        guardsAch.SetActive(false);
        wildAch.SetActive(false);
        brutalsAch.SetActive(false);
        
        PressAchivements(null);

        switch (state)
        {
            case AchivementState.Guard:
                leftArrow.SetActive(false);
                rightArrow.SetActive(true);
                guardsAch.SetActive(true);
                achivmentCategory.text = "Guard Brutals";
                break;
            case AchivementState.Wild:
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
                wildAch.SetActive(true);
                achivmentCategory.text = "Wild Brutals";
                break;
            case AchivementState.Brutal:
                leftArrow.SetActive(true);
                rightArrow.SetActive(false);
                brutalsAch.SetActive(true);
                achivmentCategory.text = "God Brutals";
                break;
        }
    }

    /// <summary>
    /// Reads everything from Character.Instance; the CharacterPresentation instance only supplies
    /// the damage range strings for each hand.
    /// </summary>
    void SetInfo()
    {
        CharacterPresentation cs = new CharacterPresentation();

        nameLabel.text = Character.Instance.Name;
        goldLabel.text = Character.Instance.Gold.ToString();
        darkShards.text = Character.Instance.DarkShards.ToString();

        // CriticalHitDamage is shown as the bonus above normal damage, so 150 becomes "50.0%". The
        // "0.0#" format keeps one or two decimals: 5 shows as "5.0" and 12.345 as "12.35".
        criticalBonusLabel.text = (Character.Instance.CriticalHitDamage - 100).ToString("0.0#") + "%";
        bluntBonusLabel.text = Character.Instance.BluntDamageBonus.ToString("0.0#") + "%";
        piercingBonusLabel.text = Character.Instance.PiercingDamageBonus.ToString("0.0#") + "%";
        slashingBonusLabel.text = Character.Instance.SlashingDamageBonus.ToString("0.0#") + "%";
        damageBonusLabel.text = Character.Instance.WeaponDamageBonus.ToString("0.0#") + "%";

        rightHandAttack.text = cs.GetDamageRangeStringRight();
        leftHandAttack.text = cs.GetDamageRangeStringLeft();

        levelLabel.text = "LEVEL: " + Character.Instance.Level;
        healthLabel.text = Character.Instance.Health + " HP / " + Character.Instance.MaxHealth + " HP";
        // The right-hand figure is the total XP needed to reach the next level, not the amount
        // still missing.
        xpLabel.text = Character.Instance.Xp + " XP / " + CharacterXpHandler.GetXpRequiredToReachLevel(Character.Instance.Level + 1) + " XP";

        focusMaxLabel.text = "MAX: " + Character.Instance.FocusMax;
        focusRegenLabel.text = "REGEN: " + Character.Instance.FocusRegen + " / TURN";
        focusStartLabel.text = "START: " + Character.Instance.StartingFocus;

        armorLabel.text = Character.Instance.ArmorPoints.ToString();
        dodgeLabel.text = Character.Instance.DodgeChance.ToString("0.0#") + "%";

        shieldBlockLabel.text = Character.Instance.BlockChance.ToString("0.0#") + "%";

        critLabel.text = Character.Instance.CriticalChance.ToString("0.0#") + "%";

        bluntResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Blunt) + "%";
        piercResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Piercing) + "%";
        slashResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Slashing) + "%";
        magicResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Magic) + "%";
        darkResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Dark) + "%";
        fireResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Fire) + "%";
        lightningResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Lightning) + "%";
        posionResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Poison) + "%";
        bleedResLabel.text = Character.Instance.ResistancePercentageFormatted(DamageType.Bleed) + "%";

        // The XP bar shows progress within the current level only. Example: a threshold of 200 for
        // the current level and 500 for the next, with 350 XP, gives (350 - 200) / (500 - 200) =
        // 0.5.
        int nextTreshold = CharacterXpHandler.GetXpRequiredToReachLevel(Character.Instance.Level + 1);
        int levelTreshold = CharacterXpHandler.GetXpRequiredToReachLevel(Character.Instance.Level);
        int xpCurrent = Character.Instance.Xp - levelTreshold;
        int xpOnThisLevel = nextTreshold - levelTreshold;

        // The float cast makes this a floating-point division; int by int would truncate every
        // partial level to 0.
        xpBar.value = (float)xpCurrent / xpOnThisLevel;
        healthBar.value = (float)Character.Instance.Health / Character.Instance.MaxHealth;
        weightBar.value = Character.Instance.CurrentEquipmentWeight / Character.Instance.MaxEquipmentWeight;

        // Fills the weight text, the penalty text and the weight icon from the current equip load.
        SetWeight(weightLabel, weightPeneltyLabel, weightSprite);

        bloodStonesLabel.text = Character.Instance.BloodStones.ToString();

        // The quality aura section unlocks at the level returned for reset 1. Below that level
        // only the unlock level is shown, for example "Unlocks" and "at level 30" on two lines.
        int levelRequirementForLabel = ResetManager.Instance.GetLevelRequirementReset(1);

        if (Character.Instance.Level >= levelRequirementForLabel)
        {
            QualityParent.SetActive(true);
            QualityUnlockLabel.gameObject.SetActive(false);
            qualityHeaderLabel.text = "Item Augment Aura";

            // Counts of equipped items per quality tier. These counts drive the pointer, the info
            // text and the two bonus lines below.
            int normalCount = Character.Instance.characterEquipment.GetAmountOfEquippedQuality(ItemQuality.Basic);
            int highCount = Character.Instance.characterEquipment.GetAmountOfEquippedQuality(ItemQuality.Improved);
            int solidCount = Character.Instance.characterEquipment.GetAmountOfEquippedQuality(ItemQuality.Superior);
            int superiorCount = Character.Instance.characterEquipment.GetAmountOfEquippedQuality(ItemQuality.Pristine);

            SetPointer(normalCount, highCount, solidCount, superiorCount);

            int weaponBonus = GameConstants.GetQualityWeaponBonus(Character.Instance.characterEquipment);
            int armorBonus = GameConstants.GetQualityHpBonus(Character.Instance.characterEquipment);

            // Single-digit counts get a leading space so they line up with two-digit counts: 3
            // becomes " 3" and 12 stays "12".
            string normalCountText = normalCount > 9 ? normalCount.ToString() : " " + normalCount.ToString();
            string highCountText = highCount > 9 ? highCount.ToString() : " " + highCount.ToString();
            string solidCoutnText = solidCount > 9 ? solidCount.ToString() : " " + solidCount.ToString();
            string superiorCountText = superiorCount > 9 ? superiorCount.ToString() : " " + superiorCount.ToString();

            // Basic is written plain, while each of the other three tiers is passed with its name
            // and count through that tier's GetColor.
            qualityInfo.text = string.Format(
                "Basic:{0}\n{1}\n{2}\n{3}",
                normalCountText,
                ItemQuality.Improved.GetColor(ItemQuality.Improved + ":" + highCountText),
                ItemQuality.Superior.GetColor(ItemQuality.Superior + ":" + solidCoutnText),
                ItemQuality.Pristine.GetColor(ItemQuality.Pristine + ":" + superiorCountText));
            // "[FBF873]" starts a coloured span and "[-]" ends it, so only the two numbers are
            // tinted.
            qualityWeaponDamage.text = "Weapon dmg: +[FBF873]" + weaponBonus + "%[-]" + "\n" + "HP: +[FBF873]" + armorBonus + "[-]";
        }
        else
        {
            QualityParent.SetActive(false);
            QualityUnlockLabel.gameObject.SetActive(true);
            QualityUnlockLabel.text = "Unlocks\nat level " + levelRequirementForLabel;
            qualityHeaderLabel.text = "?";
        }
    }

    /// <summary>
    /// Shows at most one pointer. All four are hidden first, then the pointer goes to the first
    /// tier with a nonzero count, in the order Basic, Improved, Superior, Pristine. With counts 0,
    /// 2, 5, 0 only pointer 2 shows; with all counts zero none shows.
    /// </summary>
    private void SetPointer(int normalCount, int highCount, int solidCount, int superiorCount)
    {
        qualityPointer1.SetActive(false);
        qualityPointer2.SetActive(false);
        qualityPointer3.SetActive(false);
        qualityPointer4.SetActive(false);

        if (normalCount > 0)
        {
            qualityPointer1.SetActive(true);
        }
        else if (highCount > 0)
        {
            qualityPointer2.SetActive(true);
        }
        else if (solidCount > 0)
        {
            qualityPointer3.SetActive(true);
        }
        else if (superiorCount > 0)
        {
            qualityPointer4.SetActive(true);
        }
    }


    /// <summary>
    /// Sets the look of one achievement button from its unlock state. go must carry an
    /// AchivementButton component and have direct children named Locked and Unlocked, since
    /// Transform.Find returns null otherwise and the SetActive calls would throw.
    /// </summary>
    public void SetAchivment(GameObject go)
    {
        AchivementButton ab = go.GetComponent<AchivementButton>();

        if (AchivementsManager.Instance.IsAchivmentUnlocked(ab.id))
        {
            go.transform.Find("Locked").gameObject.SetActive(false);
            go.transform.Find("Unlocked").gameObject.SetActive(true);
        }
        else
        {
            go.transform.Find("Locked").gameObject.SetActive(true);
            go.transform.Find("Unlocked").gameObject.SetActive(false);
        }
    }

    public void PressAchivements(GameObject button)
    {
    }

    /// <summary>
    /// Tab handler: shows menu 1 only and disables its own button so the open tab cannot be pressed
    /// again. PressTwo to PressFour follow the same pattern for their menus.
    /// </summary>
    public void PressOne()
    {
        menu1.SetActive(true);
        menu2.SetActive(false);
        menu3.SetActive(false);
        menu4.SetActive(false);

        button1.isEnabled = false;
        button2.isEnabled = true;
        button3.isEnabled = true;
        button4.isEnabled = true;
    }

    public void PressTwo()
    {
        menu1.SetActive(false);
        menu2.SetActive(true);
        menu3.SetActive(false);
        menu4.SetActive(false);

        button1.isEnabled = true;
        button2.isEnabled = false;
        button3.isEnabled = true;
        button4.isEnabled = true;
    }

    public void PressThree()
    {
        menu1.SetActive(false);
        menu2.SetActive(false);
        menu3.SetActive(true);
        menu4.SetActive(false);

        button1.isEnabled = true;
        button2.isEnabled = true;
        button3.isEnabled = false;
        button4.isEnabled = true;
    }

    public void PressFour()
    {
        menu1.SetActive(false);
        menu2.SetActive(false);
        menu3.SetActive(false);
        menu4.SetActive(true);

        button1.isEnabled = true;
        button2.isEnabled = true;
        button3.isEnabled = true;
        button4.isEnabled = false;
    }

    /// <summary>
    /// Static, so it reads only Character.Instance and the three widgets passed in. With a Normal
    /// load the penalty text stays empty and the plain weight icon is used.
    /// </summary>
    public static void SetWeight(UILabel weightLabel, UILabel weightPeneltyLabel, UISprite weightSprite)
    {
        weightLabel.text = Character.Instance.CurrentEquipmentWeight + "/" + Character.Instance.MaxEquipmentWeight;

        string info = string.Empty;

        // Any load other than Normal costs dodge, shown for example as "Dodge -10%".
        if (Character.Instance.EquipLoad != EquipLoad.Normal)
        {
            int dodgePenalty = Character.Instance.DodgeChancePenalty;

            info += "Dodge -" + dodgePenalty + "%";

            // Overwhelmed adds a second penalty showing half of FocusRegen: a regen of 4 shows
            // "-2".
            if (Character.Instance.EquipLoad == EquipLoad.Overwhelmed)
            {
                float focusRegenPenalty = (Character.Instance.FocusRegen * 0.5f);
                info += "\nFocus Regen:" + "\n-" + focusRegenPenalty;
            }
        }

        // Only Overwhelmed turns the whole penalty text red and swaps the icon; any other
        // non-Normal load keeps the default colour and icon.
        if (Character.Instance.EquipLoad == EquipLoad.Overwhelmed)
        {
            weightSprite.spriteName = "weight overload";
            info = "[FF0000]" + info + "[-]";
        }
        else
        {
            weightSprite.spriteName = "weight";
        }
        weightPeneltyLabel.text = info;
    }
}
