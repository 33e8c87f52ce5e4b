/*
 * Holds the game's tunable balance and feature values in one static instance. get() creates that
 * instance lazily, and the two loaders replace it. Each value lives in an anti-cheat obscured
 * field. Each JSON-configured group also has a nested DTO with plain int/float fields of the same
 * names and defaults; Json.NET fills the DTO from a Remote Config string, and the loader then
 * copies every field onto its obscured counterpart. The server loader starts from a fresh default
 * instance and overwrites only the values whose keys are present. Callers should read through
 * get() after loading, because each load swaps in a new object.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// All values are public mutable fields, so any code holding the instance can change them, and
/// those changes last until a loader replaces the instance.
/// </summary>
public class GameSettings
{
    /// <summary>
    /// Read from the flat Remote Config key of the same name as a plain string.
    /// </summary>
    public ObscuredString testString = "Default-value";
    /// <summary>
    /// These flags map one-to-one to Remote Config keys with the same names, read with
    /// BooleanValue; when a key is absent, the initializer here stays in effect.
    /// </summary>
    public ObscuredBool hideAdsForSupporters = false;
    public ObscuredBool chatEnabled = false;
    public ObscuredBool chatGlobal = false;
    public ObscuredBool adsEnabled = true;
    public ObscuredBool disallowFlagged = false;
    /// <summary>
    /// Has no initializer, so it holds the enum's zero value, Normal, until the
    /// "StartFunnelDifficulty" key is parsed.
    /// </summary>
    public StartFunnelDifficulty startFunnelDifficulty;

    #region Arcane
    /// <summary>
    /// These defaults must match the DTO's. The loader copies every field from the DTO, so a
    /// property left out of the JSON falls back to the DTO initializer, not to this one.
    /// </summary>
    public ObscuredInt arcaneArmorPerPoint = 2;
    public ObscuredInt arcaneDamagePerPoint = 4;
    public ObscuredInt arcaneCritPerPoint = 3;

    /// <summary>
    /// Only a parse target for the "arcaneSettings" JSON. It uses plain ints so Json.NET can
    /// populate it, and the loader never keeps the instance.
    /// </summary>
    public class DTOArcaneSettings
    {
        public int arcaneArmorPerPoint = 2;
        public int arcaneDamagePerPoint = 4;
        public int arcaneCritPerPoint = 3;
    }
    #endregion Arcane

    #region BleedPoison
    /// <summary>
    /// Filled as a group from the "bleedPoisonSettings" JSON via the DTO below.
    /// </summary>
    public ObscuredInt bleedExpertDamagePerPoint = 6;
    public ObscuredInt poisonExpertDamagePerPoint = 8;
    public ObscuredInt bleedMasteryCritPerPoint = 2;
    public ObscuredInt poisonMasteryCritPerPoint = 2;

    /// <summary>
    /// Field names must match the JSON property names for Json.NET to bind them; unmatched JSON
    /// properties are skipped.
    /// </summary>
    public class DTOBleedPoisonSettings
    {
        public int bleedExpertDamagePerPoint = 6;
        public int poisonExpertDamagePerPoint = 8;
        public int bleedMasteryCritPerPoint = 2;
        public int poisonMasteryCritPerPoint = 2;
    }
    #endregion

    #region Resilience
    /// <summary>
    /// The JSON must use this exact "resiliance" spelling in both the key "resilianceSettings" and
    /// the property names, because binding is by name.
    /// </summary>
    public ObscuredInt resilianceDamageScalar = 50;
    public ObscuredInt resilianceStunScalar = 100;
    public ObscuredInt resilianceCritScalar = 100;
    public ObscuredInt resilianceCritDamageScalar = 100;

    /// <summary>
    /// Same parse-then-copy pattern as the other DTOs, with identical defaults so a partial JSON
    /// object gives the same result as a missing key for the omitted fields.
    /// </summary>
    public class DTOResilianceSettings
    {
        public int resilianceDamageScalar = 50;
        public int resilianceStunScalar = 100;
        public int resilianceCritScalar = 100;
        public int resilianceCritDamageScalar = 100;
    }
    #endregion Resilience

    #region Odds
    /// <summary>
    /// This whole region, including the multipliers and purchase increasers, is loaded as one group
    /// from the "boostSettings" JSON.
    /// </summary>
    public ObscuredInt ChanceForBoost = 25;
    /// <summary>
    /// The six default entry counts (35 + 35 + 18 + 6 + 3 + 3) total 100. No code here checks or
    /// normalizes that total when the server supplies other values.
    /// </summary>
    public ObscuredInt BoostEventXpEntries = 35;
    public ObscuredInt BoostEventGoldEntries = 35;

    public ObscuredInt BoostEventChestSmallEntries = 18;
    public ObscuredInt BoostEventChestMediumEntries = 6;
    public ObscuredInt BoostEventChestBigEntries = 3;
    public ObscuredInt BoostEventBloodStonesEntries = 3;

    public ObscuredInt GoldBoostMultiplier = 3;
    public ObscuredInt XpBoostMultiplier = 3;
    public ObscuredInt HardLimitBoosts = 5;

    /// <summary>
    /// Obscured floats are assigned from plain floats on the DTO, so JSON numbers such as 2 or 2.5
    /// both bind.
    /// </summary>
    public ObscuredFloat PurchaseChanceIncreaserBigChest = 2.5f;
    public ObscuredFloat PurchaseChanceIncreaserMediumChest = 1.75f;
    public ObscuredFloat PurchaseChanceIncreaserBloodstones = 2.5f;

    /// <summary>
    /// Mirrors every field of the region, including the three float increasers, which must stay
    /// float here to keep fractional values from JSON.
    /// </summary>
    public class DTOBoostSettings
    {
        public int ChanceForBoost = 25;
        public int BoostEventXpEntries = 35;
        public int BoostEventGoldEntries = 35;

        public int BoostEventChestSmallEntries = 18;
        public int BoostEventChestMediumEntries = 6;
        public int BoostEventChestBigEntries = 3;
        public int BoostEventBloodStonesEntries = 3;

        public int GoldBoostMultiplier = 3;
        public int XpBoostMultiplier = 3;
        public int HardLimitBoosts = 5;

        public float PurchaseChanceIncreaserBigChest = 2.5f;
        public float PurchaseChanceIncreaserMediumChest = 1.75f;
        public float PurchaseChanceIncreaserBloodstones = 2.5f;
    }
    #endregion Odds

    #region Ads
    /// <summary>
    /// The server loader reads no key for these two values, so after either load they hold these
    /// initializer values.
    /// </summary>
    public ObscuredInt adInterval = 10;
    public ObscuredInt minAdLevel = 10;
    #endregion

    #region Chat
    /// <summary>
    /// Starts empty in every new instance. It is filled either by the editor defaults or by the
    /// "chatLanguages" key.
    /// </summary>
    public List<ObscuredString> chatLanguages = new List<ObscuredString>();
    #endregion

    #region Boosting
    /// <summary>
    /// Loaded as one group from the "boostCostSettings" JSON.
    /// </summary>
    public ObscuredInt GoldBoosterCost = 5;
    public ObscuredInt XpBoosterCost = 5;
    public ObscuredInt SmallChestBoosterCost = 10;
    public ObscuredInt MediumChestBoosterCost = 50;
    public ObscuredInt BigChestBoosterCost = 350;
    public ObscuredInt BloodStonesBoosterCost = 350;

    /// <summary>
    /// Defaults match the obscured fields above, so any cost omitted from the JSON keeps the same
    /// value as when the key is missing.
    /// </summary>
    public class DTOBoostCostSettings
    {
        public int GoldBoosterCost = 5;
        public int XpBoosterCost = 5;
        public int SmallChestBoosterCost = 10;
        public int MediumChestBoosterCost = 50;
        public int BigChestBoosterCost = 350;
        public int BloodStonesBoosterCost = 350;
    }
    #endregion Boosting

    #region Bloodstones
    /// <summary>
    /// Mixes float and int values; the DTO keeps the same types per field, so a fractional JSON
    /// value for an int field fails that group's parse.
    /// </summary>
    public ObscuredFloat BloodStoneUpgradeIncrease = 0.035f;
    public ObscuredInt BloodStonesGainedFromBoosters = 25;
    public ObscuredFloat FinishCraftCostPerMinute = 0.083333f;
    public ObscuredInt ChanceForBloodstoneNormalFight = 4;
    public ObscuredInt BloodstonesGainedFromCrafting = 2;
    public ObscuredInt ShardsCostPerBloodStone = 20;
    public ObscuredInt GoldCostPerBloodStone = 250;
    public ObscuredInt GoldCostPerBloodStoneLevelModifier = 175;

    /// <summary>
    /// Parsed from the "bloodstoneSettings" key. The loader copies all eight fields, though not in
    /// declaration order.
    /// </summary>
    public class DTOBloodstoneSettings
    {
        public float BloodStoneUpgradeIncrease = 0.035f;
        public int BloodStonesGainedFromBoosters = 25;
        public float FinishCraftCostPerMinute = 0.083333f;
        public int ChanceForBloodstoneNormalFight = 4;
        public int BloodstonesGainedFromCrafting = 2;
        public int ShardsCostPerBloodStone = 20;
        public int GoldCostPerBloodStone = 250;
        public int GoldCostPerBloodStoneLevelModifier = 175;
    }
    #endregion Bloodstones

    #region PvP
    /// <summary>
    /// Loaded from the "pvpSettings" JSON as one group.
    /// </summary>
    public ObscuredFloat PvPBlockScalar = 0.7f;
    public ObscuredFloat StunComboTurnFocusPenalty = 0.5f;
    public ObscuredInt HealthPvPBuff = 3;

    public class DTOPvPSettings
    {
        public float PvPBlockScalar = 0.7f;
        public float StunComboTurnFocusPenalty = 0.5f;
        public int HealthPvPBuff = 3;
    }
    #endregion PvP

    #region New Game Plus
    /// <summary>
    /// Each New Game Plus value comes in five tiers, First through Fifth. The whole block of 35
    /// values is replaced from one "ngplusSettings" JSON object or not at all.
    /// </summary>
    public ObscuredInt EnemyLevelIncreaseFirstReset = 6;
    public ObscuredInt EnemyLevelIncreaseSecondReset = 12;
    public ObscuredInt EnemyLevelIncreaseThirdReset = 21;
    public ObscuredInt EnemyLevelIncreaseFourthReset = 30;
    public ObscuredInt EnemyLevelIncreaseFifthReset = 40;

    public ObscuredInt LevelRequirmentResetFirst = 55;
    public ObscuredInt LevelRequirmentResetSecond = 62;
    public ObscuredInt LevelRequirmentResetThird = 69;
    public ObscuredInt LevelRequirmentResetFourth = 71;
    public ObscuredInt LevelRequirmentResetFifth = 73;

    public ObscuredInt XpMultiplierQuestResetFirst = 2;
    public ObscuredInt XpMultiplierQuestResetSecond = 3;
    public ObscuredInt XpMultiplierQuestResetThird = 4;
    public ObscuredInt XpMultiplierQuestResetFourth = 5;
    public ObscuredInt XpMultiplierQuestResetFifth = 6;

    public ObscuredFloat GoldMultiplierQuestResetFirst = 1.25f;
    public ObscuredFloat GoldMultiplierQuestResetSecond = 1.75f;
    public ObscuredFloat GoldMultiplierQuestResetThird = 2.25f;
    public ObscuredFloat GoldMultiplierQuestResetFourth = 2.75f;
    public ObscuredFloat GoldMultiplierQuestResetFifth = 3.25f;

    public ObscuredFloat XpMultiplierMonsterResetFirst = 1.15f;
    public ObscuredFloat XpMultiplierMonsterResetSecond = 1.30f;
    public ObscuredFloat XpMultiplierMonsterResetThird = 1.50f;
    public ObscuredFloat XpMultiplierMonsterResetFourth = 1.70f;
    public ObscuredFloat XpMultiplierMonsterResetFifth = 2f;

    public ObscuredFloat GoldMultiplierMonsterResetFirst = 1.2f;
    public ObscuredFloat GoldMultiplierMonsterResetSecond = 1.5f;
    public ObscuredFloat GoldMultiplierMonsterResetThird = 1.75f;
    public ObscuredFloat GoldMultiplierMonsterResetFourth = 2f;
    public ObscuredFloat GoldMultiplierMonsterResetFifth = 2.5f;

    public ObscuredInt GoldMonsterResetFirstStatic = 3;
    public ObscuredInt GoldMonsterResetSecondStatic = 5;
    public ObscuredInt GoldMonsterResetThirdStatic = 7;
    public ObscuredInt GoldMonsterResetFourthStatic = 9;
    public ObscuredInt GoldMonsterResetFifthStatic = 11;

    public ObscuredInt XpMonsterResetFirstStatic = 5;
    public ObscuredInt XpMonsterResetSecondStatic = 10;
    public ObscuredInt XpMonsterResetThirdStatic = 15;
    public ObscuredInt XpMonsterResetFourthStatic = 25;
    public ObscuredInt XpMonsterResetFifthStatic = 35;

    /// <summary>
    /// Holds all 35 tier values with the same defaults as above, so a JSON object that sets only a
    /// few tiers leaves the rest at these defaults.
    /// </summary>
    public class DTONGPlusSettings
    {
        public int EnemyLevelIncreaseFirstReset = 6;
        public int EnemyLevelIncreaseSecondReset = 12;
        public int EnemyLevelIncreaseThirdReset = 21;
        public int EnemyLevelIncreaseFourthReset = 30;
        public int EnemyLevelIncreaseFifthReset = 40;

        public int LevelRequirmentResetFirst = 55;
        public int LevelRequirmentResetSecond = 62;
        public int LevelRequirmentResetThird = 69;
        public int LevelRequirmentResetFourth = 71;
        public int LevelRequirmentResetFifth = 73;

        public int XpMultiplierQuestResetFirst = 2;
        public int XpMultiplierQuestResetSecond = 3;
        public int XpMultiplierQuestResetThird = 4;
        public int XpMultiplierQuestResetFourth = 5;
        public int XpMultiplierQuestResetFifth = 6;

        public float GoldMultiplierQuestResetFirst = 1.25f;
        public float GoldMultiplierQuestResetSecond = 1.75f;
        public float GoldMultiplierQuestResetThird = 2.25f;
        public float GoldMultiplierQuestResetFourth = 2.75f;
        public float GoldMultiplierQuestResetFifth = 3.25f;

        public float XpMultiplierMonsterResetFirst = 1.15f;
        public float XpMultiplierMonsterResetSecond = 1.30f;
        public float XpMultiplierMonsterResetThird = 1.50f;
        public float XpMultiplierMonsterResetFourth = 1.70f;
        public float XpMultiplierMonsterResetFifth = 2f;

        public float GoldMultiplierMonsterResetFirst = 1.2f;
        public float GoldMultiplierMonsterResetSecond = 1.5f;
        public float GoldMultiplierMonsterResetThird = 1.75f;
        public float GoldMultiplierMonsterResetFourth = 2f;
        public float GoldMultiplierMonsterResetFifth = 2.5f;

        public int GoldMonsterResetFirstStatic = 3;
        public int GoldMonsterResetSecondStatic = 5;
        public int GoldMonsterResetThirdStatic = 7;
        public int GoldMonsterResetFourthStatic = 9;
        public int GoldMonsterResetFifthStatic = 11;

        public int XpMonsterResetFirstStatic = 5;
        public int XpMonsterResetSecondStatic = 10;
        public int XpMonsterResetThirdStatic = 15;
        public int XpMonsterResetFourthStatic = 25;
        public int XpMonsterResetFifthStatic = 35;
    }
    #endregion New Game Plus

    /// <summary>
    /// Values are parsed by name from Remote Config ignoring case, so "veryeasy" gives VeryEasy; a
    /// numeric string such as "2" also parses, to Easy.
    /// </summary>
    public enum StartFunnelDifficulty
    {
        Normal = 0,
        Hard = 1,
        Easy = 2,
        VeryEasy = 3,
    }


    /// <summary>
    /// Shared instance behind get(). It stays null until get() or one of the loaders runs; each
    /// loader assigns a new object rather than mutating this one.
    /// </summary>
    private static GameSettings gameSettings;

    /// <summary>
    /// Builds the defaults only on first use, with editor customization enabled. Later calls return
    /// whatever instance the loaders last stored, and references taken before a load keep the old
    /// values.
    /// </summary>
    public static GameSettings get()
    {
        if (gameSettings == null)
        {
            gameSettings = getDefaultSettings(true);
        }

        return gameSettings;
    }

      /// <summary>
      /// The editorCustom flag matters only inside the Unity editor. In a player build both
      /// branches return a plain default instance.
      /// </summary>
      private static GameSettings getDefaultSettings(bool editorCustom)
    {
        if (editorCustom && Application.isEditor)
        {
            // In the editor this instance turns chat on but not global and seeds two chat
            // languages, so chat can be exercised with no server config.
            GameSettings settings = new GameSettings();
            settings.chatEnabled = true;
            settings.chatGlobal = false;
            settings.chatLanguages.Add("Swedish");
            settings.chatLanguages.Add("English");
            return settings;
        }
        else
        {
            return new GameSettings();
        }


    }

    /// <summary>
    /// Reads whatever values Remote Config currently exposes; this method does not fetch or
    /// activate anything itself. On failure outside the per-group handlers it resets the shared
    /// instance to defaults and throws.
    /// </summary>
    public static void loadGameSettingsFromServer()
    {
        // Assigned first, so the shared instance is replaced even if parsing later fails. This
        // also drops any editor chat defaults that get() may have set earlier.
        gameSettings = new GameSettings();
        var microsoftJsonSettings = new JsonSerializerSettings();
        // Makes JSON properties that have no matching DTO field be skipped rather than causing an
        // error.
        microsoftJsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;

        // The outer try catches errors that no per-group handler covers, such as a bad enum name,
        // and discards everything loaded so far.
        try
        {
            if (FirebaseRemoteConfig.Keys.Contains("StartFunnelDifficulty"))
            {
                // Enum.Parse throws on a name that is not in the enum. That exception reaches the
                // outer catch, which resets every setting and rethrows.
                gameSettings.startFunnelDifficulty = (StartFunnelDifficulty)Enum.Parse(typeof(StartFunnelDifficulty), FirebaseRemoteConfig.GetValue("StartFunnelDifficulty").StringValue, true);
            }

            if (FirebaseRemoteConfig.Keys.Contains("testString"))
            {
                gameSettings.testString = FirebaseRemoteConfig.GetValue("testString").StringValue;
            }

            if (FirebaseRemoteConfig.Keys.Contains("hideAdsForSupporters"))
            {
                gameSettings.hideAdsForSupporters = FirebaseRemoteConfig.GetValue("hideAdsForSupporters").BooleanValue;
            }

            if (FirebaseRemoteConfig.Keys.Contains("chatEnabled"))
            {
                gameSettings.chatEnabled = FirebaseRemoteConfig.GetValue("chatEnabled").BooleanValue;
            }

            if (FirebaseRemoteConfig.Keys.Contains("chatGlobal"))
            {
                gameSettings.chatGlobal = FirebaseRemoteConfig.GetValue("chatGlobal").BooleanValue;
            }

            if (FirebaseRemoteConfig.Keys.Contains("adsEnabled"))
            {
                gameSettings.adsEnabled = FirebaseRemoteConfig.GetValue("adsEnabled").BooleanValue;
            }

            if (FirebaseRemoteConfig.Keys.Contains("disallowFlagged"))
            {
                gameSettings.disallowFlagged = FirebaseRemoteConfig.GetValue("disallowFlagged").BooleanValue;
            }

            // Each JSON group has its own try, so one malformed group is logged and keeps its
            // defaults while later groups still load.
            if (FirebaseRemoteConfig.Keys.Contains("arcaneSettings"))
            {
                try
                {
                    // Omitted properties take the DTO defaults: for example,
                    // {"arcaneDamagePerPoint":5} gives armor 2, damage 5, crit 3. A JSON literal
                    // null yields a null DTO, and the first field read throws into this catch.
                    var arrcaneSettings = JsonConvert.DeserializeObject<DTOArcaneSettings>(FirebaseRemoteConfig.GetValue("arcaneSettings").StringValue, microsoftJsonSettings);
                    gameSettings.arcaneArmorPerPoint = arrcaneSettings.arcaneArmorPerPoint;
                    gameSettings.arcaneDamagePerPoint = arrcaneSettings.arcaneDamagePerPoint;
                    gameSettings.arcaneCritPerPoint = arrcaneSettings.arcaneCritPerPoint;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json arcane settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("bleedPoisonSettings"))
            {
                try
                {
                    // Same pattern as the arcane group. The copy runs only after deserialization
                    // succeeds, so a parse error changes none of the four values.
                    var settings = JsonConvert.DeserializeObject<DTOBleedPoisonSettings>(FirebaseRemoteConfig.GetValue("bleedPoisonSettings").StringValue, microsoftJsonSettings);
                    gameSettings.bleedExpertDamagePerPoint = settings.bleedExpertDamagePerPoint;
                    gameSettings.poisonExpertDamagePerPoint = settings.poisonExpertDamagePerPoint;
                    gameSettings.bleedMasteryCritPerPoint = settings.bleedMasteryCritPerPoint;
                    gameSettings.poisonMasteryCritPerPoint = settings.poisonMasteryCritPerPoint;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json bleedpoison settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("resilianceSettings"))
            {
                try
                {
                    // Deserialized with the same settings object, so extra properties in the JSON
                    // are skipped rather than failing this group.
                    var settings = JsonConvert.DeserializeObject<DTOResilianceSettings>(FirebaseRemoteConfig.GetValue("resilianceSettings").StringValue, microsoftJsonSettings);
                    gameSettings.resilianceDamageScalar = settings.resilianceDamageScalar;
                    gameSettings.resilianceStunScalar = settings.resilianceStunScalar;
                    gameSettings.resilianceCritScalar = settings.resilianceCritScalar;
                    gameSettings.resilianceCritDamageScalar = settings.resilianceCritDamageScalar;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json resiliance settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("boostSettings"))
            {
                try
                {
                    // All thirteen boost values come from this one object; for example,
                    // {"HardLimitBoosts":8} changes only that limit and keeps the other twelve
                    // defaults.
                    var settings = JsonConvert.DeserializeObject<DTOBoostSettings>(FirebaseRemoteConfig.GetValue("boostSettings").StringValue, microsoftJsonSettings);
                    gameSettings.ChanceForBoost = settings.ChanceForBoost;
                    gameSettings.BoostEventXpEntries = settings.BoostEventXpEntries;
                    gameSettings.BoostEventGoldEntries = settings.BoostEventGoldEntries;

                    gameSettings.BoostEventChestSmallEntries = settings.BoostEventChestSmallEntries;
                    gameSettings.BoostEventChestMediumEntries = settings.BoostEventChestMediumEntries;
                    gameSettings.BoostEventChestBigEntries = settings.BoostEventChestBigEntries;
                    gameSettings.BoostEventBloodStonesEntries = settings.BoostEventBloodStonesEntries;

                    gameSettings.GoldBoostMultiplier = settings.GoldBoostMultiplier;
                    gameSettings.XpBoostMultiplier = settings.XpBoostMultiplier;
                    gameSettings.HardLimitBoosts = settings.HardLimitBoosts;

                    gameSettings.PurchaseChanceIncreaserBigChest = settings.PurchaseChanceIncreaserBigChest;
                    gameSettings.PurchaseChanceIncreaserMediumChest = settings.PurchaseChanceIncreaserMediumChest;
                    gameSettings.PurchaseChanceIncreaserBloodstones = settings.PurchaseChanceIncreaserBloodstones;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json boost settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("boostCostSettings"))
            {
                try
                {
                    // A type mismatch, such as a fractional or string cost, makes Json.NET throw
                    // before any assignment, leaving all six costs at their defaults.
                    var settings = JsonConvert.DeserializeObject<DTOBoostCostSettings>(FirebaseRemoteConfig.GetValue("boostCostSettings").StringValue, microsoftJsonSettings);
                    gameSettings.GoldBoosterCost = settings.GoldBoosterCost;
                    gameSettings.XpBoosterCost = settings.XpBoosterCost;
                    gameSettings.SmallChestBoosterCost = settings.SmallChestBoosterCost;
                    gameSettings.MediumChestBoosterCost = settings.MediumChestBoosterCost;
                    gameSettings.BigChestBoosterCost = settings.BigChestBoosterCost;
                    gameSettings.BloodStonesBoosterCost = settings.BloodStonesBoosterCost;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json boostcost settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("pvpSettings"))
            {
                try
                {
                    // The two float fields accept integer JSON numbers, while HealthPvPBuff, being
                    // an int, rejects fractional values and fails the whole group.
                    var settings = JsonConvert.DeserializeObject<DTOPvPSettings>(FirebaseRemoteConfig.GetValue("pvpSettings").StringValue, microsoftJsonSettings);
                    gameSettings.PvPBlockScalar = settings.PvPBlockScalar;
                    gameSettings.StunComboTurnFocusPenalty = settings.StunComboTurnFocusPenalty;
                    gameSettings.HealthPvPBuff = settings.HealthPvPBuff;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json pvp settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("bloodstoneSettings"))
            {
                try
                {
                    // Every one of the eight bloodstone fields is overwritten from the DTO, so
                    // omitted properties come back as the DTO defaults.
                    var settings = JsonConvert.DeserializeObject<DTOBloodstoneSettings>(FirebaseRemoteConfig.GetValue("bloodstoneSettings").StringValue, microsoftJsonSettings);
                    gameSettings.BloodStoneUpgradeIncrease = settings.BloodStoneUpgradeIncrease;
                    gameSettings.BloodStonesGainedFromBoosters = settings.BloodStonesGainedFromBoosters;
                    gameSettings.FinishCraftCostPerMinute = settings.FinishCraftCostPerMinute;
                    gameSettings.ChanceForBloodstoneNormalFight = settings.ChanceForBloodstoneNormalFight;
                    gameSettings.ShardsCostPerBloodStone = settings.ShardsCostPerBloodStone;
                    gameSettings.GoldCostPerBloodStone = settings.GoldCostPerBloodStone;
                    gameSettings.GoldCostPerBloodStoneLevelModifier = settings.GoldCostPerBloodStoneLevelModifier;
                    gameSettings.BloodstonesGainedFromCrafting = settings.BloodstonesGainedFromCrafting;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json bloodstone settings!");
                    Debug.LogException(e);
                }
            }

            if (FirebaseRemoteConfig.Keys.Contains("ngplusSettings"))
            {
                try
                {
                    // One object supplies all 35 tier values; an error anywhere in it leaves every
                    // New Game Plus value at its initializer.
                    var settings = JsonConvert.DeserializeObject<DTONGPlusSettings>(FirebaseRemoteConfig.GetValue("ngplusSettings").StringValue, microsoftJsonSettings);
                    gameSettings.EnemyLevelIncreaseFirstReset = settings.EnemyLevelIncreaseFirstReset;
                    gameSettings.EnemyLevelIncreaseSecondReset = settings.EnemyLevelIncreaseSecondReset;
                    gameSettings.EnemyLevelIncreaseThirdReset = settings.EnemyLevelIncreaseThirdReset;
                    gameSettings.EnemyLevelIncreaseFourthReset = settings.EnemyLevelIncreaseFourthReset;
                    gameSettings.EnemyLevelIncreaseFifthReset = settings.EnemyLevelIncreaseFifthReset;

                    gameSettings.LevelRequirmentResetFirst = settings.LevelRequirmentResetFirst;
                    gameSettings.LevelRequirmentResetSecond = settings.LevelRequirmentResetSecond;
                    gameSettings.LevelRequirmentResetThird = settings.LevelRequirmentResetThird;
                    gameSettings.LevelRequirmentResetFourth = settings.LevelRequirmentResetFourth;
                    gameSettings.LevelRequirmentResetFifth = settings.LevelRequirmentResetFifth;

                    gameSettings.XpMultiplierQuestResetFirst = settings.XpMultiplierQuestResetFirst;
                    gameSettings.XpMultiplierQuestResetSecond = settings.XpMultiplierQuestResetSecond;
                    gameSettings.XpMultiplierQuestResetThird = settings.XpMultiplierQuestResetThird;
                    gameSettings.XpMultiplierQuestResetFourth = settings.XpMultiplierQuestResetFourth;
                    gameSettings.XpMultiplierQuestResetFifth = settings.XpMultiplierQuestResetFifth;

                    gameSettings.GoldMultiplierQuestResetFirst = settings.GoldMultiplierQuestResetFirst;
                    gameSettings.GoldMultiplierQuestResetSecond = settings.GoldMultiplierQuestResetSecond;
                    gameSettings.GoldMultiplierQuestResetThird = settings.GoldMultiplierQuestResetThird;
                    gameSettings.GoldMultiplierQuestResetFourth = settings.GoldMultiplierQuestResetFourth;
                    gameSettings.GoldMultiplierQuestResetFifth = settings.GoldMultiplierQuestResetFifth;

                    gameSettings.XpMultiplierMonsterResetFirst = settings.XpMultiplierMonsterResetFirst;
                    gameSettings.XpMultiplierMonsterResetSecond = settings.XpMultiplierMonsterResetSecond;
                    gameSettings.XpMultiplierMonsterResetThird = settings.XpMultiplierMonsterResetThird;
                    gameSettings.XpMultiplierMonsterResetFourth = settings.XpMultiplierMonsterResetFourth;
                    gameSettings.XpMultiplierMonsterResetFifth = settings.XpMultiplierMonsterResetFifth;

                    gameSettings.GoldMultiplierMonsterResetFirst = settings.GoldMultiplierMonsterResetFirst;
                    gameSettings.GoldMultiplierMonsterResetSecond = settings.GoldMultiplierMonsterResetSecond;
                    gameSettings.GoldMultiplierMonsterResetThird = settings.GoldMultiplierMonsterResetThird;
                    gameSettings.GoldMultiplierMonsterResetFourth = settings.GoldMultiplierMonsterResetFourth;
                    gameSettings.GoldMultiplierMonsterResetFifth = settings.GoldMultiplierMonsterResetFifth;

                    gameSettings.GoldMonsterResetFirstStatic = settings.GoldMonsterResetFirstStatic;
                    gameSettings.GoldMonsterResetSecondStatic = settings.GoldMonsterResetSecondStatic;
                    gameSettings.GoldMonsterResetThirdStatic = settings.GoldMonsterResetThirdStatic;
                    gameSettings.GoldMonsterResetFourthStatic = settings.GoldMonsterResetFourthStatic;
                    gameSettings.GoldMonsterResetFifthStatic = settings.GoldMonsterResetFifthStatic;

                    gameSettings.XpMonsterResetFirstStatic = settings.XpMonsterResetFirstStatic;
                    gameSettings.XpMonsterResetSecondStatic = settings.XpMonsterResetSecondStatic;
                    gameSettings.XpMonsterResetThirdStatic = settings.XpMonsterResetThirdStatic;
                    gameSettings.XpMonsterResetFourthStatic = settings.XpMonsterResetFourthStatic;
                    gameSettings.XpMonsterResetFifthStatic = settings.XpMonsterResetFifthStatic;
                }
                catch (Exception e)
                {
                    Debug.LogError("Could not parse json ngplus settings!");
                    Debug.LogException(e);
                }
            }

            // Not parsed as JSON: the value is a plain list separated by comma plus space, and it
            // has no inner try, so errors here reach the outer catch.
            if (FirebaseRemoteConfig.Keys.Contains("chatLanguages"))
            {
                string value = FirebaseRemoteConfig.GetValue("chatLanguages").StringValue;
                // Splitting uses the exact separator ", ", so "English, Swedish" gives two
                // entries, while "English,Swedish" stays one entry. An empty value gives no
                // entries, and empty pieces are dropped.
                List<string> arrayData = new List<string>(value.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries));

                foreach (var cl in arrayData)
                {
                    // Trim removes leftover spaces: "English,  Swedish" splits into "English" and
                    // " Swedish", which becomes "Swedish". Entries are appended to the list this
                    // fresh instance started with, which is empty.
                    gameSettings.chatLanguages.Add(cl.Trim());
                }
            }

            H.print("Loaded settings from server!!");
        }
        catch (Exception e)
        {
            // Replacing the instance means later get() calls see plain defaults, without editor
            // chat settings, rather than a half-loaded mix. The original exception appears only in
            // the log line below; the thrown one carries only this message.
            gameSettings = new GameSettings();
            Debug.LogError(e);
            throw new Exception("Could not parse GameSettings from server!");
        }

    }

    /// <summary>
    /// Gives plain defaults with no editor chat customization, even inside the editor, unlike the
    /// instance get() creates on first use.
    /// </summary>
    public static void loadGameSettingsLocal()
    {
        gameSettings = new GameSettings();
    }
}
