/*
 * Builds the fixed table of world-information records by creating a new list, appending one
 * WorldInformation per id and returning it. Each record gets five constructor arguments: an id, an
 * integer that is zero for most entries, a WorldInformationCategory, a text label and a flag.
 * Categories cover several ids and many labels repeat word for word, so the id is the one value
 * the method checks for uniqueness. Inside the Unity editor it throws if any id appears twice.
 * Nothing is cached or shared, so every call builds new objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Has no fields and no instance members, so callers go through the static method alone and no
/// construction or call order is involved.
/// </summary>
public class WorldInformationFactory
{
    /// <summary>
    /// The caller owns the returned list, and a later call builds a separate one, so changes to one
    /// list do not reach another. The Add calls run in ascending id order, so the list is sorted by
    /// id. The ids have gaps, though: 70, 141 to 199, 203 to 999 and 1071 to 1999 are absent. A
    /// list position therefore cannot stand in for an id; for example, id 1000 sits at index 212.
    /// </summary>
    public static List<WorldInformation> CreateWorldInformation()
    {
        // Starts empty and grows as the Add calls run; 240 entries are added in total before the
        // return.
        var worldInformationToReturn = new List<WorldInformation>();

        // 0 - 999
        worldInformationToReturn.Add(new WorldInformation(1, 0, WorldInformationCategory.CollectBloodInAvanQuest, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(2, 0, WorldInformationCategory.CollectBloodInAvanQuest, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(3, 0, WorldInformationCategory.CollectBloodInAvanQuest, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(4, 0, WorldInformationCategory.CollectBloodInAvanQuest, string.Empty, false));
        // Id 5 is the only entry in its category, so filtering by that category yields exactly one
        // record.
        worldInformationToReturn.Add(new WorldInformation(5, 0, WorldInformationCategory.SokriatiesInformation, string.Empty, false));

        // Ids 6 to 9 share one category, so filtering the list by
        // WorldInformationCategory.Medallion yields four records, in the order 6, 7, 8, 9.
        worldInformationToReturn.Add(new WorldInformation(6, 0, WorldInformationCategory.Medallion, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(7, 0, WorldInformationCategory.Medallion, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(8, 0, WorldInformationCategory.Medallion, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(9, 0, WorldInformationCategory.Medallion, string.Empty, false));

        // CollectWood covers ids 10 to 22 and then 25 to 27, so filtering by it yields 16 records
        // with a gap where ids 23 and 24 carry other categories. Category order in the list does
        // not follow the id blocks.
        worldInformationToReturn.Add(new WorldInformation(10, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(11, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(12, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(13, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(14, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(15, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(16, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(17, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(18, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(19, 0, WorldInformationCategory.CollectWood, string.Empty, false));

        worldInformationToReturn.Add(new WorldInformation(20, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(21, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(22, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        // Ids 23 and 24 each have a single-entry category of their own, placed inside the
        // CollectWood run. Moving them would not change which ids count as CollectWood.
        worldInformationToReturn.Add(new WorldInformation(23, 0, WorldInformationCategory.ShowWay, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(24, 0, WorldInformationCategory.AskedPetyrAboutEyeLess, string.Empty, false));

        // Resumes CollectWood after the two single entries, making up the last three of its 16
        // ids.
        worldInformationToReturn.Add(new WorldInformation(25, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(26, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        worldInformationToReturn.Add(new WorldInformation(27, 0, WorldInformationCategory.CollectWood, string.Empty, false));
        
        // Ids 28 to 32 are the first entries with a true flag and the first with text labels. Ids
        // 28, 29 and 30 are also the only entries before the Kamengrad block with a non-zero
        // second argument: 33, 33 and 34. All three KilledSpiritBrothers entries share one label,
        // so that label maps to three ids rather than one.
        worldInformationToReturn.Add(new WorldInformation(28, 33, WorldInformationCategory.KilledSpiritBrothers, "Achivement 1 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(29, 33, WorldInformationCategory.KilledSpiritBrothers, "Achivement 1 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(30, 34, WorldInformationCategory.KilledSpiritBrothers, "Achivement 1 Non-Wild", true));
        // Ids 31 and 32 each have a category of their own. Their labels continue the numbered
        // Non-Wild series with 2 and 3, and the series resumes at id 81 with 4.
        worldInformationToReturn.Add(new WorldInformation(31, 0, WorldInformationCategory.FourSealsDone, "Achivement 2 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(32, 0, WorldInformationCategory.HunterKiller, "Achivement 3 Non-Wild", true));

        // Kamengrad Ruins
        worldInformationToReturn.Add(new WorldInformation(33, 15, WorldInformationCategory.KamengradRuins, "Pool of Blood", false));
        // Ids 34 and 35 share the same label and second argument, so only the id separates them.
        // The same holds for ids 37, 38 and 39 below.
        worldInformationToReturn.Add(new WorldInformation(34, 20, WorldInformationCategory.KamengradRuins, "Info from someone living close", false));
        worldInformationToReturn.Add(new WorldInformation(35, 20, WorldInformationCategory.KamengradRuins, "Info from someone living close", false));
        worldInformationToReturn.Add(new WorldInformation(36, 30, WorldInformationCategory.KamengradRuins, "Stone that calls forth a creatue", false));
        worldInformationToReturn.Add(new WorldInformation(37, 15, WorldInformationCategory.KamengradRuins, "Inscriptions", false));
        worldInformationToReturn.Add(new WorldInformation(38, 15, WorldInformationCategory.KamengradRuins, "Inscriptions", false));
        worldInformationToReturn.Add(new WorldInformation(39, 15, WorldInformationCategory.KamengradRuins, "Inscriptions", false));
        worldInformationToReturn.Add(new WorldInformation(40, 20, WorldInformationCategory.KamengradRuins, "Wagon person", false));
        worldInformationToReturn.Add(new WorldInformation(41, 15, WorldInformationCategory.KamengradRuins, "Weapon", false));
        worldInformationToReturn.Add(new WorldInformation(42, 40, WorldInformationCategory.KamengradRuins, "Scriptures that needs to be deciphered", false));
        worldInformationToReturn.Add(new WorldInformation(43, 40, WorldInformationCategory.KamengradRuins, "4 Pillars that can be turned", false));

        // The four KamengradRuinsStatue entries carry a direction word as their label and a true
        // flag. They are the only true-flag entries whose label is not an achievement text or
        // TalismanInPocket.
        worldInformationToReturn.Add(new WorldInformation(44, 0, WorldInformationCategory.KamengradRuinsStatue, "Left", true));
        worldInformationToReturn.Add(new WorldInformation(45, 0, WorldInformationCategory.KamengradRuinsStatue, "Top", true));
        worldInformationToReturn.Add(new WorldInformation(46, 0, WorldInformationCategory.KamengradRuinsStatue, "Right", true));
        worldInformationToReturn.Add(new WorldInformation(47, 0, WorldInformationCategory.KamengradRuinsStatue, "Down", true));

        // The labels here are the strings "1", "2" and "3", not integers, so any comparison on
        // them is a text comparison.
        worldInformationToReturn.Add(new WorldInformation(48, 0, WorldInformationCategory.RitualGatherWoodlandMarket, "1", false));
        worldInformationToReturn.Add(new WorldInformation(49, 0, WorldInformationCategory.RitualGatherWoodlandMarket, "2", false));
        worldInformationToReturn.Add(new WorldInformation(50, 0, WorldInformationCategory.RitualGatherWoodlandMarket, "3", false));

        // Ids 51 to 54 share a category but each has its own sentence as label, so here the label
        // alone tells the entries apart.
        worldInformationToReturn.Add(new WorldInformation(51, 0, WorldInformationCategory.GettingApproval, "Found red mushrooms", false));
        worldInformationToReturn.Add(new WorldInformation(52, 0, WorldInformationCategory.GettingApproval, "Is looking for mushrooms", false));
        worldInformationToReturn.Add(new WorldInformation(53, 0, WorldInformationCategory.GettingApproval, "Is looking for gang", false));
        worldInformationToReturn.Add(new WorldInformation(54, 0, WorldInformationCategory.GettingApproval, "won against gang", false));

        // Each label's trailing digit equals the id minus 54, so id 57 gets "wmarmysupplies3".
        worldInformationToReturn.Add(new WorldInformation(55, 0, WorldInformationCategory.WMArmySupplies, "wmarmysupplies1", false));
        worldInformationToReturn.Add(new WorldInformation(56, 0, WorldInformationCategory.WMArmySupplies, "wmarmysupplies2", false));
        worldInformationToReturn.Add(new WorldInformation(57, 0, WorldInformationCategory.WMArmySupplies, "wmarmysupplies3", false));
        worldInformationToReturn.Add(new WorldInformation(58, 0, WorldInformationCategory.WMArmySupplies, "wmarmysupplies4", false));
        worldInformationToReturn.Add(new WorldInformation(59, 0, WorldInformationCategory.WMArmySupplies, "wmarmysupplies5", false));

        // Ten entries, ids 60 to 69, whose label suffix equals the id minus 59; for example, id 64
        // carries "RecruitForWar5" and id 69 carries "RecruitForWar10".
        worldInformationToReturn.Add(new WorldInformation(60, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar1", false));
        worldInformationToReturn.Add(new WorldInformation(61, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar2", false));
        worldInformationToReturn.Add(new WorldInformation(62, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar3", false));
        worldInformationToReturn.Add(new WorldInformation(63, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar4", false));
        worldInformationToReturn.Add(new WorldInformation(64, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar5", false));
        worldInformationToReturn.Add(new WorldInformation(65, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar6", false));
        worldInformationToReturn.Add(new WorldInformation(66, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar7", false));
        worldInformationToReturn.Add(new WorldInformation(67, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar8", false));
        worldInformationToReturn.Add(new WorldInformation(68, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar9", false));
        worldInformationToReturn.Add(new WorldInformation(69, 0, WorldInformationCategory.RecruitForWar, "RecruitForWar10", false));

        // No entry uses id 70, so a search for that id finds nothing. Ids 71 and 72 each have a
        // category of their own.
        worldInformationToReturn.Add(new WorldInformation(71, 0, WorldInformationCategory.AskSon, "HaveAskedSon", false));
        worldInformationToReturn.Add(new WorldInformation(72, 0, WorldInformationCategory.AdventureKiller, "AdventureKillerAmbushed", false));

        // RainStones uses ids 73 to 76 with label suffix equal to id minus 72. RainStonesBlood
        // below uses ids 77 to 80 with suffix equal to id minus 76, so both sets number their
        // labels 1 to 4.
        worldInformationToReturn.Add(new WorldInformation(73, 0, WorldInformationCategory.RainStones, "RainStone1", false));
        worldInformationToReturn.Add(new WorldInformation(74, 0, WorldInformationCategory.RainStones, "RainStone2", false));
        worldInformationToReturn.Add(new WorldInformation(75, 0, WorldInformationCategory.RainStones, "RainStone3", false));
        worldInformationToReturn.Add(new WorldInformation(76, 0, WorldInformationCategory.RainStones, "RainStone4", false));

        worldInformationToReturn.Add(new WorldInformation(77, 0, WorldInformationCategory.RainStonesBlood, "RainStoneBlood1", false));
        worldInformationToReturn.Add(new WorldInformation(78, 0, WorldInformationCategory.RainStonesBlood, "RainStoneBlood2", false));
        worldInformationToReturn.Add(new WorldInformation(79, 0, WorldInformationCategory.RainStonesBlood, "RainStoneBlood3", false));
        worldInformationToReturn.Add(new WorldInformation(80, 0, WorldInformationCategory.RainStonesBlood, "RainStoneBlood4", false));

        // Ids 81 to 85 finish the Non-Wild labels 4 through 8, each with its own category and a
        // true flag. Taken with ids 28 to 32, the Non-Wild labels 1 to 8 span two separate id
        // ranges.
        worldInformationToReturn.Add(new WorldInformation(81, 0, WorldInformationCategory.RatTree, "Achivement 4 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(82, 0, WorldInformationCategory.WatcherOfValley, "Achivement 5 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(83, 0, WorldInformationCategory.KockaburraCaves, "Achivement 6 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(84, 0, WorldInformationCategory.DeathsAdvocate, "Achivement 7 Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(85, 0, WorldInformationCategory.BridgeTroll, "Achivement 8 Non-Wild", true));

        // Ids 86 to 93 carry the Wild labels 1 through 8, one category per id, all with a true
        // flag.
        worldInformationToReturn.Add(new WorldInformation(86, 0, WorldInformationCategory.MotherOfWolves, "Achivement 1 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(87, 0, WorldInformationCategory.WispInRuins, "Achivement 2 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(88, 0, WorldInformationCategory.SwampVillageMonster, "Achivement 3 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(89, 0, WorldInformationCategory.SwampMonster, "Achivement 4 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(90, 0, WorldInformationCategory.KamengradRuinsMonster, "Achivement 5 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(91, 0, WorldInformationCategory.WoodSouthEastMonster, "Achivement 6 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(92, 0, WorldInformationCategory.AngelCementaryMonster, "Achivement 7 Wild", true));
        worldInformationToReturn.Add(new WorldInformation(93, 0, WorldInformationCategory.Riddlemonster, "Achivement 8 Wild", true));

        // Ids 94 to 96 close the run of true-flag entries that began at id 81.
        worldInformationToReturn.Add(new WorldInformation(94, 0, WorldInformationCategory.NonWildBoss, "Achivement Boss Non-Wild", true));
        worldInformationToReturn.Add(new WorldInformation(95, 0, WorldInformationCategory.WildBoss, "Achivement Boss Wild", true));
        worldInformationToReturn.Add(new WorldInformation(96, 0, WorldInformationCategory.BossOfBosses, "Achivement Super Boss", true));

        // Id 97 has a false flag and id 98 a true one. The full set of true-flag entries is ids 28
        // to 32, 44 to 47, 81 to 96 and 98; every other entry is false.
        worldInformationToReturn.Add(new WorldInformation(97, 0, WorldInformationCategory.AendiseaFire, "Aendisea Fire", false));
        worldInformationToReturn.Add(new WorldInformation(98, 0, WorldInformationCategory.TalismanInPocket, "TalismanInPocket", true));
        // Ids 99 to 102 are identical except for the id. The same is true of ids 103 to 105, 106
        // to 120 and several groups below, so matching entries by category, label or flag instead
        // of id would treat each group as one.
        worldInformationToReturn.Add(new WorldInformation(99, 0, WorldInformationCategory.VampireHunterOnRoad, "VampireHunterOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(100, 0, WorldInformationCategory.VampireHunterOnRoad, "VampireHunterOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(101, 0, WorldInformationCategory.VampireHunterOnRoad, "VampireHunterOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(102, 0, WorldInformationCategory.VampireHunterOnRoad, "VampireHunterOnRoad", false));

        worldInformationToReturn.Add(new WorldInformation(103, 0, WorldInformationCategory.BanditsOnRoad, "BanditsOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(104, 0, WorldInformationCategory.BanditsOnRoad, "BanditsOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(105, 0, WorldInformationCategory.BanditsOnRoad, "BanditsOnRoad", false));

        // FindBarrels takes fifteen ids, 106 to 120, all with the same label, second argument and
        // flag.
        worldInformationToReturn.Add(new WorldInformation(106, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(107, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(108, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(109, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(110, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(111, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(112, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(113, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(114, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(115, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(116, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(117, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(118, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(119, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));
        worldInformationToReturn.Add(new WorldInformation(120, 0, WorldInformationCategory.FindBarrels, "crab sticks", false));

        // Five identical FlowersOnGrave entries take ids 121 to 125.
        worldInformationToReturn.Add(new WorldInformation(121, 0, WorldInformationCategory.FlowersOnGrave, "FlowersOnGrave", false));
        worldInformationToReturn.Add(new WorldInformation(122, 0, WorldInformationCategory.FlowersOnGrave, "FlowersOnGrave", false));
        worldInformationToReturn.Add(new WorldInformation(123, 0, WorldInformationCategory.FlowersOnGrave, "FlowersOnGrave", false));
        worldInformationToReturn.Add(new WorldInformation(124, 0, WorldInformationCategory.FlowersOnGrave, "FlowersOnGrave", false));
        worldInformationToReturn.Add(new WorldInformation(125, 0, WorldInformationCategory.FlowersOnGrave, "FlowersOnGrave", false));

        // Ids 126 and 127 are each the only entry of their category.
        worldInformationToReturn.Add(new WorldInformation(126, 0, WorldInformationCategory.UsedCompassMagnet, "UsedCompassMagnet", false));

        worldInformationToReturn.Add(new WorldInformation(127, 0, WorldInformationCategory.CultPerson, "CultPerson", false));

        // Four identical GarlicOnRoad entries take ids 128 to 131.
        worldInformationToReturn.Add(new WorldInformation(128, 0, WorldInformationCategory.GarlicOnRoad, "GarlicOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(129, 0, WorldInformationCategory.GarlicOnRoad, "GarlicOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(130, 0, WorldInformationCategory.GarlicOnRoad, "GarlicOnRoad", false));
        worldInformationToReturn.Add(new WorldInformation(131, 0, WorldInformationCategory.GarlicOnRoad, "GarlicOnRoad", false));

        // Id 132 is the only WeepingAngel entry.
        worldInformationToReturn.Add(new WorldInformation(132, 0, WorldInformationCategory.WeepingAngel, "WeepingAngel", false));

        // Four identical OakHealingBushes entries take ids 133 to 136.
        worldInformationToReturn.Add(new WorldInformation(133, 0, WorldInformationCategory.OakHealingBushes, "OakHealingBushes", false));
        worldInformationToReturn.Add(new WorldInformation(134, 0, WorldInformationCategory.OakHealingBushes, "OakHealingBushes", false));
        worldInformationToReturn.Add(new WorldInformation(135, 0, WorldInformationCategory.OakHealingBushes, "OakHealingBushes", false));
        worldInformationToReturn.Add(new WorldInformation(136, 0, WorldInformationCategory.OakHealingBushes, "OakHealingBushes", false));

        // The two entries in this category differ only in id and in their one-word labels.
        worldInformationToReturn.Add(new WorldInformation(137, 0, WorldInformationCategory.Gustav, "Hello", false));
        worldInformationToReturn.Add(new WorldInformation(138, 0, WorldInformationCategory.Gustav, "Pissed", false));

        // Id 140 is the highest id below 200; ids 141 to 199 are not used.
        worldInformationToReturn.Add(new WorldInformation(139, 0, WorldInformationCategory.AvanHutPerson, "AvanHutPerson", false));
        worldInformationToReturn.Add(new WorldInformation(140, 0, WorldInformationCategory.WarnAvanForest, "AvanForestWarning", false));

        // 200 - 999
        worldInformationToReturn.Add(new WorldInformation(200, 0, WorldInformationCategory.Farseer, "First Farseer", false));
        worldInformationToReturn.Add(new WorldInformation(201, 0, WorldInformationCategory.Farseer, "Second Farseer", false));
        worldInformationToReturn.Add(new WorldInformation(202, 0, WorldInformationCategory.Farseer, "Third Farseer", false));

        // TreasureChest takes 71 ids, 1000 to 1070, and every entry has the same label, zero
        // second argument and false flag. The blank lines every ten ids only group the calls
        // visually.
        worldInformationToReturn.Add(new WorldInformation(1000, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1001, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1002, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1003, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1004, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1005, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1006, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1007, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1008, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1009, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1010, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1011, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1012, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1013, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1014, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1015, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1016, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1017, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1018, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1019, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1020, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1021, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1022, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1023, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1024, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1025, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1026, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1027, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1028, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1029, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1030, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1031, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1032, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1033, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1034, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1035, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1036, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1037, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1038, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1039, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1040, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1041, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1042, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1043, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1044, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1045, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1046, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1047, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1048, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1049, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1050, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1051, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1052, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1053, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1054, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1055, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1056, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1057, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1058, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1059, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1060, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        worldInformationToReturn.Add(new WorldInformation(1061, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1062, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1063, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1064, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1065, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1066, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1067, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1068, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1069, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));
        worldInformationToReturn.Add(new WorldInformation(1070, 0, WorldInformationCategory.TreasureChest, "TrearueChest", false));

        // DarkShardChest takes 27 ids, 2000 to 2026, again with identical label, second argument
        // and flag, and closes the table.
        worldInformationToReturn.Add(new WorldInformation(2000, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2001, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2002, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2003, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2004, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2005, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2006, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2007, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2008, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2009, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));

        worldInformationToReturn.Add(new WorldInformation(2010, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2011, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2012, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2013, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2014, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2015, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2016, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2017, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2018, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2019, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));

        worldInformationToReturn.Add(new WorldInformation(2020, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2021, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2022, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2023, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2024, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2025, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));
        worldInformationToReturn.Add(new WorldInformation(2026, 0, WorldInformationCategory.DarkShardChest, "DarkShardChest", false));

        // Application.isEditor is true only when running inside the Unity editor, so a player
        // build returns the list without this check.
        if (Application.isEditor)
        {
            // GroupBy puts all entries sharing an Id into one group, and Select keeps the first of
            // each, so the count equals the number of distinct ids. For example, with the 240
            // entries above and 240 distinct ids, the counts match. An added second entry with id
            // 2026 would give 241 entries but 240 groups.
            var test = worldInformationToReturn.GroupBy(p => p.Id).Select(z => z.First()).ToList();
            
            if (test.Count != worldInformationToReturn.Count)
            {
                // Thrown before the return, so the caller gets no list at all. The message does
                // not name the repeated id; finding it means searching the table for the id that
                // appears twice.
                throw new System.Exception("Duplicates ids");
            }
        }

        // Returns the same list instance built above. In the editor this happens only after the
        // duplicate check has passed.
        return worldInformationToReturn;
    }
}
