/*
 * Runs the world reset sequence and maps a reset count to difficulty and reward values. ResetWorld
 * starts ResetRoutine, guarded by isResetting; the routine fades out, resets and parks the
 * character, unloads scenes, returns the character to the start and plays the intro. The lookup
 * methods cover counts 0 to 5, reading some values from GameSettings and hard-coding others. Any
 * other count falls back to the count-0 value, except in GetLevelRequirementReset, which returns
 * 73, and GetNameReset, which returns an empty string. GetLootQuality and the GetLepriconItemBuff,
 * Gold and Xp methods read the character's ResetCount themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetManager : MonoSingleton<ResetManager>
{
    /// <summary>
    /// Categories whose world information is kept through a reset; ShouldCategoryReset returns
    /// false for these and true for everything else.
    /// </summary>
    private static HashSet<WorldInformationCategory> NonResetableCategorys = new HashSet<WorldInformationCategory>()
    {
      WorldInformationCategory.KilledSpiritBrothers,
      WorldInformationCategory.FourSealsDone,
      WorldInformationCategory.HunterKiller,
      WorldInformationCategory.RatTree,
      WorldInformationCategory.WatcherOfValley,
      WorldInformationCategory.KockaburraCaves,
      WorldInformationCategory.DeathsAdvocate,
      WorldInformationCategory.BridgeTroll,
      WorldInformationCategory.MotherOfWolves,
      WorldInformationCategory.WispInRuins,
      WorldInformationCategory.SwampVillageMonster,
      WorldInformationCategory.SwampMonster,
      WorldInformationCategory.KamengradRuinsMonster,
      WorldInformationCategory.WoodSouthEastMonster,
      WorldInformationCategory.AngelCementaryMonster,
      WorldInformationCategory.Riddlemonster,
      WorldInformationCategory.NonWildBoss,
      WorldInformationCategory.WildBoss,
      WorldInformationCategory.BossOfBosses,
      WorldInformationCategory.Farseer
    };
    /// <summary>
    /// Set by ResetWorld and cleared as the last step of ResetRoutine, so a second call made while
    /// a reset is running returns without starting another routine.
    /// </summary>
    private bool isResetting;

    /// <summary>
    /// Samples RandomizeLootQuality 100000 times with the count-5 weights and logs the share of
    /// each quality as a percentage. The results should land near 5, 15, 40 and 40.
    /// </summary>
    public void Test()
    {
        List<ItemQuality> list = new List<ItemQuality>();
        for (int index = 0; index < 100000; ++index)
            list.Add(this.RandomizeLootQuality(5, 15, 40, 40));
        // Share is matches divided by total times 100; for example, 5000 Basic results out of
        // 100000 logs 5%.
        Debug.Log((float)list.Count<ItemQuality>(x => x == ItemQuality.Basic) / (float)list.Count * 100f + "%");
        Debug.Log((float)list.Count<ItemQuality>(x => x == ItemQuality.Improved) / (float)list.Count * 100f + "%");
        Debug.Log((float)list.Count<ItemQuality>(x => x == ItemQuality.Superior) / (float)list.Count * 100f + "%");
        Debug.Log((float)list.Count<ItemQuality>(x => x == ItemQuality.Pristine) / (float)list.Count * 100f + "%");
    }

    public void ResetWorld()
    {
        if (this.isResetting)
            return;
        this.isResetting = true;
        this.StartCoroutine(this.ResetRoutine());
    }

    /// <summary>
    /// The steps run in order, with waits between them. HUD messages are blocked for the whole
    /// routine and unblocked only at the end. The screen fades to black over 0.3 s, and the 1 s
    /// wait lets the fade finish before the character changes. The fixed waits add up to at least 7
    /// s, not counting the two waiting loops.
    /// </summary>
    private IEnumerator ResetRoutine()
    {
        MonoSingleton<HUDMessageQueue>.Instance.BlockHudMessages();
        H.print("FADING TO BLACK");
        MonoSingleton<BasicUI>.Instance.startFadeToBlack(0.3f, BattleLoadingType.None, null);
        yield return new WaitForSeconds(1f);
        H.print("RESETTING CHARACTER");
        Singleton<Character>.Instance.ResetCharacter();
        H.print("MOV CHARACTER TO TEMPORARY POSITION");
        // Parks the character far from the playable area while scenes unload. It is moved to
        // StartPosition only after the unload wait finishes.
        MonoSingleton<CharacterMovement>.Instance.SetCharacterAtPostion(new Vector3(-10000f, -10000f, 0.0f));
        yield return new WaitForSeconds(1f);
        H.print("FORCE UNLOAD ALL SCENES");
        WorldSceneLoader.ForceUnloadScenes(0);
        yield return new WaitForSeconds(4f);
        H.print("STARTING TO WAIT FOR ALL SCENES TO BE UNLOADED");
        // Yields until the scene loader reports 0 loaded scenes; the empty lambda means nothing
        // runs on completion.
        yield return this.StartCoroutine(MonoSingleton<SceneLoader>.Instance.WaitUntilNumberofScenesIsLoaded(0, () => { }));
        H.print("SET CHARACTER IN STARTING VILLAGE");
        MonoSingleton<CharacterMovement>.Instance.SetCharacterAtPostion(CharacterMovement.StartPosition);
        yield return new WaitForSeconds(1f);
        H.print("WAIT FOR LOADING OF FIRST SCENE");
        // The routine does not load this scene itself. It polls every 0.25 s with no timeout, so
        // the intro waits until the scene named "0.0" is loaded.
        while (!SceneManager.GetSceneByName("0.0").isLoaded)
            yield return new WaitForSeconds(0.25f);
        H.print("0.0 IS LOADED! SETTING CURRENT WORLDPART ID");
        // Runs only once the first scene is loaded. It sets the world part, fades back in over 0.3
        // s, starts the intro sequence and then releases the HUD and the reset flag.
        MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(WorldPartId.Vampire, true);
        H.print("STARTING INTRO!");
        MonoSingleton<BasicUI>.Instance.startFadeToGame(0.3f, null);
        MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(AnimationSequenceHandler.IntroAnimation);
        MonoSingleton<HUDMessageQueue>.Instance.UnBlockHudMessages();
        this.isResetting = false;
    }

    /// <summary>
    /// Rises by 0.2 per reset, from 1.4 at count 0 to 2.4 at count 5.
    /// </summary>
    public float GetLepriconIncrease(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt resetCount)
    {
        switch ((int)resetCount)
        {
            case 0:
                return 1.4f;
            case 1:
                return 1.6f;
            case 2:
                return 1.8f;
            case 3:
                return 2f;
            case 4:
                return 2.2f;
            case 5:
                return 2.4f;
            default:
                return 1.4f;
        }
    }

    /// <summary>
    /// Grows in uneven steps, from 1.4 at count 0 through 4, 7 and 13 to 23 at count 5.
    /// </summary>
    public float GetDailyBrutalResetIncrease(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt resetCount)
    {
        switch ((int)resetCount)
        {
            case 0:
                return 1.4f;
            case 1:
                return 4f;
            case 2:
                return 7f;
            case 3:
                return 13f;
            case 4:
                return 18f;
            case 5:
                return 23f;
            default:
                return 1.4f;
        }
    }

    /// <summary>
    /// The store quality rises every second reset: Basic at 0, Improved at 1 to 2, Superior at 3 to
    /// 4 and Pristine at 5.
    /// </summary>
    internal ItemQuality GetItemQualityForStore(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt resetCount)
    {
        switch ((int)resetCount)
        {
            case 0:
                return ItemQuality.Basic;
            case 1:
                return ItemQuality.Improved;
            case 2:
                return ItemQuality.Improved;
            case 3:
                return ItemQuality.Superior;
            case 4:
                return ItemQuality.Superior;
            case 5:
                return ItemQuality.Pristine;
            default:
                return ItemQuality.Basic;
        }
    }

    /// <summary>
    /// Runs one step ahead of GetItemQualityForStore at counts 2 and 4, reaching Pristine from
    /// count 4.
    /// </summary>
    public ItemQuality GetItemQualityForBoosterEvent(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt resetCount)
    {
        switch ((int)resetCount)
        {
            case 0:
                return ItemQuality.Basic;
            case 1:
                return ItemQuality.Improved;
            case 2:
                return ItemQuality.Superior;
            case 3:
                return ItemQuality.Superior;
            case 4:
                return ItemQuality.Pristine;
            case 5:
                return ItemQuality.Pristine;
            default:
                return ItemQuality.Basic;
        }
    }

    /// <summary>
    /// Returns 0 until count 3, then 4, 4 and 5.
    /// </summary>
    public int GetBloodStoneBoosterIncrease(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt resetCount)
    {
        switch ((int)resetCount)
        {
            case 0:
                return 0;
            case 1:
                return 0;
            case 2:
                return 0;
            case 3:
                return 4;
            case 4:
                return 4;
            case 5:
                return 5;
            default:
                return 0;
        }
    }

    public bool ShouldCategoryReset(WorldInformationCategory category)
    {
        if (ResetManager.NonResetableCategorys.Contains(category))
            return false;
        return true;
    }

    /// <summary>
    /// Multiplies the level by the per-reset setting, cast to int before multiplying so any
    /// fraction is dropped, then adds 10 per reset. For example, level 12 at count 2 with a setting
    /// of 2 gives 12 * 2 + 20 = 44.
    /// </summary>
    public int GetEnemyLevelInReset(int level, int resetCount)
    {
        switch (resetCount)
        {
            case 0:
                return level;
            case 1:
                return level * (int)GameSettings.get().EnemyLevelIncreaseFirstReset + 10;
            case 2:
                return level * (int)GameSettings.get().EnemyLevelIncreaseSecondReset + 20;
            case 3:
                return level * (int)GameSettings.get().EnemyLevelIncreaseThirdReset + 30;
            case 4:
                return level * (int)GameSettings.get().EnemyLevelIncreaseFourthReset + 40;
            case 5:
                return level * (int)GameSettings.get().EnemyLevelIncreaseFifthReset + 50;
            default:
                return level;
        }
    }

    /// <summary>
    /// Returns 0 at count 0, then 2, 2, 3, 3 and 4.
    /// </summary>
    public int GetIncreasedItemDropQuality(int resetCount)
    {
        switch (resetCount)
        {
            case 0:
                return 0;
            case 1:
                return 2;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 3;
            case 5:
                return 4;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Caps the flee chance at 100 and lowers it by 5 per reset, down to 75 at count 5.
    /// </summary>
    internal int GetMaxFleeChance(int resetCount)
    {
        switch (resetCount)
        {
            case 0:
                return 100;
            case 1:
                return 95;
            case 2:
                return 90;
            case 3:
                return 85;
            case 4:
                return 80;
            case 5:
                return 75;
            default:
                return 100;
        }
    }

    /// <summary>
    /// CanDoReset compares the character's level against this value. Count 0 needs level 0, counts
    /// 1 to 5 come from GameSettings, and any other count needs 73.
    /// </summary>
    public int GetLevelRequirementReset(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 0;
            case 1:
                return (int)GameSettings.get().LevelRequirmentResetFirst;
            case 2:
                return (int)GameSettings.get().LevelRequirmentResetSecond;
            case 3:
                return (int)GameSettings.get().LevelRequirmentResetThird;
            case 4:
                return (int)GameSettings.get().LevelRequirmentResetFourth;
            case 5:
                return (int)GameSettings.get().LevelRequirmentResetFifth;
            default:
                return 73;
        }
    }

    /// <summary>
    /// The quest XP multiplier is 1 at count 0; counts 1 to 5 read their multipliers from
    /// GameSettings and truncate them to int.
    /// </summary>
    public int GetXpMultiplierQuests(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 1;
            case 1:
                return (int)GameSettings.get().XpMultiplierQuestResetFirst;
            case 2:
                return (int)GameSettings.get().XpMultiplierQuestResetSecond;
            case 3:
                return (int)GameSettings.get().XpMultiplierQuestResetThird;
            case 4:
                return (int)GameSettings.get().XpMultiplierQuestResetFourth;
            case 5:
                return (int)GameSettings.get().XpMultiplierQuestResetFifth;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Flat quest XP bonus: 0, then 50, 100, 200, 300 and 500.
    /// </summary>
    public int GetXpStaticIncreaseQuests(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 0;
            case 1:
                return 50;
            case 2:
                return 100;
            case 3:
                return 200;
            case 4:
                return 300;
            case 5:
                return 500;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Flat quest gold bonus: 0, then 20, 50, 100, 150 and 200.
    /// </summary>
    public int GetGoldStaticIncreaseQuests(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 0;
            case 1:
                return 20;
            case 2:
                return 50;
            case 3:
                return 100;
            case 4:
                return 150;
            case 5:
                return 200;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Unlike the quest XP multiplier, this value is cast to float, so any fractional setting is
    /// kept.
    /// </summary>
    public float GetGoldMultiplierQuests(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 1f;
            case 1:
                return (float)GameSettings.get().GoldMultiplierQuestResetFirst;
            case 2:
                return (float)GameSettings.get().GoldMultiplierQuestResetSecond;
            case 3:
                return (float)GameSettings.get().GoldMultiplierQuestResetThird;
            case 4:
                return (float)GameSettings.get().GoldMultiplierQuestResetFourth;
            case 5:
                return (float)GameSettings.get().GoldMultiplierQuestResetFifth;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// The monster XP multiplier is 1 at count 0; counts 1 to 5 read their float multipliers from
    /// GameSettings.
    /// </summary>
    public float GetMonsterXPIncrease(int resetValue)
    {
        switch (resetValue)
        {
            case 0:
                return 1f;
            case 1:
                return (float)GameSettings.get().XpMultiplierMonsterResetFirst;
            case 2:
                return (float)GameSettings.get().XpMultiplierMonsterResetSecond;
            case 3:
                return (float)GameSettings.get().XpMultiplierMonsterResetThird;
            case 4:
                return (float)GameSettings.get().XpMultiplierMonsterResetFourth;
            case 5:
                return (float)GameSettings.get().XpMultiplierMonsterResetFifth;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// The monster gold multiplier is 1 at count 0; counts 1 to 5 read their float multipliers from
    /// GameSettings.
    /// </summary>
    public float GetMonsterGoldIncrease(int resetValue)
    {
        switch (resetValue)
        {
            case 0:
                return 1f;
            case 1:
                return (float)GameSettings.get().GoldMultiplierMonsterResetFirst;
            case 2:
                return (float)GameSettings.get().GoldMultiplierMonsterResetSecond;
            case 3:
                return (float)GameSettings.get().GoldMultiplierMonsterResetThird;
            case 4:
                return (float)GameSettings.get().GoldMultiplierMonsterResetFourth;
            case 5:
                return (float)GameSettings.get().GoldMultiplierMonsterResetFifth;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// The flat monster XP bonus is 0 at count 0; counts 1 to 5 read their values from GameSettings
    /// as int.
    /// </summary>
    public int GetXPStaticIncreaseMonster(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 0;
            case 1:
                return (int)GameSettings.get().XpMonsterResetFirstStatic;
            case 2:
                return (int)GameSettings.get().XpMonsterResetSecondStatic;
            case 3:
                return (int)GameSettings.get().XpMonsterResetThirdStatic;
            case 4:
                return (int)GameSettings.get().XpMonsterResetFourthStatic;
            case 5:
                return (int)GameSettings.get().XpMonsterResetFifthStatic;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The flat monster gold bonus is 0 at count 0; counts 1 to 5 read their values from
    /// GameSettings as int.
    /// </summary>
    public int GetGoldStaticIncreaseMonster(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return 0;
            case 1:
                return (int)GameSettings.get().GoldMonsterResetFirstStatic;
            case 2:
                return (int)GameSettings.get().GoldMonsterResetSecondStatic;
            case 3:
                return (int)GameSettings.get().GoldMonsterResetThirdStatic;
            case 4:
                return (int)GameSettings.get().GoldMonsterResetFourthStatic;
            case 5:
                return (int)GameSettings.get().GoldMonsterResetFifthStatic;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Counts above 5 are refused. Otherwise the character must meet the level requirement for that
    /// count and have finished the Thirst quest. At count 0 the requirement is 0, so only the quest
    /// matters.
    /// </summary>
    public bool CanDoReset(int resetCount)
    {
        if (resetCount > 5)
            return false;
        if ((int)Singleton<Character>.Instance.Level >= this.GetLevelRequirementReset(resetCount))
            return Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished();
        return false;
    }

    /// <summary>
    /// Display name for each difficulty tier; counts outside 0 to 5 get an empty string.
    /// </summary>
    public string GetNameReset(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return "Normie";
            case 1:
                return "Painful";
            case 2:
                return "Horror";
            case 3:
                return "Nightmare";
            case 4:
                return "Hell";
            case 5:
                return "Infernum";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// All colours are fully opaque. Count 0 and any out-of-range count use white.
    /// </summary>
    public Color32 GetResetColor(int currentReset)
    {
        switch (currentReset)
        {
            case 0:
                return new Color32((byte)byte.MaxValue, (byte)byte.MaxValue, (byte)byte.MaxValue, byte.MaxValue);
            case 1:
                return new Color32((byte)229, (byte)150, (byte)139, byte.MaxValue);
            case 2:
                return new Color32((byte)193, (byte)83, (byte)63, byte.MaxValue);
            case 3:
                return new Color32((byte)227, (byte)104, (byte)29, byte.MaxValue);
            case 4:
                return new Color32((byte)235, (byte)71, (byte)28, byte.MaxValue);
            case 5:
                return new Color32((byte)181, (byte)37, (byte)27, byte.MaxValue);
            default:
                return new Color32((byte)byte.MaxValue, (byte)byte.MaxValue, (byte)byte.MaxValue, byte.MaxValue);
        }
    }

    /// <summary>
    /// Rises from 1 at count 0 to 1.7 at count 5, in steps of 0.15 except 0.1 from count 1 to 2.
    /// </summary>
    internal float GetBloodStoneIncrease(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentReset)
    {
        switch ((int)currentReset)
        {
            case 0:
                return 1f;
            case 1:
                return 1.15f;
            case 2:
                return 1.25f;
            case 3:
                return 1.4f;
            case 4:
                return 1.55f;
            case 5:
                return 1.7f;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// Weights are passed in the order Basic, Improved, Superior, Pristine, and each row adds up to
    /// 100. Count 0 and out-of-range counts skip the roll and give Basic.
    /// </summary>
    public ItemQuality GetLootQuality()
    {
        switch ((int)Singleton<Character>.Instance.ResetCount)
        {
            case 0:
                return ItemQuality.Basic;
            case 1:
                return this.RandomizeLootQuality(50, 50, 0, 0);
            case 2:
                return this.RandomizeLootQuality(25, 50, 25, 0);
            case 3:
                return this.RandomizeLootQuality(15, 20, 65, 0);
            case 4:
                return this.RandomizeLootQuality(5, 20, 50, 25);
            case 5:
                return this.RandomizeLootQuality(5, 15, 40, 40);
            default:
                return ItemQuality.Basic;
        }
    }

    /// <summary>
    /// Compares one roll against running totals of the weights. With 25, 50, 25 and 0, a roll of 10
    /// gives Basic, 60 gives Improved (below 75) and 80 gives Superior (below 100). Any roll at or
    /// above the full total falls through to Basic.
    /// </summary>
    private ItemQuality RandomizeLootQuality(int chanceNormal, int chanceHigh, int chanceSolid, int chanceExceptional)
    {
        int roll = H.RangeRandom(0, 100);
        if (roll < chanceNormal)
            return ItemQuality.Basic;
        if (roll < chanceHigh + chanceNormal)
            return ItemQuality.Improved;
        if (roll < chanceSolid + chanceHigh + chanceNormal)
            return ItemQuality.Superior;
        if (roll < chanceSolid + chanceHigh + chanceNormal + chanceExceptional)
            return ItemQuality.Pristine;
        return ItemQuality.Basic;
    }

    /// <summary>
    /// Rises by 2 per reset, from 0 to 10.
    /// </summary>
    public int GetLepriconItemBuffMin()
    {
        switch ((int)Singleton<Character>.Instance.ResetCount)
        {
            case 0:
                return 0;
            case 1:
                return 2;
            case 2:
                return 4;
            case 3:
                return 6;
            case 4:
                return 8;
            case 5:
                return 10;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns 0 at count 0, 2 at count 1, 3 for counts 2 to 4, and 4 at count 5.
    /// </summary>
    public int GetLepriconItemBuffMax()
    {
        switch ((int)Singleton<Character>.Instance.ResetCount)
        {
            case 0:
                return 0;
            case 1:
                return 2;
            case 2:
                return 3;
            case 3:
                return 3;
            case 4:
                return 3;
            case 5:
                return 4;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Rises by 0.15 per reset, from 1 to 1.75.
    /// </summary>
    public float GetLepriconGoldBuff()
    {
        switch ((int)Singleton<Character>.Instance.ResetCount)
        {
            case 0:
                return 1f;
            case 1:
                return 1.15f;
            case 2:
                return 1.3f;
            case 3:
                return 1.45f;
            case 4:
                return 1.6f;
            case 5:
                return 1.75f;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// Rises by 0.2 per reset, from 1 to 2.
    /// </summary>
    public float GetLepriconXpBuff()
    {
        switch ((int)Singleton<Character>.Instance.ResetCount)
        {
            case 0:
                return 1f;
            case 1:
                return 1.2f;
            case 2:
                return 1.4f;
            case 3:
                return 1.6f;
            case 4:
                return 1.8f;
            case 5:
                return 2f;
            default:
                return 1f;
        }
    }
}
