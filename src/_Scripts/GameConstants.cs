/*
 * Holds the game's balance numbers and the formulas built on them: combat and regen values, item
 * bonus scaling, loot and chest rewards, shop prices, and bloodstone upgrade costs. Most values
 * are stored in the anti-cheat library's Obscured types and turn into plain int or float through
 * implicit conversion wherever they are used. The methods are static and keep no state of their
 * own, but many read shared objects: the Character singleton's Level, ResetCount and world
 * progress, the prices from GameSettings.get(), and the Lepricon buffs on the ResetManager. Those
 * objects must exist before these methods are called. Item bonus values all go through
 * calculateBonus, and the quality-based methods map each ItemQuality tier to a fixed number.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameConstants
{
    public static readonly ObscuredInt VampiricTouchCappedHP = 300;

    public static readonly ObscuredFloat PoisonResistanceScalar = .8f;

    public static readonly ObscuredFloat BleedResistanceScalar = .7f;

    public static readonly ObscuredInt BleedDamageFP = 250;

    public static readonly ObscuredFloat BleedAddTickAmountPerFP = 1.2f;

    public static readonly ObscuredInt BleedMeterDecreaseTick = 1;

    public static readonly ObscuredInt PoisonDamageFP = 45;

    public static readonly ObscuredFloat PoisonAddTickAmountPerFP = 1.8f;

    public static readonly ObscuredInt PoisonMeterDecreaseTick = 8;

    public static readonly ObscuredInt SPCostDualStrike = 20;

    public static readonly ObscuredInt SPPerFreeStrike = 17;

    public static readonly ObscuredInt SkillPointsPerLevel = 4;

    public static readonly ObscuredInt MaxNumberOfAbilityPointsPerAbility = 10;

    public static readonly ObscuredInt LevelCap = 75;

    public static readonly ObscuredInt FleeBase = 50;

    public static readonly ObscuredInt FleeRange = 50;

    public static readonly ObscuredInt FleeRangeLevel = 8;

    public static readonly ObscuredLong StepsNeededBeforeDynamicFightCanStartThreshold = 500;

    public static readonly ObscuredInt MaxStepsBeforeAutoFight = 3200;

    public static readonly ObscuredInt MaxHealth = 50;

    public static readonly ObscuredInt FocusRegen = 10;

    public static readonly ObscuredInt FocusRegenQueueExtra = 20;

    public static readonly ObscuredInt StaminaRegen = 15;

    public static readonly ObscuredInt MaxFocus = 60;

    public static readonly ObscuredInt MaxStamina = 80;

    public static readonly ObscuredInt StartingStamina = 5;

    public static readonly ObscuredInt StartingFocus = 20;

    public static readonly ObscuredInt CritDamageBonus = 150;

    public static readonly ObscuredInt BaseCritChance = 2;

    public static readonly ObscuredInt DodgeChance = 5;

    public static readonly ObscuredFloat MaxWeight = 45;

    public static readonly ObscuredInt HealthIncreasePerLevel = 5;

    public static readonly ObscuredInt Resiliance = 50;

    public static readonly ObscuredFloat EquipLoadLight = 0.5f;

    public static readonly ObscuredFloat EquipLoadMedium = 0.75f;

    public static readonly ObscuredFloat EquipLoadHeavy = 1;

    /// <summary>
    /// From here on, most fields are not readonly, so any code can reassign them at runtime; the
    /// fields above these are fixed once initialised.
    /// </summary>
    public static ObscuredInt StoreChangeLevelRate = 2;
    public static ObscuredInt StoreChangeQuestRate = 12;

    public static Color CantAffordColor = Color.red;

    public static ObscuredInt MonsterAttackValuePerLevel = 3;

    public static ObscuredInt MonsterAttackValueBase = 2;

    public static ObscuredFloat MonsterDamageRangePerLevel = 0.1f;

    public static ObscuredInt MonsterHealthPerLevel = 35;

    public static ObscuredFloat XpPerLevelFromEnemy = 8;

    public static ObscuredFloat MaxItemLevel = 30;

    internal static int GetBsShardsCost(int amount)
    {
        // The setting is cast to int before multiplying, so any fractional part of the per-stone
        // price is dropped. With a price of 4, amount 3 costs 12 shards.
        return amount * (int)GameSettings.get().ShardsCostPerBloodStone;
    }

    internal static int GetBSGoldCost(int amount)
    {
        // This equals amount × (GoldCostPerBloodStone + Level ×
        // GoldCostPerBloodStoneLevelModifier), so each stone costs more as the character levels.
        // For example, a price of 50, modifier 2, level 10 and amount 3 give 3×50 + 10×2×3 = 210.
        return amount * (int)GameSettings.get().GoldCostPerBloodStone + (int)Singleton<Character>.Instance.Level * (int)GameSettings.get().GoldCostPerBloodStoneLevelModifier * amount;
    }

    public static ObscuredInt GetBonusValuePerItemLevel(ItemBonusType type, int itemLevel, int quality = 0)
    {
        // Quality-aware MaxHealth uses its own wider scale and multiplies it by quality. At
        // itemLevel 30 the result is 25 + 30×(1075/8/30) = 159.375, which rounds to 159; with
        // quality 2 this gives 318. Every other case, including MaxHealth with quality 0, falls
        // through to the switch below.
        if (quality > 0 && type == ItemBonusType.MaxHealth)
        {
            return (int)(calculateBonus(itemLevel, 25, 1100, 8) * quality);
        }
        // Each case passes (min, max, slots) to calculateBonus. A higher slot count gives a
        // flatter climb from min toward max. Bonus types that are not listed return 0.
        switch (type)
        {
            case ItemBonusType.BlockChance:
                return calculateBonus(itemLevel, 16, 22, 1);

            case ItemBonusType.BluntDamage:
                return calculateBonus(itemLevel, 10, 200, 5);

            case ItemBonusType.SpellDamage:
                return calculateBonus(itemLevel, 10, 100, 2);

            case ItemBonusType.CriticalChance:
                return calculateBonus(itemLevel, 2, 20, 4);

            case ItemBonusType.CriticalHitDamage:
                return calculateBonus(itemLevel, 10, 200, 4);

            case ItemBonusType.DodgeChance:
                return calculateBonus(itemLevel, 1, 40, 4);

            case ItemBonusType.EquipmentMaxWeight:
                return calculateBonus(itemLevel, 1, 50, 2);

            case ItemBonusType.FocusRegen:
                return calculateBonus(itemLevel, 1, 35, 4);

            case ItemBonusType.GoldDrop:
                return calculateBonus(itemLevel, 10, 150, 6);

            case ItemBonusType.HealthRegen:
                return calculateBonus(itemLevel, 2, 30, 1);

            case ItemBonusType.ItemDropRate:
                return calculateBonus(itemLevel, 5, 100, 5);

            case ItemBonusType.MaxFocus:
                return calculateBonus(itemLevel, 2, 300, 5);

            case ItemBonusType.MaxHealth:
                return calculateBonus(itemLevel, 5, 1000, 6);

            case ItemBonusType.PiercingDamage:
                return calculateBonus(itemLevel, 10, 200, 5);

            case ItemBonusType.SlashinDamage:
                return calculateBonus(itemLevel, 10, 200, 5);

            case ItemBonusType.StunChance:
                return calculateBonus(itemLevel, 2, 12, 1);

            case ItemBonusType.WeaponDamage:
                return calculateBonus(itemLevel, 5, 100, 4);

            case ItemBonusType.HumanoidHunter:
                return calculateBonus(itemLevel, 5, 150, 7);

            case ItemBonusType.BeastHunter:
                return calculateBonus(itemLevel, 5, 150, 7);

            case ItemBonusType.SpectralHunter:
                return calculateBonus(itemLevel, 5, 150, 7);

            // With min 1, max 3 and 1 slot, the mastery bonuses reach 3 only at itemLevel 30 (1 +
            // 30×2/30). At itemLevel 15 the raw value is exactly 2.
            case ItemBonusType.ControlMastery:
                return calculateBonus(itemLevel, 1, 3, 1);

            case ItemBonusType.InstinctMastery:
                return calculateBonus(itemLevel, 1, 3, 1);

            default:
                return 0;
        }
    }

    public static float GetItemQualityBonusIncrease(ItemBonusType itemBonusType, ItemQuality itemQuality)
    {
        // Uses the enum's underlying integer value as the multiplier, so the result depends on how
        // ItemQuality is numbered.
        int quality = (int)itemQuality;
        float perQualityBonus = 0;
        switch (itemBonusType)
        {
            case ItemBonusType.BlockChance:
                perQualityBonus = 1;
                break;

            case ItemBonusType.BluntDamage:
                perQualityBonus = 5;
                break;

            case ItemBonusType.SpellDamage:
                perQualityBonus = 5;
                break;

            case ItemBonusType.CriticalChance:
                perQualityBonus = 1;
                break;

            case ItemBonusType.CriticalHitDamage:
                perQualityBonus = 5;
                break;

            case ItemBonusType.DodgeChance:
                perQualityBonus = 1;
                break;

            case ItemBonusType.EquipmentMaxWeight:
                perQualityBonus = 5;
                break;

            case ItemBonusType.FocusRegen:
                perQualityBonus = 2;
                break;

            case ItemBonusType.GoldDrop:
                perQualityBonus = 0.5f;
                break;

            case ItemBonusType.HealthRegen:
                perQualityBonus = 5;
                break;

            case ItemBonusType.ItemDropRate:
                perQualityBonus = 5;
                break;

            case ItemBonusType.MaxFocus:
                perQualityBonus = 15;
                break;

            case ItemBonusType.MaxHealth:
                perQualityBonus = 15;
                break;

            case ItemBonusType.PiercingDamage:
                perQualityBonus = 5;
                break;

            case ItemBonusType.SlashinDamage:
                perQualityBonus = 5;
                break;

            case ItemBonusType.StunChance:
                perQualityBonus = 1;
                break;

            case ItemBonusType.WeaponDamage:
                perQualityBonus = 2;
                break;

            case ItemBonusType.HumanoidHunter:
                perQualityBonus = 3;
                break;

            case ItemBonusType.BeastHunter:
                perQualityBonus = 3;
                break;

            case ItemBonusType.SpectralHunter:
                perQualityBonus = 3;
                break;

            case ItemBonusType.ControlMastery:
                perQualityBonus = 1;
                break;

            case ItemBonusType.InstinctMastery:
                perQualityBonus = 1;
                break;

            // Types without a listed rate get 0, whatever the quality.
            default:
                return 0;
        }

        // Linear in quality. GoldDrop at a quality value of 2 gives 0.5 × 2 = 1.
        return perQualityBonus * quality;
    }

    public static int calculateBonus(int itemLevel, float minBonusValue, float maxBonusValue, float amountOfSlots)
    {
        // The bonus grows linearly from minBonusValue at itemLevel 0. Each level adds (max − min)
        // / slots / MaxItemLevel, so the full max is reached only when slots is 1 and itemLevel is
        // 30. For example, itemLevel 15 with (10, 200, 5) gives 10 + 15 × (190/5/30) = 10 + 19 =
        // 29. Levels above 30 are not clamped and keep growing.
        float bonusValue = minBonusValue + (itemLevel * ((maxBonusValue - minBonusValue) / amountOfSlots / MaxItemLevel));
        // Mathf.RoundToInt sends exact .5 values to the nearest even integer.
        return Mathf.RoundToInt(bonusValue);
    }

    public static int GetRespecceCost()
    {
        // Scales linearly with character level: level 20 costs 2000.
        return 100 * (int)Singleton<Character>.Instance.Level;
    }

    public static int GetRespecceCostShards()
    {
        return 100;
    }

    public static ObscuredInt GetReincarnateLevel()
    {
        int baseValue = 35;
        int reincarnateBuffer = 16;
        // Each AbyssReincarnate progress step raises the level by 16. Progress 0 gives 35, and
        // progress 2 gives 35 + 32 = 67.
        return baseValue + (Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.AbyssReincarnate) * reincarnateBuffer);
    }

    public static ObscuredInt GetBrutalLevel(int currentLevel)
    {
        // The BrutalReset progress picks a steeper scaling for each stage. Level 10 at stage 2
        // becomes 10×8 + 35 = 115. Stages outside 0–3 return the level unchanged.
        switch (Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset))
        {
            case 0:
                return currentLevel;

            case 1:
                return (currentLevel * 4) + 20;

            case 2:
                return (currentLevel * 8) + 35;

            case 3:
                return (currentLevel * 13) + 55;

            default:
                return currentLevel;
        }
    }

    public static ObscuredInt ImprovedDragonlingChance = 147;
    public static ObscuredInt ImprovedChanceForWildBrutals = 135;
    public static ObscuredInt ImprovedXpGain = 139;
    public static ObscuredInt HuntersUselessArmor = 476;

    /// <summary>
    /// The Ads* values below are stored apart from the base chance they relate to; this class does
    /// not combine them.
    /// </summary>
    public static ObscuredInt ChanceForLepricon = 5;

    public static ObscuredInt AdsIncreaseWildChance = 50;
    public static ObscuredInt AdsIncreaseXpGain = 10;
    public static ObscuredInt AdsIncreaseLepricaonChance = 30;

    public static ObscuredString IAP_ID_SUPPORTER = "com.syvito.vampiresfall2.supporter";
    public static ObscuredString IAP_ID_PATRON = "com.syvito.vampiresfall2.patron";
    public static ObscuredString IAP_ID_GUARDIAN = "com.syvito.vampiresfall2.guardian";
    public static ObscuredString IAP_ID_SHARDS1 = "com.syvito.vampiresfall2.shards1";
    public static ObscuredString IAP_ID_SHARDS2 = "com.syvito.vampiresfall2.shards2";
    public static ObscuredString IAP_ID_SHARDS3 = "com.syvito.vampiresfall2.shards3";
    public static ObscuredString IAP_ID_SHARDS4 = "com.syvito.vampiresfall2.shards4";
    public static ObscuredString IAP_ID_FULLVERSION = "com.syvito.vampiresfall2.fullversion";

    internal static int GetGoldFromMonster(EnemyData enemyData)
    {
        ObscuredFloat gold = 0;
        // A null enemy still pays a flat 2.
        if (enemyData == null)
        {
            return 2;
        }
        // Gold per level falls off in bands. Loop indices 0–5 (six levels) each add 1.6, 6–10 add
        // 0.8, 11–15 add 0.3, and later ones add 0.15. Level 12 gives 9.6 + 4.0 + 0.3 = 13.9,
        // which becomes 14. Level 0 runs no iterations and returns 0.
        for (int i = 0; i < enemyData.Level; i++)
        {
            if (i <= 5)
            {
                gold += 1.6f;
            }
            else if (i <= 10)
            {
                gold += .8f;
            }
            else if (i <= 15)
            {
                gold += .3f;
            }
            else
            {
                gold += .15f;
            }
        }
        // Convert.ToInt32 rounds to the nearest integer, not truncating, with ties going to even.
        return System.Convert.ToInt32((float)gold);
    }

    public static int GetQualityWeaponBonus(CharacterEquipment characterEquipment)
    {
        // Keyed on whatever GetLowestQuality returns, so this bonus follows the weakest quality it
        // reports, not the best.
        switch (characterEquipment.GetLowestQuality())
        {
            case ItemQuality.Basic:
                return 0;

            case ItemQuality.Improved:
                return 5;

            case ItemQuality.Superior:
                return 10;

            case ItemQuality.Pristine:
                return 15;

            default:
                return 0;
        }
    }

    public static int GetQualityHpBonus(CharacterEquipment characterEquipment)
    {
        switch (characterEquipment.GetLowestQuality())
        {
            case ItemQuality.Basic:
                return 0;

            case ItemQuality.Improved:
                return 150;

            case ItemQuality.Superior:
                return 300;

            case ItemQuality.Pristine:
                return 450;

            default:
                return 0;
        }
    }

    internal static ObscuredInt GetGoldFromChestType(ChestType chestType)
    {
        // Chest types without a listed case leave gold at 0, so they pay 0 at any reset count.
        float gold = 0;

        switch (chestType)
        {
            case ChestType.VerySmall:
                gold = 10;
                break;

            case ChestType.Small:
                gold = 50;
                break;

            case ChestType.Medium:
                gold = 100;
                break;

            case ChestType.Big:
                gold = 250;
                break;

            case ChestType.Huge:
                gold = 500;
                break;

            default:
                break;
        }

        // Any nonzero reset count is bumped by one before it multiplies. Reset 0 gives the base,
        // reset 1 gives base × 3, and reset 2 gives base × 4. A Medium chest at reset 1 pays 100 +
        // 100×2 = 300.
        float resetCount = (int)Singleton<Character>.Instance.ResetCount;
        if (resetCount > 0)
        {
            resetCount += 1;
        }

        return (int)(gold + (gold * resetCount));
    }

    internal static ObscuredInt GetDarkShardsFromChestType(ChestType chestType)
    {
        switch (chestType)
        {
            case ChestType.VerySmall:
                return (ObscuredInt)2;

            case ChestType.Small:
                return (ObscuredInt)5;

            case ChestType.Medium:
                return (ObscuredInt)9;

            case ChestType.Big:
                return (ObscuredInt)14;

            case ChestType.Huge:
                return (ObscuredInt)20;

            default:
                return 0;
        }
    }

    internal static ObscuredInt GetDailyBrutalShardsReward()
    {
        return (ObscuredInt)120;
    }

    public static int GetShardsFromDailyBrutal()
    {
        ObscuredInt resetCount = Singleton<Character>.Instance.ResetCount;
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so Range(2, 7)
        // yields 2–6. Reset counts above 5 fall back to the reset-0 range.
        switch ((int)resetCount)
        {
            case 0:
                return UnityEngine.Random.Range(2, 7);

            case 1:
                return UnityEngine.Random.Range(3, 7);

            case 2:
                return UnityEngine.Random.Range(5, 7);

            case 3:
                return UnityEngine.Random.Range(5, 8);

            case 4:
                return UnityEngine.Random.Range(6, 8);

            case 5:
                return UnityEngine.Random.Range(6, 9);

            default:
                return UnityEngine.Random.Range(2, 7);
        }
    }

    public static int GetDarkShardsFromBarell()
    {
        // Yields 3 to 8 inclusive, because the int overload excludes the upper bound.
        return UnityEngine.Random.Range(3, 9);
    }

    internal static ObscuredInt GetDailyBrutalReward()
    {
        // The base is 1000 + 50×Level, plus a random amount below 50×Level. At level 20 this lands
        // in 2000–2999. At level 0 the random range is Range(0, 0), which returns 0.
        ObscuredInt gold = 1000 + (50 * (int)Singleton<Character>.Instance.Level) + UnityEngine.Random.Range(0, 50 * (int)Singleton<Character>.Instance.Level);
        // Rounds to the nearest hundred using Math.Round's default tie-to-even rule. 2450 becomes
        // 24.5, then 24, then 2400, while 2460 becomes 2500.
        return (int)((int)System.Math.Round((int)gold / 100d, 0) * 100);
    }

    public static float GetArmorIncreaseFromQuality(ItemQuality itemquality)
    {
        switch (itemquality)
        {
            case ItemQuality.Basic:
                return 0;

            case ItemQuality.Improved:
                return .3f;

            case ItemQuality.Superior:
                return .6f;

            case ItemQuality.Pristine:
                return 1;

            default:
                return 0;
        }
    }

    public static float GetCostIncreaseFromQuality(ItemQuality itemQuality)
    {
        switch (itemQuality)
        {
            case ItemQuality.Basic:
                return 0;

            case ItemQuality.Improved:
                return .15f;

            case ItemQuality.Superior:
                return .55f;

            case ItemQuality.Pristine:
                return 1;

            // Unlisted qualities return 1 here, the same as Pristine, unlike the neighbouring
            // quality methods, which return 0 or 1 for the base case.
            default:
                return 1;
        }
    }

    public static float GetDamageIncreaseFromQuality(ItemQuality itemquality)
    {
        switch (itemquality)
        {
            case ItemQuality.Basic:
                return 0;

            case ItemQuality.Improved:
                return .1f;

            case ItemQuality.Superior:
                return .2f;

            case ItemQuality.Pristine:
                return .3f;

            default:
                return 0;
        }
    }

    public static float GetResIncreaseFromQuality(ItemQuality itemquality)
    {
        switch (itemquality)
        {
            // Basic returns 1 rather than 0, so this is a nonzero value even at the lowest tier.
            case ItemQuality.Basic:
                return 1;

            case ItemQuality.Improved:
                return 5;

            case ItemQuality.Superior:
                return 10;

            case ItemQuality.Pristine:
                return 15;

            default:
                return 1;
        }
    }

    public static ObscuredInt SmallHealthPotionId = 33;

    public static ObscuredInt MediumHeallthPotionId = 118;

    public static ObscuredInt BigHealthPotionId = 119;

    public static ObscuredInt TravelPotionId = 144;

    public static ObscuredInt BloodStoneId = 335453453;

    public static ObscuredInt IncreaseEncounterPotionId = 124;

    public static int GetDynamicItemCost(int itemId)
    {
        // The price offset follows character level but stops at 60. Level 40 gives an offset of
        // 40, and level 75 gives 60.
        int cap = 60;
        int offset = 0;
        if ((int)Singleton<Character>.Instance.Level > cap)
        {
            offset = cap;
        }
        else
        {
            offset = (int)Singleton<Character>.Instance.Level;
        }

        // The comparison works through ObscuredInt's implicit conversion to int. Ids that match
        // none of the potion ids return 0.
        if (itemId == SmallHealthPotionId)
        {
            return 3 + offset;
        }
        if (itemId == MediumHeallthPotionId)
        {
            // Derived from the small potion price through a recursive call. At level 40 the small
            // potion costs 43, so this is (int)(43 × 1.3 = 55.9) = 55; the cast truncates.
            return (int)(GetDynamicItemCost(SmallHealthPotionId) * 1.3f);
        }
        if (itemId == BigHealthPotionId)
        {
            // Twice the small potion price: 86 at level 40.
            return GetDynamicItemCost(SmallHealthPotionId) * 2;
        }
        if (itemId == TravelPotionId)
        {
            // At level 40 this is 20 + (int)(40 × 2.5) = 120; the encounter potion below would be
            // 25 + 120 = 145.
            return 20 + (int)(offset * 2.5f);
        }
        if (itemId == IncreaseEncounterPotionId)
        {
            return 25 + (int)(offset * 3f);
        }
        return 0;
    }

    public static int GetLepriconGoldBonus()
    {
        // Same capping pattern as GetDynamicItemCost, but the level offset stops at 70.
        int cap = 70;
        int offset = 0;
        if ((int)Singleton<Character>.Instance.Level > cap)
        {
            offset = cap;
        }
        else
        {
            offset = (int)Singleton<Character>.Instance.Level;
        }

        float gold = offset * 2.5f;

        // The base is 2.5 gold per capped level, scaled by the ResetManager buff and then
        // truncated. Level 40 with a buff of 1.5 gives (int)(100 × 1.5) = 150.
        return (int)(gold * MonoSingleton<ResetManager>.Instance.GetLepriconGoldBuff());
    }

    public static int GetLepriconXPBonus()
    {
        // Unlike the gold bonus, the level here is not capped. Level 40 gives 600 before the buff.
        float value = (int)Singleton<Character>.Instance.Level * 15;
        return (int)(value * MonoSingleton<ResetManager>.Instance.GetLepriconXpBuff());
    }

    public static int GetLepriconItemDropLevel()
    {
        // Truncating division: level 12 gives (int)4.8 = 4, and levels 0–2 give 0, which is then
        // raised to 1.
        int value = (int)((int)Singleton<Character>.Instance.Level / 2.5f);
        if (value <= 0)
        {
            value = 1;
        }

        int minStretch = MonoSingleton<ResetManager>.Instance.GetLepriconItemBuffMin();
        int maxStretch = MonoSingleton<ResetManager>.Instance.GetLepriconItemBuffMax();

        // The bounds stretch with the ResetManager buffs. Without any stretch, level 50 (value 20)
        // is clamped down to 15.
        value = Mathf.Clamp(value, 1 + minStretch, 15 + maxStretch);

        return value;
    }

    public static ObscuredInt MaxBrutalReset = 4;

    public static ObscuredInt DailyBrutalXpBonusPerStreak = 25;

    public static ObscuredInt DailyBrutalLevelReq = 25;

    public static ObscuredInt DailyBrutalEncounterChance = 20;

    internal static int GetBloodstoneCostItemQualityUpgrade(ItemQuality quality, PrimaryType itemType)
    {
        int baseAmount = 0;
        // Superior and any quality not listed cost 16; the quality passed in is the item's current
        // one.
        switch (quality)
        {
            case ItemQuality.Basic:
                baseAmount = 8;
                break;

            case ItemQuality.Improved:
                baseAmount = 12;
                break;

            case ItemQuality.Superior:
                baseAmount = 16;
                break;

            default:
                baseAmount = 16;
                break;
        }
        if (itemType == PrimaryType.HandHeld)
        {
            // Hand-held items cost 1.5 times as much, truncated. Basic becomes 12, Improved 18 and
            // Superior 24.
            return (int)(baseAmount * 1.5f);
        }
        return baseAmount;
    }

    public static ObscuredInt MaxNumberOfBloodStoneUpgrades = 10;

    internal static int GetRequiredBSToUpgrade(ItemQuality qualityToReach)
    {
        // Takes the quality being upgraded to. Basic, or any value not listed, falls through and
        // returns 7, the same as Pristine.
        switch (qualityToReach)
        {
            case ItemQuality.Improved:
                return 3;

            case ItemQuality.Superior:
                return 5;

            case ItemQuality.Pristine:
                return 7;

            default:
                break;
        }
        return 7;

    }

    public static ObscuredInt meltCost = 5;
}
