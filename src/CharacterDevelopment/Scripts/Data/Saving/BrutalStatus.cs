/*
 * Holds the saved state of the daily brutal challenge: the kill streak, whether today's monster is
 * dead, the streak value at which the next reward is due, the day the monster was rolled, and the
 * chosen enemy id, display name and fight area. GenerateNewDailyBrutal rolls a monster preset and
 * an area from preset lists that are rebuilt on every call. GetDescription later turns the stored
 * area id back into its display name through the same area list. Combat code matches enemies with
 * IsDailyBrutalMonster, a kill is recorded with WonAgainstDailyBrutal, and the streak becomes a
 * repeating 1 to 7 cycle for the XP bonus.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class BrutalStatus
{
    /// <summary>
    /// Pairs a fight area id with the text shown to the player as where the monster was last seen.
    /// </summary>
    private class FightAreaPreset
    {
        public DynamicFightAreaId AreaId;
        public string Name;

        public FightAreaPreset(DynamicFightAreaId id, string name)
        {
            Name = name;
            AreaId = id;
        }
    }

    /// <summary>
    /// Pairs an enemy type with the names it may be given; the constructor replaces the
    /// initializer's empty list, so potentialNames holds exactly the names passed in.
    /// </summary>
    private class MonsterPreset
    {
        public EnemyEnum Id;
        public List<string> potentialNames = new List<string>();

        public MonsterPreset(EnemyEnum id, params string[] names)
        {
            Id = id;
            potentialNames = names.ToList();
        }
    }

    /// <summary>
    /// Count of consecutive days the daily monster was killed; each WonAgainstDailyBrutal call adds
    /// one.
    /// </summary>
    public ObscuredInt CurrentStreak { get; set; }
    public ObscuredBool HasKilledDailyMonster { get; set; }
    /// <summary>
    /// Streak value at which the next chest reward is due, stepped in sevens by the manager.
    /// </summary>
    public ObscuredInt CollectRewardAt { get; set; }
    /// <summary>
    /// Day value the current monster was rolled for, compared against the current day to detect a
    /// new day.
    /// </summary>
    public ObscuredInt DayForBrutalMonster;
    /// <summary>
    /// Holds the int value of an EnemyEnum member; 0 is read by IsDailyBrutalMonster as no monster
    /// set.
    /// </summary>
    public ObscuredInt DailyMonsterId { get; set; }
    /// <summary>
    /// Stays empty until GenerateNewDailyBrutal picks one of the preset's names.
    /// </summary>
    public string NameDailyMonster = string.Empty;
    public DynamicFightAreaId FightAreaDailyMonster { get; set; }

    internal string GetDescription()
    {
        // Once the monster is killed, the text no longer shows the monster or its area.
        if (HasKilledDailyMonster)
        {
            return "You have already killed the Daily Brutal! Come back tomorrow.";
        }

        // Example: name "Bog Dweller" in area Borewood gives the name, a blank line, then "Last
        // seen:" and "Borewood" on their own lines.
        return NameDailyMonster + "\n\nLast seen:\n" + GetPlaceDescription();
    }

    internal void GenerateNewDailyBrutal()
    {
        // Monster and area are rolled independently, so any monster can be paired with any area.
        var monster = GetMonsterPreset();
        var fightArea = GetFightAreaPresetPreset();

        FightAreaDailyMonster = fightArea.AreaId;
        // The double cast stores the enum's underlying int in the obscured type, which matches the
        // int comparison in IsDailyBrutalMonster.
        DailyMonsterId = (ObscuredInt)(int)monster.Id;
        // Every preset listed here has a single name, so the pick returns that name.
        NameDailyMonster = monster.potentialNames.GetRandomFromList();
    }

    private string GetPlaceDescription()
    {
        // The area list is rebuilt for this lookup; a stored id with no matching preset gives
        // "Unknown".
        var foundPlace = GetFightAreaPrestes().Where(x => x.AreaId == FightAreaDailyMonster).FirstOrDefault();
        if (foundPlace == null)
            return "Unknown";

        return foundPlace.Name;
    }

    /// <summary>
    /// Builds a new list of 27 area presets on each call; no id appears twice, so FirstOrDefault in
    /// GetPlaceDescription finds at most one match.
    /// </summary>
    List<FightAreaPreset> GetFightAreaPrestes()
    {
        var fightAreaPrestes = new List<FightAreaPreset>();

        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.AvanNorth, "Forest North of Avan"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.AvanSouthEast, "Forest South East of Avan"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.AvanWest, "Forest West of Avan"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.LonelyMansTavernValley, "East of Lonely Mans Tavern"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.FightAreaNorthKaarjaBattleGround, "North Kaarja Battleground"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.BlueRatFightArea, "In Avan, fighting a blue rat"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.NorthValleyOfTheLostFightArea, "The forest surrounding Yesildale"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.SouthValleyOfTheLostFightArea, "The forest south of The Ruins of Aendisea"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.KamengradRuins, "Kamengrad Ruins"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.SwampVillageArea, "Niwokee"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.TheRuinsofAendiseaFightArea, "The Ruins of Aendisea"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.KamengradForest, "Forest around Kamengrad"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.DrearyMire, "The Dreary Mire"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.Troldeskoven, "Troldeskoven"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.AngelFallsCementary, "Angel Falls Cemetery"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.Borewood, "Borewood"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.SwampSouthEH, "Grassy area north of Nyssa's Lake"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.SwampEastOfAvan, "Swamp east of Avan"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.PaddockVillage, "Paddock Village"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.FightAreaNorthKaarja, "Forest around North Kaarja"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.DeathsValleyNorthSwamp, "North swamp of the two swamps beside The Ruins of Aendisea"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.DeathsValleySouthSwamp, "South swamp of the two swamps beside The Ruins of Aendisea"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.BetweenPaddockVillageAndWoodlandMarket, "The area with stumps east of Paddock Village"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.HuntersLakeFightArea, "Hunter's Lake"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.AroundWoodlandMarket, "Area around Woodland Market"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.LakeOfNyssaFightArea, "Lake of Nyssa"));
        fightAreaPrestes.Add(new FightAreaPreset(DynamicFightAreaId.NorthofFallenAngelCementary, "Forest north of Angel Falls Cemetary"));
        return fightAreaPrestes;
    }

    /// <summary>
    /// Picks one entry of the area list through the GetRandomFromList helper.
    /// </summary>
    private FightAreaPreset GetFightAreaPresetPreset()
    {
        var list = GetFightAreaPrestes();
        return list.GetRandomFromList();
    }


    private MonsterPreset GetMonsterPreset()
    {
        var monsterPresets = GetMonsterPresetsList();
        return monsterPresets.GetRandomFromList();
    }

    /// <summary>
    /// Zero means no monster has been rolled, so no enemy matches, even one whose enum value is 0.
    /// </summary>
    public bool IsDailyBrutalMonster(EnemyEnum id)
    {
        if (DailyMonsterId == 0)
            return false;
        return DailyMonsterId == (int)id;
    }

    /// <summary>
    /// Maps the streak onto a repeating 1 to 7 cycle: streak 1 gives 1, 7 gives 7, 8 gives 1 again,
    /// 14 gives 7; a streak of 0 gives 0, and so does a negative streak, because its remainder
    /// matches no branch.
    /// </summary>
    public int GetDailyBrutalStreakModifier()
    {
        var mod = 0;
        if (CurrentStreak == 0)
        {
            return 0;
        }

        if (CurrentStreak % 7 == 1)
        {
            mod = 1;
        }
        else if (CurrentStreak % 7 == 2)
        {
            mod = 2;
        }
        else if (CurrentStreak % 7 == 3)
        {
            mod = 3;
        }
        else if (CurrentStreak % 7 == 4)
        {
            mod = 4;
        }
        else if (CurrentStreak % 7 == 5)
        {
            mod = 5;
        }
        else if (CurrentStreak % 7 == 6)
        {
            mod = 6;
        }
        else if (CurrentStreak % 7 == 0)
        {
            mod = 7;
        }
        return mod;
    }

    /// <summary>
    /// The bonus is the cycle position times the per-streak constant, except at streak 0 and on the
    /// seventh day of each cycle, which give nothing. Example: streak 10 gives modifier 3 and so
    /// three times the constant, while streak 14 gives modifier 7 and a bonus of 0.
    /// </summary>
    public int GetDailyBrutalBonus()
    {
        int streakmod = GetDailyBrutalStreakModifier();

        if (streakmod == 0 || streakmod == 7)
        {
            return 0;
        }

        return streakmod * (int)GameConstants.DailyBrutalXpBonusPerStreak;
    }

    /// <summary>
    /// Sets the kill flag, which switches GetDescription to its already-killed text, then extends
    /// the streak and queues a HUD notice. The flag is not checked first, so each call adds one to
    /// the streak.
    /// </summary>
    public void WonAgainstDailyBrutal()
    {
        HasKilledDailyMonster = true;
        CurrentStreak++;
        MonoSingleton<HUDMessageQueue>.Instance.AddMessage(
            "Daily Brutal Killed!",
            HudMessageType.DailyBrutal);
    }

    /// <summary>
    /// Builds the monster pool again on each call, so the quest check uses the quest state at the
    /// moment of generation. The two DB_GARLIC presets join only after TheCult quest is finished,
    /// which gives 31 presets instead of 29.
    /// </summary>
    private List<MonsterPreset> GetMonsterPresetsList()
    {
        var presets = new List<MonsterPreset>();

        presets.Add(new MonsterPreset(EnemyEnum.DB_ABYSS_BEING, "Void Knight"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_BEAST01, "Flesh Eater"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_BEAST02, "Beast of The Shadows"));
        if (Singleton<QuestManager>.Instance.GetQuest(QuestId.TheCult).IsFinished())
        {
            presets.Add(new MonsterPreset(EnemyEnum.DB_GARLIC_MAN, "Hans the Horrible"));
            presets.Add(new MonsterPreset(EnemyEnum.DB_GARLIC_WOMAN, "Greta The Gruesome"));
        }

        presets.Add(new MonsterPreset(EnemyEnum.DB_HOODEDFIGURE_01, "Night Stalker"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_HOODEDFIGURE_02, "Chat Overlord"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_HUNGRY_PEASANT_01, "Insurgence Leader"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_HUNGRY_PEASANT_02, "Crops Captain"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_RAT_01, "Ratt the Rat"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_RESFIGHTER_01, "Rob the Robber"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_RESFIGHTER_02, "The Backstabber"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_RESFIGHTER_03, "Lord of Thieves"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_RUINS_KEEPER, "Lost Keeper"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SKINWALKER_01, "Eater of Skin"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SKINWALKER_02, "Hacxic The Foul"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SKINWALKER_03, "Korach The Smelly"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SOLDIER_01, "Bruce"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SPIRIT_01, "Spirit of The Damned"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SPIRIT_02, "Dream Stalker"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_STONE_GUARDIAN, "Guardian of Stone"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SWAMP_WARRIOR_1, "Bog Dweller"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SWAMP_WARRIOR_2, "Swampsach"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_SWAMP_WARRIOR_3, "King of Mud"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_TRICKSTER, "Trickster"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_TROLL_01, "Troll Commander"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_TROLL_02, "Hulacks The Even Uglier"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_TROLL_03, "Father of Gnomes"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_VAMPIRE_HUNTER_01, "King's Huntsman"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_VAMPIRE_HUNTER_02, "Throat Cutter"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_VAMPIRE_HUNTER_03, "The Trapper"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_WILDBOAR, "Boargas"));
        presets.Add(new MonsterPreset(EnemyEnum.DB_WOLF, "Flubbermallows"));

        return presets;
    }
}
