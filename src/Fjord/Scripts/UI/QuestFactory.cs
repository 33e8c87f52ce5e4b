/*
 * Builds the game's whole quest catalogue in memory and returns it as one list. CreateQuests makes
 * each Quest and fills it with QuestSegment objects in the order they are passed to
 * AddQuestSegment. It fills each segment's parts list with talk, kill, travel, pillar,
 * information-gather and world-event parts, which come from the small static helpers at the
 * bottom. Each helper builds the part, passes gold and xp to SetGoldAndXp with gold first, and
 * stores the translation id; the kill helpers all go through one list-based overload, which also
 * drops NoneImportant from the talk-after-fight list. When running inside the Unity editor, the
 * finished list is checked for repeated quest ids and repeated part ids before it is returned, so
 * both kinds of id must stay unique across the whole catalogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

    /// <summary>
    /// Static factory with no fields. Every call to CreateQuests builds fresh Quest, QuestSegment
    /// and part objects, so two calls never share a part instance and nothing carries over between
    /// calls.
    /// </summary>
    public class QuestFactory
    {
        /// <summary>
        /// Builds each quest in the same steps: create the Quest, create its segments, add parts to
        /// each segment's parts list, then call AddQuestSegment in the order the segments should
        /// run. The numbers in the variable names do not set the order; only the sequence of
        /// AddQuestSegment calls does. The order of the returned list comes from the result.Add
        /// calls, which mostly happen in one block near the end rather than where each quest is
        /// declared.
        /// </summary>
        public static List<Quest> CreateQuests()
        {
            // Quests are stored by reference. A quest can be added here and still receive segments
            // afterwards, and a quest built early can be added late, as happens with thirst.
            var result = new List<Quest>();

            // Each of the six opening segments holds a single part, so this chain runs strictly
            // one step after another, with no parallel parts to finish within a segment.
            var thirst_questSegment1 = new QuestSegment();
            // Positional trace: the talker is CaptainAngmar, the fourth argument null fills the
            // talk helper's list slot, then xp 0, gold 0, missingMapMarkfer false and translation
            // id 3575.
            thirst_questSegment1.parts.Add(GetTalkQuestPart(100, "Talk to Captain Angmar.", WorldObjectId.CaptainAngmar, null, 0, 0, false, 3575));
            var thirst_questSegment2 = new QuestSegment();
            // This call matches the overload that takes one EnemyEnum and one WorldObjectId. That
            // overload wraps CaptainAngmar into a one-element list, which passes the NoneImportant
            // filter, so this kill part ends up with a talk-after-fight list of [CaptainAngmar].
            // The count to kill is 1.
            thirst_questSegment2.parts.Add(GetKillQuestPart(101, "Talk to Captain Angmar.", EnemyEnum.STARTINGRAT, 1, WorldObjectId.CaptainAngmar, 0, 0, false, 3575));
            var thirst_questSegment3 = new QuestSegment();
            thirst_questSegment3.parts.Add(GetTalkQuestPart(102, "Follow the road outside the Village, past the weapon stand, and find Sava Savanovic. He can heal your rat wound.", WorldObjectId.FirstSava, null, 0, 0, false, 3576));
            var thirst_questSegment4 = new QuestSegment();
            // Named arguments skip the talk-after slot and the rewards. The talk-after default
            // NoneImportant becomes [NoneImportant] and is then filtered to an empty list, and xp
            // and gold stay 0.
            thirst_questSegment4.parts.Add(GetKillQuestPart(103, "Go west from Sava and find the mushrooms. Interact with them to bring forth the beast to kill.", EnemyEnum.BEAST_SAVAQUEST, 1, missingMapMarkfer: false, translationId: 3577));
            var thirst_questSegment5 = new QuestSegment();
            // Worked example of the reward order: xpGain 25 and goldGain 35 reach SetGoldAndXp as
            // (35, 25). The helper swaps them to gold-first on purpose, so swapping the positional
            // numbers here would swap the rewards.
            thirst_questSegment5.parts.Add(GetTalkQuestPart(104, "Return to Sava and tell him you killed the beast guarding the mushrooms.", WorldObjectId.FirstSava, null, 25, 35, false, 3578));
            var thirst_questSegment6 = new QuestSegment();
            // Closes the opening chain at the same NPC as the first segment, with no reward; all
            // later thirst segments are appended to this same quest object further down.
            thirst_questSegment6.parts.Add(GetTalkQuestPart(105, "Report back to Captain Angmar at the gates.", WorldObjectId.CaptainAngmar, null, 0, 0, false, 3579));

            // Created here but added to result only after the long becomeVampire chain has been
            // appended at the end of this block. Any code between these points still works on this
            // same object.
            var thirst = new Quest(QuestId.Thirst, "The First Recruit", 3574);
            // HideQuestionMark is set on this quest only; no other quest in this method sets it.
            thirst.HideQuestionMark = true;

            // These six calls fix the start of the segment order for thirst; the becomeVampire
            // segments appended later continue after the sixth one.
            thirst.AddQuestSegment(thirst_questSegment1);
            thirst.AddQuestSegment(thirst_questSegment2);
            thirst.AddQuestSegment(thirst_questSegment3);
            thirst.AddQuestSegment(thirst_questSegment4);
            thirst.AddQuestSegment(thirst_questSegment5);
            thirst.AddQuestSegment(thirst_questSegment6);

            // The quest is created before its segment; that is harmless because AddQuestSegment is
            // only called once the part list is complete.
            var parcelForGrandma = new Quest(QuestId.PackageForGrandma, "The Package", 3580);

            var parcelForGrandma_questSegment1 = new QuestSegment();
            // CanOnlyDoOnePart is set on a segment whose two parts name different NPCs and give
            // different rewards: PackageGuard gives gold 35 and no xp, while DeputyMaria gives xp
            // 8 and gold 25.
            parcelForGrandma_questSegment1.CanOnlyDoOnePart = true;
            // The named goldGain skips xpGain, so this part gets xp 0, gold 35 and
            // missingMapMarkfer true.
            parcelForGrandma_questSegment1.parts.Add(GetTalkQuestPart(150, "Follow the road out of the village and deliver the package to one of the guards past Savas house.", WorldObjectId.PackageGuard, goldGain: 35, missingMapMarkfer: true, translationId: 3581));
            parcelForGrandma_questSegment1.parts.Add(GetTalkQuestPart(151, "Give the package to Deputy Maria.", WorldObjectId.DeputyMaria, null, 8, 25, false, 3582));

            parcelForGrandma.AddQuestSegment(parcelForGrandma_questSegment1);
            // This is the first result.Add call, so this quest is at index 0 of the returned list.
            result.Add(parcelForGrandma);

            // Two segments run one after the other: kill first, then report back to DeputyMaria
            // for xp 15 and gold 40.
            var questForWatcherOne = new Quest(QuestId.KillingSolidersOutsideVampireVillage, "Clearing The Fields", 3583);

            var questForWatcherOne_questSegment1 = new QuestSegment();
            var questForWatcherOne_questSegment2 = new QuestSegment();
            // The count to kill is 2 for HUNGRY_PEASANT_01. There is no talk-after target, so the
            // filtered talk list is empty, and the part gives no reward of its own.
            questForWatcherOne_questSegment1.parts.Add(GetKillQuestPart(152, "Kill 2 Crazy Farmers. They are more common at the farm to the south-west. Follow the road south.", EnemyEnum.HUNGRY_PEASANT_01, 2, translationId: 3584));
            questForWatcherOne_questSegment2.parts.Add(GetTalkQuestPart(153, "Return to deputy Maria", WorldObjectId.DeputyMaria, null, 15, 40, false, 3585));

            questForWatcherOne.AddQuestSegment(questForWatcherOne_questSegment1);
            questForWatcherOne.AddQuestSegment(questForWatcherOne_questSegment2);
            result.Add(questForWatcherOne);

            var questForWatcherTwo = new Quest(QuestId.FindTheBooze, "Gorneval's Favorite", 3586);

            var questForWatcherTwo_questSegment1 = new QuestSegment();
            var questForWatcherTwo_questSegment2 = new QuestSegment();

            // The booze stash is a WorldObjectId used as the talker of a talk part.
            // missingMapMarkfer is passed as true by name, and xp and gold stay 0.
            questForWatcherTwo_questSegment1.parts.Add(GetTalkQuestPart(154, "Find the stash of booze belonging to Old Man Gorvenal. Look south of the village", WorldObjectId.OldManGorvenalBoozeStash, missingMapMarkfer: true, translationId: 3587));
            questForWatcherTwo_questSegment2.parts.Add(GetTalkQuestPart(155, "Return to Old Man Gorvenal", WorldObjectId.OldManGorvenal, null, 10, 30, false, 3588));

            questForWatcherTwo.AddQuestSegment(questForWatcherTwo_questSegment1);
            questForWatcherTwo.AddQuestSegment(questForWatcherTwo_questSegment2);
            result.Add(questForWatcherTwo);

            // There is no separate Quest object for these segments. All becomeVampire segments are
            // appended to thirst, continuing the chain after its sixth segment. Segments 52 to 70,
            // plus 35_2 and 63_2, are declared further down, next to where they are filled.
            var becomeVampire_questSegment1 = new QuestSegment();
            var becomeVampire_questSegment2 = new QuestSegment();
            var becomeVampire_questSegment3 = new QuestSegment();
            var becomeVampire_questSegment4 = new QuestSegment();
            var becomeVampire_questSegment5 = new QuestSegment();
            var becomeVampire_questSegment6 = new QuestSegment();
            var becomeVampire_questSegment7 = new QuestSegment();
            var becomeVampire_questSegment8 = new QuestSegment();
            var becomeVampire_questSegment9 = new QuestSegment();
            var becomeVampire_questSegment10 = new QuestSegment();
            var becomeVampire_questSegment11 = new QuestSegment();
            var becomeVampire_questSegment12 = new QuestSegment();
            var becomeVampire_questSegment13 = new QuestSegment();
            var becomeVampire_questSegment14 = new QuestSegment();
            var becomeVampire_questSegment15 = new QuestSegment();
            var becomeVampire_questSegment16 = new QuestSegment();
            var becomeVampire_questSegment17 = new QuestSegment();
            var becomeVampire_questSegment18 = new QuestSegment();
            var becomeVampire_questSegment19 = new QuestSegment();
            var becomeVampire_questSegment20 = new QuestSegment();
            var becomeVampire_questSegment21 = new QuestSegment();
            var becomeVampire_questSegment22 = new QuestSegment();
            var becomeVampire_questSegment23 = new QuestSegment();
            var becomeVampire_questSegment24 = new QuestSegment();
            var becomeVampire_questSegment25 = new QuestSegment();
            var becomeVampire_questSegment26 = new QuestSegment();
            var becomeVampire_questSegment27 = new QuestSegment();
            var becomeVampire_questSegment28 = new QuestSegment();
            var becomeVampire_questSegment29 = new QuestSegment();
            var becomeVampire_questSegment30 = new QuestSegment();
            var becomeVampire_questSegment31 = new QuestSegment();
            var becomeVampire_questSegment32 = new QuestSegment();
            var becomeVampire_questSegment33 = new QuestSegment();
            var becomeVampire_questSegment34 = new QuestSegment();
            var becomeVampire_questSegment35 = new QuestSegment();
            var becomeVampire_questSegment36 = new QuestSegment();
            var becomeVampire_questSegment37 = new QuestSegment();
            var becomeVampire_questSegment38 = new QuestSegment();
            var becomeVampire_questSegment39 = new QuestSegment();
            var becomeVampire_questSegment40 = new QuestSegment();
            var becomeVampire_questSegment41 = new QuestSegment();
            var becomeVampire_questSegment42 = new QuestSegment();
            var becomeVampire_questSegment43 = new QuestSegment();
            var becomeVampire_questSegment44 = new QuestSegment();
            var becomeVampire_questSegment45 = new QuestSegment();
            var becomeVampire_questSegment46 = new QuestSegment();
            var becomeVampire_questSegment47 = new QuestSegment();
            var becomeVampire_questSegment48 = new QuestSegment();
            var becomeVampire_questSegment49 = new QuestSegment();
            var becomeVampire_questSegment50 = new QuestSegment();
            var becomeVampire_questSegment51 = new QuestSegment();

            // Only translationId is named, so the helper defaults give xp 0, gold 0,
            // missingMapMarkfer false and an empty talk list.
            becomeVampire_questSegment1.parts.Add(GetTalkQuestPart(110, "Drink water from the well.", WorldObjectId.BecomeVampireWell, translationId: 3589));
            becomeVampire_questSegment2.parts.Add(GetTalkQuestPart(111, "Find the source of the scent.", WorldObjectId.FirstBloodBody, translationId: 3590));
            // Travel parts take a WorldPartId instead of a WorldObjectId. With no xp or gold
            // arguments, both rewards stay 0.
            becomeVampire_questSegment3.parts.Add(GetTravelToQuestPart(112, "Travel to Avan.", WorldPartId.Avan, translationId: 3591));
            // Positional trace: xp 45, gold 75, missingMapMarkfer false, translation id 3592.
            becomeVampire_questSegment4.parts.Add(GetTalkQuestPart(113, "Find information about The Witchmasters army passing by Avan.", WorldObjectId.SecondInCommandArchil, null, 45, 75, false, 3592));

            // The segment's own text and questTopTextId sit above four parallel parts. Each fire
            // part gives xp 15 and gold 0, so finishing all four gives 60 xp in total.
            becomeVampire_questSegment5.QuestTextTop = "Walk straight from the fire in center of Avan in each direction and find bonfires to light.";
            becomeVampire_questSegment5.questTopTextId = 3593;
            becomeVampire_questSegment5.parts.Add(GetTalkQuestPart(114, "Light the North Fire.", WorldObjectId.AvanFireNorth, null, 15, 0, false, 3594));
            becomeVampire_questSegment5.parts.Add(GetTalkQuestPart(115, "Light the West Fire.", WorldObjectId.AvanFireWest, null, 15, 0, false, 3595));
            becomeVampire_questSegment5.parts.Add(GetTalkQuestPart(116, "Light the South Fire.", WorldObjectId.AvanFireSouth, null, 15, 0, false, 3596));
            becomeVampire_questSegment5.parts.Add(GetTalkQuestPart(117, "Light the East Fire.", WorldObjectId.AvanFireEast, null, 15, 0, false, 3597));

            becomeVampire_questSegment6.parts.Add(GetTalkQuestPart(118, "Talk to Second-In-Command-Archil again.", WorldObjectId.SecondInCommandArchil, null, 0, 40, false, 3598));
            // The seventh positional argument true sets missingMapMarkfer; xp and gold are both 0.
            becomeVampire_questSegment7.parts.Add(GetTalkQuestPart(119, "Follow the road to the south-east of Avan and investigate why the wagon is late.", WorldObjectId.AvanLostWagon, null, 0, 0, true, 3599));
            becomeVampire_questSegment8.parts.Add(GetTravelToQuestPart(120, "Follow the blood trace from the wagon.", WorldPartId.WestwoodFarm, translationId: 3600));
            // The talk-after target WestwoodFarmWagonAttacker is not NoneImportant, so it stays in
            // the part's WorldObjectWillTalkAfterFight list.
            becomeVampire_questSegment9.parts.Add(GetKillQuestPart(121, "Find the person in Westwood Farm responsible for the wagon attack.", EnemyEnum.HOODEDFIGURE_WESTWOODFARM, 1, WorldObjectId.WestwoodFarmWagonAttacker, translationId: 3601));
            becomeVampire_questSegment10.parts.Add(GetTalkQuestPart(122, "Report back to Second In Command Archil in Avan.", WorldObjectId.SecondInCommandArchil, null, 60, 125, false, 3602));
            becomeVampire_questSegment11.parts.Add(GetTalkQuestPart(123, "Talk to Vaso.", WorldObjectId.Vaso, translationId: 3603));
            becomeVampire_questSegment12.parts.Add(GetTalkQuestPart(124, "Talk to Tsisana The Potion Maker and get the potion that will make you stronger. She owns the potion store.", WorldObjectId.TsisanaThePotionMaker, translationId: 3604));
            // Positional trace for the information-gather helper: category
            // CollectBloodInAvanQuest, requeiredItemWeight 0, requeiredCount 3, xp 50. Segment 13
            // also holds the pillar part below, so it has two parts.
            becomeVampire_questSegment13.parts.Add(GetInformationGatherQuestPart(125, "Drink blood from people at the market.", WorldInformationCategory.CollectBloodInAvanQuest, 0, 3, 50, translationId: 3605));
            // The pillar helper passes the object id before the description to the PillarQuestPart
            // constructor. This is a different order from the other part constructors in this
            // file.
            becomeVampire_questSegment13.parts.Add(GetPillarQuestPart(126, "Go to the sacred bush circle north-east of Avan and stand in the center of it for a couple of seconds. Examine what happens.", WorldObjectId.Pillar1, translationId: 3606));
            // Passing a List<WorldObjectId> selects the overload that takes one enemy and a list.
            // All three HoodedBrotherHood ids pass the NoneImportant filter, so all three end up
            // in the talk-after list, while the count to kill stays 1.
            becomeVampire_questSegment14.parts.Add(GetKillQuestPart(128, "Find the headquarters of the Hooded Brotherhood. Look west of Avan. Kill them all and free Nicholas.", EnemyEnum.HOODEDBROTHERHOODAVAN, 1, new List<WorldObjectId> { WorldObjectId.HoodedBrotherHoodAvan1, WorldObjectId.HoodedBrotherHoodAvan2, WorldObjectId.HoodedBrotherHoodAvan3 }, translationId: 3607));
            becomeVampire_questSegment15.parts.Add(GetTalkQuestPart(129, "Speak to Second-In-Command Archil.", WorldObjectId.SecondInCommandArchil, null, 0, 120, false, 3608));
            // Vaso2 is kept as the single talk-after-fight object for this kill of
            // VAMPIRE_HUNTER_VASO.
            becomeVampire_questSegment16.parts.Add(GetKillQuestPart(130, "Vaso just found a clue about his sons disappearance. Meet him in the graveyard by the church.", EnemyEnum.VAMPIRE_HUNTER_VASO, 1, WorldObjectId.Vaso2, translationId: 3609));
            // Positional xp 320 with gold 0.
            becomeVampire_questSegment17.parts.Add(GetTalkQuestPart(131, "Speak to Tsisana The Potion Maker again. See what information she has.", WorldObjectId.TsisanaThePotionMaker, null, 320, 0, false, 3610));
            // The fourth positional argument of the travel helper is xpGain, so arriving in
            // Kamengrad gives 150 xp and no gold.
            becomeVampire_questSegment18.parts.Add(GetTravelToQuestPart(132, "Journey to the University of Kamengrad to the north-west of Avan. Find Tsisanas friend Professor Ozin.", WorldPartId.Kamengrad, 150, translationId: 3611));
            // Part ids jump from 132 to 500 here; only uniqueness matters, and the editor check at
            // the end enforces it.
            becomeVampire_questSegment19.parts.Add(GetTalkQuestPart(500, "Find Professor Ozin.", WorldObjectId.ProfessorOzin, xpGain: 100, translationId: 3612));
            becomeVampire_questSegment20.parts.Add(GetTalkQuestPart(501, "Go to the Council of Kamengrad.", WorldObjectId.CouncilGuard, translationId: 3613));
            // Id 501100 sits next to 501 in the same segment; both ids have to stay distinct from
            // every other part id in the catalogue, or the editor dictionary check throws.
            becomeVampire_questSegment20.parts.Add(GetPillarQuestPart(501100, "Go to the sacred bush circle just outside Kamengrad and stand in the center of it for a couple of seconds.", WorldObjectId.Pillar2, translationId: 3614));
            becomeVampire_questSegment21.parts.Add(GetTalkQuestPart(502, "Return back to Professor Ozin.", WorldObjectId.ProfessorOzin, xpGain: 100, translationId: 3615));
            becomeVampire_questSegment22.parts.Add(GetTalkQuestPart(503, "Visit the former Council member Jakov.", WorldObjectId.OldmanJakov, translationId: 3616));
            becomeVampire_questSegment23.parts.Add(GetKillQuestPart(504, "Kill 3 Wild Boars in the leaf forest south of Kamengrad and Jakov's cabin.", EnemyEnum.WILDBOAR_WILD_1, 3, missingMapMarkfer: true, translationId: 3617));
            becomeVampire_questSegment24.parts.Add(GetTalkQuestPart(505, "Return to Jakov.", WorldObjectId.OldmanJakov, null, 250, 125, false, 3618));
            // Three parallel approval parts in one segment, each giving xp 300, so 900 xp if all
            // three are done.
            becomeVampire_questSegment25.parts.Add(GetTalkQuestPart(507, "Get the approval from Sibila.", WorldObjectId.Sibila, xpGain: 300, translationId: 3619));
            becomeVampire_questSegment25.parts.Add(GetTalkQuestPart(508, "Get the approval from Barzel.", WorldObjectId.Barzel, xpGain: 300, translationId: 3620));
            becomeVampire_questSegment25.parts.Add(GetTalkQuestPart(509, "Get the approval from Adrijana.", WorldObjectId.Adrijana, xpGain: 300, translationId: 3621));
            // Positional xp 400 with gold 0 for showing the approval to CouncilGuard.
            becomeVampire_questSegment26.parts.Add(GetTalkQuestPart(509100, "Show the approval to the guard outside the council.", WorldObjectId.CouncilGuard, null, 400, 0, false, 3622));
            becomeVampire_questSegment27.parts.Add(GetTalkQuestPart(510, "Go to the Council in Kamengrad.", WorldObjectId.CouncilMemberMarko, translationId: 3623));
            // Positional trace: the 100 lands in requeiredItemWeight, requeiredCount keeps its
            // default 0, and xp and gold are 0. missingMapMarkfer is true by name.
            var becomeVampire_questSegment28_part1 = GetInformationGatherQuestPart(511, "Investigate the Kamengrad Ruins north of Kamengrad for information about The Witchmaster.", WorldInformationCategory.KamengradRuins, 100, missingMapMarkfer: true, translationId: 3624);
            // The information-gather helper has no talk-after parameter, so the list is assigned
            // directly on the returned part. Unlike the kill helper, nothing here filters
            // NoneImportant out.
            becomeVampire_questSegment28_part1.WorldObjectWillTalkAfterFight = new List<WorldObjectId> { WorldObjectId.Serafinox };
            becomeVampire_questSegment28.parts.Add(becomeVampire_questSegment28_part1);
            // This segment holds the investigation part and the return-to-council part together;
            // the return part gives xp 450 and gold 125.
            becomeVampire_questSegment28.parts.Add(GetTalkQuestPart(512, "Return to the Council when the information has been gathered.", WorldObjectId.CouncilMemberMarko, null, 450, 125, false, 3625));
            becomeVampire_questSegment29.parts.Add(GetTravelToQuestPart(513, "Go to the library of Shade and look for the Scrolls of The Abyss.", WorldPartId.LibraryOfShade, translationId: 3626));

            // Segment text and questTopTextId carry the visible wording here. The three parts
            // below have empty descriptions and keep translation id 0, the helper default.
            becomeVampire_questSegment30.QuestTextTop = "Find a way to enter the library building.";
            becomeVampire_questSegment30.questTopTextId = 3627;
            // A kill of one KEEPEROFSHADE with missingMapMarkfer true; the empty talk list comes
            // from the filtered default.
            becomeVampire_questSegment30.parts.Add(GetKillQuestPart(514, string.Empty, EnemyEnum.KEEPEROFSHADE, 1, missingMapMarkfer: true));
            becomeVampire_questSegment30.parts.Add(GetTalkQuestPart(515, string.Empty, WorldObjectId.LibraryGuard1));
            becomeVampire_questSegment30.parts.Add(GetTalkQuestPart(516, string.Empty, WorldObjectId.LibraryGuard2));

            // Positional xp 250 for entering the library, with no gold.
            becomeVampire_questSegment31.parts.Add(GetTalkQuestPart(518, "Enter the library.", WorldObjectId.LibraryEntrance, null, 250, 0, false, 3628));
            becomeVampire_questSegment32.parts.Add(GetTalkQuestPart(519, "Return to the Council in Kamengrad.", WorldObjectId.CouncilMemberTina, null, 500, 150, false, 3629));

            // Segment 33 holds four parts: an information-gather part, a kill part, a talk part,
            // and a hidden kill part, each set up separately below.
            becomeVampire_questSegment33.QuestTextTop = "Gather all ingredients for the ritual.";
            becomeVampire_questSegment33.questTopTextId = 3630;
            // requeiredItemWeight 0, requeiredCount 3 and xp 300 come positionally.
            becomeVampire_questSegment33.parts.Add(GetInformationGatherQuestPart(520, "Find the three shady traders in Woodland Market.", WorldInformationCategory.RitualGatherWoodlandMarket, 0, 3, 300, translationId: 3631));
            // NoneImportant is passed explicitly so that xp 300 can follow positionally. The
            // filter then removes it, leaving an empty talk list.
            becomeVampire_questSegment33.parts.Add(GetKillQuestPart(521, "Kill the sacred rat that has been in The Abyss.", EnemyEnum.RAT_SACREDRAT, 1, WorldObjectId.NoneImportant, 300, 0, false, 3632));
            becomeVampire_questSegment33.parts.Add(GetTalkQuestPart(522, "Travel to Vamp'Ire and get blood from the first creature you drank from.", WorldObjectId.ReturnForFirstBlood, null, 300, 0, false, 3633));
            // Kept in a variable so a flag can be set before it joins the segment. Its description
            // is empty, and its translation id is the default 0.
            var becomeVampire_questSegment33_part4 = GetKillQuestPart(522100, string.Empty, EnemyEnum.SAVAHELPER_SV_2, 1, WorldObjectId.NoneImportant);
            // HideHudMessage is set on the part object itself. Setting it after the Add would have
            // the same effect, because the segment holds a reference to this object.
            becomeVampire_questSegment33_part4.HideHudMessage = true;
            becomeVampire_questSegment33.parts.Add(becomeVampire_questSegment33_part4);

            // Talks to ShadowFromAbyss with no rewards; the text and translation id are the same
            // as those of the council part at segment 32.
            becomeVampire_questSegment34.parts.Add(GetTalkQuestPart(523, "Return to the Council in Kamengrad.", WorldObjectId.ShadowFromAbyss, null, 0, 0, false, 3629));
            becomeVampire_questSegment35.parts.Add(GetKillQuestPart(524, "Defeat the shadow from The Abyss.", EnemyEnum.ABYSSBEING, 1, translationId: 3634));
            // Declared inline and placed between segments 35 and 36 only by where its
            // AddQuestSegment call sits in the append block below. The part inside gives xp 750
            // and gold 250.
            var becomeVampire_questSegment35_2 = new QuestSegment();
            becomeVampire_questSegment35_2.parts.Add(GetTalkQuestPart(524100, "Talk to the shadow from The Abyss.", WorldObjectId.ShadowFromAbyss, null, 750, 250, false, 3635));
            becomeVampire_questSegment36.parts.Add(GetTalkQuestPart(525, "Find the person the being from The Abyss was talking about. Search at Cahls Creek Tavern.", WorldObjectId.ResistanceRecruiter, translationId: 3636));

            // The backslash-escaped quotes put literal quotation marks into the description
            // string. The part gives xp 350.
            becomeVampire_questSegment37.parts.Add(GetTalkQuestPart(526, "Find the resistance secret headquarters. Your password phrase with should get the response \"and the fish is the last one to bed\".", WorldObjectId.ResistanceContactPerson, null, 350, 0, false, 3637));
            // Four parallel guard kills, each giving xp 175. NoneImportant is passed only to reach
            // the reward arguments and is filtered out of the talk list.
            becomeVampire_questSegment38.parts.Add(GetKillQuestPart(527, "Kill the guard at the west guard post.", EnemyEnum.GUARDEASTHAVEN1, 1, WorldObjectId.NoneImportant, 175, 0, false, 3639));
            becomeVampire_questSegment38.parts.Add(GetKillQuestPart(528, "Kill the guard at the east guard post.", EnemyEnum.GUARDEASTHAVEN2, 1, WorldObjectId.NoneImportant, 175, 0, false, 3640));
            becomeVampire_questSegment38.parts.Add(GetKillQuestPart(529, "Kill the guard at the north guard post.", EnemyEnum.GUARDEASTHAVEN3, 1, WorldObjectId.NoneImportant, 175, 0, false, 3641));
            becomeVampire_questSegment38.parts.Add(GetKillQuestPart(530, "Kill the guard at the south guard post.", EnemyEnum.GUARDEASTHAVEN4, 1, WorldObjectId.NoneImportant, 175, 0, false, 3642));

            // Positional trace: xp 175, gold 250.
            becomeVampire_questSegment39.parts.Add(GetTalkQuestPart(531, "Report that you have killed the guards.", WorldObjectId.ResistanceContactPerson, null, 175, 250, false, 3643));
            becomeVampire_questSegment40.parts.Add(GetTalkQuestPart(532, "Talk to Arvid Varanger.", WorldObjectId.ArvidVaranger, translationId: 3644));
            // Four parallel scout reports at 50 xp each, so 200 xp for the whole segment.
            becomeVampire_questSegment41.parts.Add(GetTalkQuestPart(533, "Get the report from the first scout.", WorldObjectId.ResistanceScout1, null, 50, 0, false, 3645));
            becomeVampire_questSegment41.parts.Add(GetTalkQuestPart(534, "Get the report from second scout.", WorldObjectId.ResistanceScout2, null, 50, 0, false, 3646));
            becomeVampire_questSegment41.parts.Add(GetTalkQuestPart(535, "Get the report from third scout.", WorldObjectId.ResistanceScout3, null, 50, 0, false, 3647));
            becomeVampire_questSegment41.parts.Add(GetTalkQuestPart(536, "Get the report from fourth scout.", WorldObjectId.ResistanceScout4, null, 50, 0, false, 3648));

            // A kill part with the NoneImportant placeholder again, giving xp 50 and no gold.
            becomeVampire_questSegment42.parts.Add(GetKillQuestPart(537, "Go to the ship and let them know it's safe to unload the weapons.", EnemyEnum.WEAONUNLOADERTRAITOR3, 1, WorldObjectId.NoneImportant, 50, 0, false, 3649));
            // Gold-only reward: xp 0, gold 150.
            becomeVampire_questSegment43.parts.Add(GetTalkQuestPart(538, "Return to Arvid and tell him the resistance was betrayed.", WorldObjectId.ArvidVaranger, null, 0, 150, false, 3650));
            becomeVampire_questSegment44.parts.Add(GetTalkQuestPart(539, "Go to the bar and see if anyone mentions anything about more traitors.", WorldObjectId.TraitorBarTalker, translationId: 3651));
            becomeVampire_questSegment45.parts.Add(GetTalkQuestPart(540, "See if the strange looking person in south-east Easthaven can help you find any traitors.", WorldObjectId.Eerikki, translationId: 3652));
            becomeVampire_questSegment46.parts.Add(GetKillQuestPart(541, "Find and kill a Seeker Beast.", EnemyEnum.SEEKERBEAST, 1, translationId: 3653));
            becomeVampire_questSegment47.parts.Add(GetTalkQuestPart(542, "Return to Eerikki.", WorldObjectId.Eerikki, null, 400, 0, false, 3654));

            becomeVampire_questSegment48.parts.Add(GetTalkQuestPart(543, "Pour the potion on the ground outside the resistance headquarters.", WorldObjectId.ResistanceHeadquarter, null, 0, 0, false, 3655));

            // A CanOnlyDoOnePart segment with a kill part and a talk part. The kill part gives xp
            // 200 with no gold, and the talk part gives gold 200 with no xp. Both descriptions are
            // empty, so the text comes from QuestTextTop and questTopTextId.
            becomeVampire_questSegment49.CanOnlyDoOnePart = true;
            becomeVampire_questSegment49.QuestTextTop = "Follow the trace.";
            becomeVampire_questSegment49.questTopTextId = 3656;
            becomeVampire_questSegment49.parts.Add(GetKillQuestPart(544, string.Empty, EnemyEnum.RESISTANCETRAITOR, 1, xpGain: 200));
            becomeVampire_questSegment49.parts.Add(GetTalkQuestPart(545, string.Empty, WorldObjectId.ResitanceTraitor, goldGain: 200));

            // Positional trace: xp 350, gold 275.
            becomeVampire_questSegment50.parts.Add(GetTalkQuestPart(546, "Return to Arvid and tell him there was one more traitor and he is dead now.", WorldObjectId.ArvidVaranger, null, 350, 275, false, 3657));
            // Segment 51 combines four goals with different counts: 5 supply-wagon entries (weight
            // 0, no reward), 2 scouts, 1 captain and 1 squad.
            becomeVampire_questSegment51.parts.Add(GetInformationGatherQuestPart(547, "Set fire to Army Supply Wagons.", WorldInformationCategory.WMArmySupplies, 0, 5, translationId: 3658));
            becomeVampire_questSegment51.parts.Add(GetKillQuestPart(548, "Kill two scouts in Troldeskoven.", EnemyEnum.WITCMASTERARMY_SCOUT, 2, translationId: 3659));
            becomeVampire_questSegment51.parts.Add(GetKillQuestPart(549, "Kill one captain.", EnemyEnum.WITCMASTERARMY_CAPTAIN, 1, translationId: 3660));
            becomeVampire_questSegment51.parts.Add(GetKillQuestPart(550, "Kill the squad.", EnemyEnum.WITCMASTERARMY_TROOPSQUAD10, 1, translationId: 3661));
            // Declared inline after the first fifty-one segments; the part gives xp 800 and gold
            // 375.
            var becomeVampire_questSegment52 = new QuestSegment();
            becomeVampire_questSegment52.parts.Add(GetTalkQuestPart(551, "Return to Arvid.", WorldObjectId.ArvidVaranger, null, 800, 375, false, 3662));

            var becomeVampire_questSegment53 = new QuestSegment();
            // requeiredCount 10 for RecruitForWar, with weight 0 and no reward.
            becomeVampire_questSegment53.parts.Add(GetInformationGatherQuestPart(552, "Visit the camp and recruit people to the war.", WorldInformationCategory.RecruitForWar, 0, 10, translationId: 3663));
            var becomeVampire_questSegment54 = new QuestSegment();
            // Positional trace: xp 250, gold 400.
            becomeVampire_questSegment54.parts.Add(GetTalkQuestPart(553, "Return to Arvid.", WorldObjectId.ArvidVaranger, null, 250, 400, false, 3662));

            var becomeVampire_questSegment55 = new QuestSegment();
            // Three parallel search parts with no rewards.
            becomeVampire_questSegment55.parts.Add(GetTalkQuestPart(554, "Look for survivors in the city center.", WorldObjectId.FindSurvivors1, translationId: 3664));
            becomeVampire_questSegment55.parts.Add(GetTalkQuestPart(555, "Look for survivors in the north-east.", WorldObjectId.FindSurvivors2, translationId: 3665));
            becomeVampire_questSegment55.parts.Add(GetTalkQuestPart(556, "Look for survivors in the north-west", WorldObjectId.FindSurvivors3, translationId: 3666));
            var becomeVampire_questSegment56 = new QuestSegment();
            // ArvidVaranger2 is a different WorldObjectId from ArvidVaranger, used as the talker
            // for this step; it gives xp 400.
            becomeVampire_questSegment56.parts.Add(GetTalkQuestPart(557, "Go to the resistence hideout. Speak with Arvid.", WorldObjectId.ArvidVaranger2, null, 400, 0, false, 3667));

            var becomeVampire_questSegment57 = new QuestSegment();
            becomeVampire_questSegment57.parts.Add(GetKillQuestPart(558, "Find the weapons at the outpost. Kill any guards.", EnemyEnum.WITCMASTERARMY_WEAPONSGUARD, 1, translationId: 3668));
            var becomeVampire_questSegment58 = new QuestSegment();
            // Positional xp 400 for burning the weapons.
            becomeVampire_questSegment58.parts.Add(GetTalkQuestPart(559, "Burn the weapons.", WorldObjectId.WeaponStorage, null, 400, 0, false, 3669));
            var becomeVampire_questSegment59 = new QuestSegment();
            becomeVampire_questSegment59.parts.Add(GetKillQuestPart(560, "Go to the headquarters in Easthaven and gain access to it.", EnemyEnum.WITCMASTERARMY_HEADQUARTERGUARD3, 1, translationId: 3670));
            var becomeVampire_questSegment60 = new QuestSegment();
            // Positional xp 800 with ArvidVaranger3 as the talker.
            becomeVampire_questSegment60.parts.Add(GetTalkQuestPart(561, "Enter the headquarters.", WorldObjectId.ArvidVaranger3, null, 800, 0, false, 3671));

            var becomeVampire_questSegment61 = new QuestSegment();
            // QuestTextTop is assigned an empty string, and questTopTextId is not set on this
            // segment.
            becomeVampire_questSegment61.QuestTextTop = string.Empty;
            becomeVampire_questSegment61.parts.Add(GetKillQuestPart(562, "Battle Arvid Varanger.", EnemyEnum.ARVIDVARANGER, 1, translationId: 3672));
            var becomeVampire_questSegment62 = new QuestSegment();
            becomeVampire_questSegment62.parts.Add(GetTalkQuestPart(563, "Search for clues at the headquarters.", WorldObjectId.WMClues, null, 400, 0, false, 3673));
            var becomeVampire_questSegment63 = new QuestSegment();
            // The fourth positional argument is xpGain, so reaching MorNyth gives 250 xp.
            becomeVampire_questSegment63.parts.Add(GetTravelToQuestPart(564, "Travel to Mor Nyth.", WorldPartId.MorNyth, 250, translationId: 3674));
            var becomeVampire_questSegment63_2 = new QuestSegment();
            var becomeVampire_questSegment64 = new QuestSegment();
            // missingMapMarkfer is passed as true by name, and there are no rewards.
            becomeVampire_questSegment64.parts.Add(GetTalkQuestPart(565, "Look for signs of the Witchmaster in Mor Nyth.", WorldObjectId.OldLadyMorNyth, missingMapMarkfer: true, translationId: 3675));
            var becomeVampire_questSegment65 = new QuestSegment();
            becomeVampire_questSegment65.parts.Add(GetTalkQuestPart(566, "Follow the river south of Mor Nyth and see if you can find any dead fishes.", WorldObjectId.FishTrail, missingMapMarkfer: true, translationId: 3676));
            var becomeVampire_questSegment66 = new QuestSegment();
            // Count to kill 3 of CAVESKINWALKER, with no reward on the kill itself.
            becomeVampire_questSegment66.parts.Add(GetKillQuestPart(567, "Kill the creatures in the cave.", EnemyEnum.CAVESKINWALKER, 3, translationId: 3677));
            var becomeVampire_questSegment67 = new QuestSegment();
            // Positional trace: xp 800, gold 375.
            becomeVampire_questSegment67.parts.Add(GetTalkQuestPart(568, "Return to the old lady in Mor Nyth.", WorldObjectId.OldLadyMorNyth, null, 800, 375, false, 3678));
            var becomeVampire_questSegment68 = new QuestSegment();
            becomeVampire_questSegment68.parts.Add(GetTalkQuestPart(569, "Examine the old shed.", WorldObjectId.VeilBreakerMorNyth, translationId: 3679));
            var becomeVampire_questSegment69 = new QuestSegment();
            // Selects the overload that takes one enemy and a list. WitchMaster stays in the talk
            // list, and the positional xp 2500 and gold 1500 are the largest rewards in the thirst
            // chain.
            becomeVampire_questSegment69.parts.Add(GetKillQuestPart(570, "Kill The Witchmaster.", EnemyEnum.WITCHMASTER_02, 1, new List<WorldObjectId>() { WorldObjectId.WitchMaster }, 2500, 1500, translationId: 3680));
            var becomeVampire_questSegment70 = new QuestSegment();
            // The last segment appended to thirst: a talk part with no rewards.
            becomeVampire_questSegment70.parts.Add(GetTalkQuestPart(571, "Talk to The Witchmaster in Mor Nyth.", WorldObjectId.WitchMaster, translationId: 3681));

            // This block sets the real order of the becomeVampire steps after the six opening
            // segments. Moving a line here reorders the quest, whatever the variable name says.
            thirst.AddQuestSegment(becomeVampire_questSegment1);
            thirst.AddQuestSegment(becomeVampire_questSegment2);
            thirst.AddQuestSegment(becomeVampire_questSegment3);
            thirst.AddQuestSegment(becomeVampire_questSegment4);
            thirst.AddQuestSegment(becomeVampire_questSegment5);
            thirst.AddQuestSegment(becomeVampire_questSegment6);
            thirst.AddQuestSegment(becomeVampire_questSegment7);
            thirst.AddQuestSegment(becomeVampire_questSegment8);
            thirst.AddQuestSegment(becomeVampire_questSegment9);
            thirst.AddQuestSegment(becomeVampire_questSegment10);
            thirst.AddQuestSegment(becomeVampire_questSegment11);
            thirst.AddQuestSegment(becomeVampire_questSegment12);
            thirst.AddQuestSegment(becomeVampire_questSegment13);
            thirst.AddQuestSegment(becomeVampire_questSegment14);
            thirst.AddQuestSegment(becomeVampire_questSegment15);
            thirst.AddQuestSegment(becomeVampire_questSegment16);
            thirst.AddQuestSegment(becomeVampire_questSegment17);
            thirst.AddQuestSegment(becomeVampire_questSegment18);
            thirst.AddQuestSegment(becomeVampire_questSegment19);
            thirst.AddQuestSegment(becomeVampire_questSegment20);
            thirst.AddQuestSegment(becomeVampire_questSegment21);
            thirst.AddQuestSegment(becomeVampire_questSegment22);
            thirst.AddQuestSegment(becomeVampire_questSegment23);
            thirst.AddQuestSegment(becomeVampire_questSegment24);
            thirst.AddQuestSegment(becomeVampire_questSegment25);
            thirst.AddQuestSegment(becomeVampire_questSegment26);
            thirst.AddQuestSegment(becomeVampire_questSegment27);
            thirst.AddQuestSegment(becomeVampire_questSegment28);
            thirst.AddQuestSegment(becomeVampire_questSegment29);
            thirst.AddQuestSegment(becomeVampire_questSegment30);
            thirst.AddQuestSegment(becomeVampire_questSegment31);
            thirst.AddQuestSegment(becomeVampire_questSegment32);
            thirst.AddQuestSegment(becomeVampire_questSegment33);
            thirst.AddQuestSegment(becomeVampire_questSegment34);
            thirst.AddQuestSegment(becomeVampire_questSegment35);
            // 35_2 runs directly after segment 35 because of where this call sits.
            thirst.AddQuestSegment(becomeVampire_questSegment35_2);
            thirst.AddQuestSegment(becomeVampire_questSegment36);
            thirst.AddQuestSegment(becomeVampire_questSegment37);
            thirst.AddQuestSegment(becomeVampire_questSegment38);
            thirst.AddQuestSegment(becomeVampire_questSegment39);
            thirst.AddQuestSegment(becomeVampire_questSegment40);
            thirst.AddQuestSegment(becomeVampire_questSegment41);
            thirst.AddQuestSegment(becomeVampire_questSegment42);
            thirst.AddQuestSegment(becomeVampire_questSegment43);
            thirst.AddQuestSegment(becomeVampire_questSegment44);
            thirst.AddQuestSegment(becomeVampire_questSegment45);
            thirst.AddQuestSegment(becomeVampire_questSegment46);
            thirst.AddQuestSegment(becomeVampire_questSegment47);
            thirst.AddQuestSegment(becomeVampire_questSegment48);
            thirst.AddQuestSegment(becomeVampire_questSegment49);
            thirst.AddQuestSegment(becomeVampire_questSegment50);
            thirst.AddQuestSegment(becomeVampire_questSegment51);
            thirst.AddQuestSegment(becomeVampire_questSegment52);
            thirst.AddQuestSegment(becomeVampire_questSegment53);
            thirst.AddQuestSegment(becomeVampire_questSegment54);
            thirst.AddQuestSegment(becomeVampire_questSegment55);
            thirst.AddQuestSegment(becomeVampire_questSegment56);
            thirst.AddQuestSegment(becomeVampire_questSegment57);
            thirst.AddQuestSegment(becomeVampire_questSegment58);
            thirst.AddQuestSegment(becomeVampire_questSegment59);
            thirst.AddQuestSegment(becomeVampire_questSegment60);
            thirst.AddQuestSegment(becomeVampire_questSegment61);
            thirst.AddQuestSegment(becomeVampire_questSegment62);
            thirst.AddQuestSegment(becomeVampire_questSegment63);
            thirst.AddQuestSegment(becomeVampire_questSegment63_2);
            thirst.AddQuestSegment(becomeVampire_questSegment64);
            thirst.AddQuestSegment(becomeVampire_questSegment65);
            thirst.AddQuestSegment(becomeVampire_questSegment66);
            thirst.AddQuestSegment(becomeVampire_questSegment67);
            thirst.AddQuestSegment(becomeVampire_questSegment68);
            thirst.AddQuestSegment(becomeVampire_questSegment69);
            thirst.AddQuestSegment(becomeVampire_questSegment70);
            // Added after the parcel quest and both Watcher quests, so thirst is the fourth entry
            // in result.
            result.Add(thirst);

            // Built and added in the same place, right after thirst and before the block of adds
            // near the end of the method.
            var sujinMurder = new Quest(QuestId.SujinMurder, "Who Did It?", 3682);

            var sujinMurder_questSegment1 = new QuestSegment();
            sujinMurder_questSegment1.parts.Add(GetKillQuestPart(300, "Not implemented 4", EnemyEnum.RAT_WILD_1, 1, translationId: 3683));
            sujinMurder.AddQuestSegment(sujinMurder_questSegment1);
            result.Add(sujinMurder);

            // From here on, quests are only put into result in the block of adds near the end. A
            // quest built below but left out of that block would not appear in the returned list
            // and would not be checked for duplicate ids.
            var hunterLunch = new Quest(QuestId.HuntersLunch, "Hunters Lunch", 3684);

            var hunterLunch_questSegment1 = new QuestSegment();
            // Positional trace: xp 30, gold 50.
            hunterLunch_questSegment1.parts.Add(GetTalkQuestPart(200, "Bring lunch to the hunter Lado in the cabin just north of Avan.", WorldObjectId.HunterNeedingLunch, null, 30, 50, false, 3685));
            hunterLunch.AddQuestSegment(hunterLunch_questSegment1);

            var abrahamsBonesQuest = new Quest(QuestId.AbramsSoul, "Buried Bones", 3686);

            var abrahamsBonesQuest_talkToPeople = new QuestSegment();
            // The first part names xpGain 20 and sets missingMapMarkfer true; the two parts below
            // give the same 20 xp positionally without the map flag.
            abrahamsBonesQuest_talkToPeople.parts.Add(GetTalkQuestPart(201, "Talk to Abrams Sister (southern part of Avan).", WorldObjectId.AbramsSister, xpGain: 20, missingMapMarkfer: true, translationId: 3687));
            abrahamsBonesQuest_talkToPeople.parts.Add(GetTalkQuestPart(202, "Talk to Abrams best friend (near the blacksmith).", WorldObjectId.AbramsBestFriend, null, 20, 0, false, 3688));
            abrahamsBonesQuest_talkToPeople.parts.Add(GetTalkQuestPart(203, "Talk to Abrams neighbour (near the market).", WorldObjectId.AbramsNeighbour, null, 20, 0, false, 3689));

            var abrahamsBonesQuest_holyFredrich_first = new QuestSegment();
            abrahamsBonesQuest_holyFredrich_first.parts.Add(GetTalkQuestPart(204, "Talk to Holy Fredrich of The Sun again and find out where Abrams body is located.", WorldObjectId.HolyFredrichofTheSun, null, 40, 0, false, 3690));

            var abrahamsBonesQuest_bringBones = new QuestSegment();
            // The talk-after object Abram survives the NoneImportant filter; the kill itself gives
            // no reward.
            abrahamsBonesQuest_bringBones.parts.Add(GetKillQuestPart(205, "Find the Green-Wood Cemetery south-west of Avan and bring Abrams bones from there.", EnemyEnum.SPIRIT_ABRAMSQUEST, 1, WorldObjectId.Abram, missingMapMarkfer: true, translationId: 3691));

            var abrahamsBonesQuest_holyFredrich_second = new QuestSegment();
            // A CanOnlyDoOnePart segment with two talk parts. The priest part gives xp 110, gold
            // 175 and missingMapMarkfer true. The AbramsSister part gives xp 300 and gold 150,
            // with an empty description and translation id 0.
            abrahamsBonesQuest_holyFredrich_second.CanOnlyDoOnePart = true;
            abrahamsBonesQuest_holyFredrich_second.parts.Add(GetTalkQuestPart(206, "Return Abrams bones to the priest in Avan.", WorldObjectId.HolyFredrichofTheSun, null, 110, 175, true, 3692));
            abrahamsBonesQuest_holyFredrich_second.parts.Add(GetTalkQuestPart(207, string.Empty, WorldObjectId.AbramsSister, null, 300, 150));

            // Four segments in sequence: talk to three people in parallel, then the priest, then
            // the bones, then the final choice segment.
            abrahamsBonesQuest.AddQuestSegment(abrahamsBonesQuest_talkToPeople);
            abrahamsBonesQuest.AddQuestSegment(abrahamsBonesQuest_holyFredrich_first);
            abrahamsBonesQuest.AddQuestSegment(abrahamsBonesQuest_bringBones);
            abrahamsBonesQuest.AddQuestSegment(abrahamsBonesQuest_holyFredrich_second);

            var masterTheHunt = new Quest(QuestId.MasterTheHunt, "Master The Hunt", 3693);

            var masterTheHunt_questSegment1 = new QuestSegment();
            var masterTheHunt_questSegment2 = new QuestSegment();
            var masterTheHunt_questSegment3 = new QuestSegment();
            var masterTheHunt_questSegment4 = new QuestSegment();
            var masterTheHunt_questSegment5 = new QuestSegment();
            var masterTheHunt_questSegment6 = new QuestSegment();

            // This quest alternates hunt and report segments. The rewards sit on the report parts
            // and rise step by step: 80/90, then 150/125, then 250/175 (xp/gold).
            masterTheHunt_questSegment1.parts.Add(GetKillQuestPart(208, "Kill three Wolf Beasts in the forest around Avan.", EnemyEnum.WOLF_WILD_1, 3, missingMapMarkfer: true, translationId: 3694));
            masterTheHunt_questSegment2.parts.Add(GetTalkQuestPart(209, "Report back to Master of Hunts.", WorldObjectId.MasterOfHunts, null, 80, 90, false, 3695));

            masterTheHunt_questSegment3.parts.Add(GetKillQuestPart(210, "Find and kill a rare Stalker Beast in the forest around Avan.", EnemyEnum.BEAST_01_WILD_1, 1, missingMapMarkfer: true, translationId: 3696));
            masterTheHunt_questSegment4.parts.Add(GetTalkQuestPart(211, "Report back to Master of Hunts.", WorldObjectId.MasterOfHunts, null, 150, 125, false, 3695));

            masterTheHunt_questSegment5.parts.Add(GetKillQuestPart(212, "The Grim Beast has a lair in the mountains to the west, on the side facing Avan. Find and kill it.", EnemyEnum.GRIMBEAST, 1, missingMapMarkfer: true, translationId: 3697));
            masterTheHunt_questSegment6.parts.Add(GetTalkQuestPart(213, "Report back to Master of Hunts.", WorldObjectId.MasterOfHunts, null, 250, 175, false, 3695));

            masterTheHunt.AddQuestSegment(masterTheHunt_questSegment1);
            masterTheHunt.AddQuestSegment(masterTheHunt_questSegment2);
            masterTheHunt.AddQuestSegment(masterTheHunt_questSegment3);
            masterTheHunt.AddQuestSegment(masterTheHunt_questSegment4);
            masterTheHunt.AddQuestSegment(masterTheHunt_questSegment5);
            masterTheHunt.AddQuestSegment(masterTheHunt_questSegment6);

            var deadHunterInForest = new Quest(QuestId.DeadHunterInForest, "Bringing The Bad News", 3698);

            var deadHunterInForest_questSegment1 = new QuestSegment();
            // A single-segment quest with xp 100, gold 75 and missingMapMarkfer true, all passed
            // positionally.
            deadHunterInForest_questSegment1.parts.Add(GetTalkQuestPart(214, "Find the dead hunter's wife, Elisabed, in Avan and tell her the bad news.", WorldObjectId.DeadHunterInForestWife, null, 100, 75, true, 3699));
            deadHunterInForest.AddQuestSegment(deadHunterInForest_questSegment1);

            var findLostSonAvan = new Quest(QuestId.FindLostSonAvanSideQuest, "Finding The Lost Son - Again", 3700);

            var findLostSonAvan_questSegment1 = new QuestSegment();

            // Segment text is set here because the part below has an empty description.
            findLostSonAvan_questSegment1.QuestTextTop = "Find out what happened to Vaso's son Nicholas.";
            findLostSonAvan_questSegment1.questTopTextId = 3701;
            // The positional 700 after VasosSonBody is xpGain, with gold 0. translationId: 0 is
            // the same as the helper default.
            findLostSonAvan_questSegment1.parts.Add(GetKillQuestPart(215, string.Empty, EnemyEnum.VASOSSONSBODY, 1, WorldObjectId.VasosSonBody, 700, missingMapMarkfer: true, translationId: 0));
            findLostSonAvan.AddQuestSegment(findLostSonAvan_questSegment1);

            var findTheBlueRat = new Quest(QuestId.FindBlueRat, "The Blue Rat", 3702);

            var findTheBlueRat_questSegment1 = new QuestSegment();
            var findTheBlueRat_questSegment2 = new QuestSegment();

            findTheBlueRat_questSegment1.parts.Add(GetKillQuestPart(216, "Find the blue rat in the small grass field behind Jessa.", EnemyEnum.RAT_BLUERAT, 1, translationId: 3703));
            findTheBlueRat_questSegment2.parts.Add(GetTalkQuestPart(217, "Talk to Jessa again.", WorldObjectId.Jessa, null, 45, 35, false, 3704));

            findTheBlueRat.AddQuestSegment(findTheBlueRat_questSegment1);
            findTheBlueRat.AddQuestSegment(findTheBlueRat_questSegment2);

            var enemiesInTent = new Quest(QuestId.SergentTents, "Sergeant Tents", 3705);

            var enemiesInTent_questSegment1 = new QuestSegment();
            var enemiesInTent_questSegment2 = new QuestSegment();

            // Three parallel kill parts, one per sergeant type, each with a count of 1 and no
            // reward. The reward comes from the return segment.
            enemiesInTent_questSegment1.QuestTextTop = "Find the tents in the forest north of Avan and kill the deserter sergeants.";
            enemiesInTent_questSegment1.questTopTextId = 3706;
            enemiesInTent_questSegment1.parts.Add(GetKillQuestPart(218, "First sergeant killed.", EnemyEnum.SOLDIER_TENTSERGENT1, 1, translationId: 3707));
            enemiesInTent_questSegment1.parts.Add(GetKillQuestPart(219, "Second sergeant killed.", EnemyEnum.SOLDIER_TENTSERGENT2, 1, translationId: 3708));
            enemiesInTent_questSegment1.parts.Add(GetKillQuestPart(220, "Third sergeant killed.", EnemyEnum.SOLDIER_TENTSERGENT3, 1, translationId: 3709));

            // Positional trace: xp 150, gold 100.
            enemiesInTent_questSegment2.parts.Add(GetTalkQuestPart(221, "Return to Maxin at the center of Avan.", WorldObjectId.MaximTheCommander, null, 150, 100, false, 3710));

            enemiesInTent.AddQuestSegment(enemiesInTent_questSegment1);
            enemiesInTent.AddQuestSegment(enemiesInTent_questSegment2);

            var collectWood = new Quest(QuestId.CollectWood, "Collect Wood", 3711);

            var collectWood_questSegment1 = new QuestSegment();
            var collectWood_questSegment2 = new QuestSegment();

            // requeiredCount 5, weight 0, missingMapMarkfer true; the reward is on the return part
            // (xp 200, gold 75).
            collectWood_questSegment1.parts.Add(GetInformationGatherQuestPart(222, "Find at least five drop off points for wood in the forest around Avan.", WorldInformationCategory.CollectWood, 0, 5, missingMapMarkfer: true, translationId: 3712));
            collectWood_questSegment2.parts.Add(GetTalkQuestPart(223, "Return to the junior hunter in cabin north of Avan.", WorldObjectId.JuniorHunter, null, 200, 75, false, 3713));

            collectWood.AddQuestSegment(collectWood_questSegment1);
            collectWood.AddQuestSegment(collectWood_questSegment2);

            var cursedWestwoodFarm = new Quest(QuestId.CurseOfWestwoodFarm, "Curse Of Westwood Farm", 3714);

            var cursedWestwoodFarm_questSegment1 = new QuestSegment();

            // missingMapMarkfer is named because no rewards are passed before it.
            cursedWestwoodFarm_questSegment1.parts.Add(GetTalkQuestPart(400, "Go to the secret meadow somewhere in the forest south of Avan. Find the stone that holds the stupidity curse over Westwood Farm and remove it.", WorldObjectId.WestWoodCursedStone, missingMapMarkfer: true, translationId: 3715));

            var cursedWestwoodFarm_questSegment2 = new QuestSegment();
            cursedWestwoodFarm_questSegment2.parts.Add(GetTalkQuestPart(401, "Talk to Ellen in Westwood Farm again.", WorldObjectId.WestWoodEllen, null, 85, 100, false, 3717));

            cursedWestwoodFarm.AddQuestSegment(cursedWestwoodFarm_questSegment1);
            cursedWestwoodFarm.AddQuestSegment(cursedWestwoodFarm_questSegment2);

            var sokratesBatsPotion = new Quest(QuestId.SokriatiesBuddy, "Helping The Philosopher", 3718);

            var sokratesBatsPotion_questSegment1 = new QuestSegment();

            // Positional trace: xp 1200, gold 200, missingMapMarkfer true.
            sokratesBatsPotion_questSegment1.parts.Add(GetTalkQuestPart(1000, "Give three Bat Travel potions to Ignisius in Paddock Village Ruins.", WorldObjectId.Ignisius, null, 1200, 200, true, 3719));

            sokratesBatsPotion.AddQuestSegment(sokratesBatsPotion_questSegment1);

            var lostLumberjackQuest = new Quest(QuestId.TheMissingLumberJack, "Missing Lumberjack", 3720);

            var lostLumberjackQuest_questSegment1 = new QuestSegment();

            // Positional trace: xp 650, gold 250, missingMapMarkfer true.
            lostLumberjackQuest_questSegment1.parts.Add(GetTalkQuestPart(1001, "Find the missing lumberjack.", WorldObjectId.MissingLumberJack, null, 650, 250, true, 3721));

            lostLumberjackQuest.AddQuestSegment(lostLumberjackQuest_questSegment1);

            var petyrEyelessInfo = new Quest(QuestId.PetyrEyelessInfo, "Petyr The Eye-Less", 3722);

            var petyrEyelessInfo_questSegment1 = new QuestSegment();

            // Named xpGain 15 with missingMapMarkfer true and no gold.
            petyrEyelessInfo_questSegment1.parts.Add(GetTalkQuestPart(20001, "Learn about the eye-less order.", WorldObjectId.EyeLessPetyr, xpGain: 15, missingMapMarkfer: true, translationId: 3723));

            petyrEyelessInfo.AddQuestSegment(petyrEyelessInfo_questSegment1);

            var doronEyelessInfo = new Quest(QuestId.DoronEyeless, "Over There", 3724);

            var doronEyelessInfo_questSegment1 = new QuestSegment();

            doronEyelessInfo_questSegment1.parts.Add(GetTalkQuestPart(20002, "Learn about 'Over There' from Doron.", WorldObjectId.EyeLessDoron, xpGain: 50, missingMapMarkfer: true, translationId: 3725));

            doronEyelessInfo.AddQuestSegment(doronEyelessInfo_questSegment1);

            var findingTheMedallions = new Quest(QuestId.FindingTheMedallions, "Finding The Medallions", 3726);

            var findingTheMedallions_questSegment1 = new QuestSegment();
            var findingTheMedallions_questSegment2 = new QuestSegment();
            var findingTheMedallions_questSegment3 = new QuestSegment();

            // The flag is set on segment 3 before its parts are added at the bottom of this quest.
            // The object is the same either way, so the order of these lines does not matter.
            findingTheMedallions_questSegment3.CanOnlyDoOnePart = true;

            // Needs four Medallion entries, with weight 0 and missingMapMarkfer true.
            findingTheMedallions_questSegment1.parts.Add(GetInformationGatherQuestPart(1002, "Find the four lost Medallions in North Kaarja Battlegrounds.", WorldInformationCategory.Medallion, 0, 4, missingMapMarkfer: true, translationId: 3727));
            findingTheMedallions_questSegment2.parts.Add(GetTalkQuestPart(1003, "Return to Arja with the Medallions.", WorldObjectId.ArjaMedallions, null, 600, 25, false, 3728));

            // Event part trace: status WorldEventStatus.Yes, positional xp 500, gold 0.
            findingTheMedallions_questSegment3.parts.Add(GetWorldIEventQuestPart(1004, "Place the Medallions in the family grave. Follow the road outside North Kaarja to find it.", WorldEventId.BuryMedallion, WorldEventStatus.Yes, 500, translationId: 3729));
            // Same BuryMedallion event with status No. Positional xp 25 and gold 300. The
            // description is empty and the translation id is 0.
            findingTheMedallions_questSegment3.parts.Add(GetWorldIEventQuestPart(1005, string.Empty, WorldEventId.BuryMedallion, WorldEventStatus.No, 25, 300));

            findingTheMedallions.AddQuestSegment(findingTheMedallions_questSegment1);
            findingTheMedallions.AddQuestSegment(findingTheMedallions_questSegment2);
            findingTheMedallions.AddQuestSegment(findingTheMedallions_questSegment3);

            var killTheLieutenants = new Quest(QuestId.KillTheLieutenants, "Kill The Lieutenants", 3730);

            var killTheLieutenants_questSegment1 = new QuestSegment();

            // Three parallel lieutenant kills, each giving 500 xp by name, so 1500 xp if all are
            // done.
            killTheLieutenants_questSegment1.QuestTextTop = "Kill three lieutenants in the battlefields.";
            killTheLieutenants_questSegment1.questTopTextId = 3731;
            killTheLieutenants_questSegment1.parts.Add(GetKillQuestPart(1006, "1st Lieutenant.", EnemyEnum.SOLDIER_LIEUTENANT1, 1, xpGain: 500, translationId: 3732));
            killTheLieutenants_questSegment1.parts.Add(GetKillQuestPart(1007, "2nd Lieutenant.", EnemyEnum.SOLDIER_LIEUTENANT2, 1, xpGain: 500, translationId: 3733));
            killTheLieutenants_questSegment1.parts.Add(GetKillQuestPart(1008, "3rd Lieutenant.", EnemyEnum.SOLDIER_LIEUTENANT3, 1, xpGain: 500, translationId: 3734));

            killTheLieutenants.AddQuestSegment(killTheLieutenants_questSegment1);

            var worldCornerStoneQuest = new Quest(QuestId.WorldCornerStones, "World Cornerstones", 3735);
            // HideInQuestMenu is set only on this quest in this method. Its four parts below each
            // give xp 500 positionally after the null list slot, with empty descriptions and
            // translation id 0.
            worldCornerStoneQuest.HideInQuestMenu = true;
            var worldCornerStoneQuest_questSegment1 = new QuestSegment();
            worldCornerStoneQuest_questSegment1.parts.Add(GetTalkQuestPart(1009, string.Empty, WorldObjectId.WorldCornerStone1, null, 500));
            worldCornerStoneQuest_questSegment1.parts.Add(GetTalkQuestPart(1010, string.Empty, WorldObjectId.WorldCornerStone2, null, 500));
            worldCornerStoneQuest_questSegment1.parts.Add(GetTalkQuestPart(1011, string.Empty, WorldObjectId.WorldCornerStone3, null, 500));
            worldCornerStoneQuest_questSegment1.parts.Add(GetTalkQuestPart(1012, string.Empty, WorldObjectId.WorldCornerStone4, null, 500));
            worldCornerStoneQuest.AddQuestSegment(worldCornerStoneQuest_questSegment1);

            var fightingFarmers = new Quest(QuestId.FightingFarmers, "Beating Farmers", 3736);

            var fightingFarmers_questSegment1 = new QuestSegment();
            var fightingFarmers_questSegment2 = new QuestSegment();

            fightingFarmers_questSegment1.parts.Add(GetTalkQuestPart(1013, "Beat Mark The Farmer.", WorldObjectId.MarkTheFarmer, translationId: 3737));
            // CanOnlyDoOnePart segment with two kills. Both give 125 xp; gold is 100 for the first
            // farmer and 110 for the second.
            fightingFarmers_questSegment2.CanOnlyDoOnePart = true;
            fightingFarmers_questSegment2.parts.Add(GetKillQuestPart(1014, "Beat Mark The Farmer.", EnemyEnum.HUNGRY_PEASANT_MARKTHEFARMER, 1, xpGain: 125, goldGain: 100, translationId: 3737));
            fightingFarmers_questSegment2.parts.Add(GetKillQuestPart(1015, "Beat Chris The Farmer.", EnemyEnum.HUNGRY_PEASANT_CHRISTHEFARMER, 1, xpGain: 125, goldGain: 110, translationId: 3738));

            fightingFarmers.AddQuestSegment(fightingFarmers_questSegment1);
            fightingFarmers.AddQuestSegment(fightingFarmers_questSegment2);

            var hoodedBrotherHoodLonelyManValley = new Quest(QuestId.FindTheBrotherOfTheBrotherHood, "Brother Of The Hooded BrotherHood", 3739);

            var hoodedBrotherHoodLonelyManValley_questSegment1 = new QuestSegment();
            var hoodedBrotherHoodLonelyManValley_questSegment2 = new QuestSegment();

            // A single kill of HOODEDFIGURE_LONLEYMANSTAVERN with missingMapMarkfer true; the
            // reward sits on the return part (xp 350, gold 150).
            hoodedBrotherHoodLonelyManValley_questSegment1.parts.Add(GetKillQuestPart(1016, "There is a brother of the Hooded BrotherHood somewhere in the valley east of Lonely Man's Tavern. Kill him.", EnemyEnum.HOODEDFIGURE_LONLEYMANSTAVERN, 1, missingMapMarkfer: true, translationId: 3740));
            hoodedBrotherHoodLonelyManValley_questSegment2.parts.Add(GetTalkQuestPart(1017, "Return to Shady Sam at the Lonely Man's Tavern.", WorldObjectId.ShadySam, null, 350, 150, false, 3741));

            hoodedBrotherHoodLonelyManValley.AddQuestSegment(hoodedBrotherHoodLonelyManValley_questSegment1);
            hoodedBrotherHoodLonelyManValley.AddQuestSegment(hoodedBrotherHoodLonelyManValley_questSegment2);

            var walkerOfSoilMain = new Quest(QuestId.WalkerOfSoil1, "Walker Of Soil", 3742);

            var walkerOfSoilMain_questSegment1 = new QuestSegment();

            // No status is passed, so the default WorldEventStatus.None applies. The named xp 3000
            // is the highest xp value in this method, and gold is 750.
            walkerOfSoilMain_questSegment1.parts.Add(GetWorldIEventQuestPart(1018, "Finish the Walker of Soil.", WorldEventId.WalkedSoilWalk1, xpGain: 3000, goldGain: 750, translationId: 3743));

            walkerOfSoilMain.AddQuestSegment(walkerOfSoilMain_questSegment1);

            var sarchofagRuinsQuest = new Quest(QuestId.RuinSarchofagQuest, "Sarcophagus Secret", 3744);

            var sarchofagRuinsQuest_questSegment1 = new QuestSegment();
            var sarchofagRuinsQuest_questSegment2 = new QuestSegment();

            // Full positional trace: weight 0, count 1, xp 400, gold 200, hideProgressInUi true,
            // missingMapMarkfer true, then the named translationId.
            sarchofagRuinsQuest_questSegment1.parts.Add(GetInformationGatherQuestPart(1019, "Find the weeping angel in Angel Falls Cemetary.", WorldInformationCategory.WeepingAngel, 0, 1, 400, 200, true, true, translationId: 3745));
            // NoneImportant is filtered out of the talk list. Positional xp 1500, gold 1000,
            // missingMapMarkfer true.
            sarchofagRuinsQuest_questSegment2.parts.Add(GetKillQuestPart(1020, "Investigate the angels clue in Angel Falls Cemetary.", EnemyEnum.STONEGUARDIAN, 1, WorldObjectId.NoneImportant, 1500, 1000, true, translationId: 3746));

            sarchofagRuinsQuest.AddQuestSegment(sarchofagRuinsQuest_questSegment1);
            sarchofagRuinsQuest.AddQuestSegment(sarchofagRuinsQuest_questSegment2);

            var necklaceAmbush = new Quest(QuestId.NecklaceAmbush, "Find The Necklace", 3747);

            var necklaceAmbush_questSegment1 = new QuestSegment();
            var necklaceAmbush_questSegment2 = new QuestSegment();

            // CanOnlyDoOnePart plus segment text with escaped quotes. The two parts below are a
            // kill giving 250 xp and a talk giving 125 gold, both with empty descriptions.
            necklaceAmbush_questSegment2.CanOnlyDoOnePart = true;
            necklaceAmbush_questSegment2.QuestTextTop = "Return to the person \"looking\" for the necklace.";
            necklaceAmbush_questSegment2.questTopTextId = 3749;

            necklaceAmbush_questSegment1.parts.Add(GetKillQuestPart(1101, "Find the necklace", EnemyEnum.NECKLACEAMBUSHER_3, 1, translationId: 3751));
            // Ids 1101100 and 1101200 are derived from 1101, which is used by the first segment's
            // part; all three must stay distinct.
            necklaceAmbush_questSegment2.parts.Add(GetKillQuestPart(1101100, string.Empty, EnemyEnum.NECKLACEAMBUSHER_QUESTGIVER, 1, xpGain: 250));
            necklaceAmbush_questSegment2.parts.Add(GetTalkQuestPart(1101200, string.Empty, WorldObjectId.NecklaceQuestGiver, goldGain: 125));

            necklaceAmbush.AddQuestSegment(necklaceAmbush_questSegment1);
            necklaceAmbush.AddQuestSegment(necklaceAmbush_questSegment2);

            var finCutiePie = new Quest(QuestId.FindCutiePie, "Find Cutie Pie", 3752);

            var finCutiePie_questSegment1 = new QuestSegment();

            // One kill of CUTIEPIEPROTECTOR with no reward. The return part gives xp 400 and gold
            // 150.
            finCutiePie_questSegment1.parts.Add(GetKillQuestPart(1102, "Find Cutie Pie. Search the Koccuburry Caves.", EnemyEnum.CUTIEPIEPROTECTOR, 1, translationId: 3753));

            var finCutiePie_questSegment2 = new QuestSegment();
            finCutiePie_questSegment2.parts.Add(GetTalkQuestPart(1103, "Return to Cutie Pies owner.", WorldObjectId.CutiePieOwner, null, 400, 150, false, 3754));

            finCutiePie.AddQuestSegment(finCutiePie_questSegment1);
            finCutiePie.AddQuestSegment(finCutiePie_questSegment2);

            var adventureKillerQuest = new Quest(QuestId.AdventureKiller, "Kill The Adventure Killer", 3755);

            var adventureKillerQuest_questSegment1 = new QuestSegment();

            // A single kill part giving xp 200 and gold 150 by name.
            adventureKillerQuest_questSegment1.parts.Add(GetKillQuestPart(1104, "Kill the Adventure Killer.", EnemyEnum.ADVENTUREKILLER, 1, xpGain: 200, goldGain: 150, translationId: 3756));

            adventureKillerQuest.AddQuestSegment(adventureKillerQuest_questSegment1);

            var deliphRainQuest = new Quest(QuestId.AlwaysRainingInDeliph, "It's Always Raining In Delphi", 3757);

            var deliphRainQuest_questSegment1 = new QuestSegment();
            var deliphRainQuest_questSegment2 = new QuestSegment();
            var deliphRainQuest_questSegment3 = new QuestSegment();
            var deliphRainQuest_questSegment4 = new QuestSegment();
            var deliphRainQuest_questSegment5 = new QuestSegment();
            var deliphRainQuest_questSegment6 = new QuestSegment();
            var deliphRainQuest_questSegment7 = new QuestSegment();
            var deliphRainQuest_questSegment8 = new QuestSegment();

            // Needs four RainStones entries, with weight 0 and no reward; the return part gives xp
            // 500 and gold 100.
            deliphRainQuest_questSegment1.parts.Add(GetInformationGatherQuestPart(1105, "Visit the four rain stones and scrape the runes from them.", WorldInformationCategory.RainStones, 0, 4, translationId: 3758));
            deliphRainQuest_questSegment2.parts.Add(GetTalkQuestPart(1106, "Return to Charles Mackie.", WorldObjectId.CharlesMackie, null, 500, 100, false, 3759));

            deliphRainQuest_questSegment3.parts.Add(GetTalkQuestPart(1107, "Find the sorceress.", WorldObjectId.RainSorceressTent, translationId: 3760));
            // 1107100 is used because 1107 belongs to the tent part just above it. The map flag is
            // set, and the part gives 350 xp.
            deliphRainQuest_questSegment4.parts.Add(GetTalkQuestPart(1107100, "Find the sorceress. Look around the edge of The Secret Meadow.", WorldObjectId.RainSorceress, xpGain: 350, missingMapMarkfer: true, translationId: 3761));

            // Needs four RainStonesBlood entries. This is a different category from the first
            // rain-stone visit, so progress from that visit is separate.
            deliphRainQuest_questSegment5.parts.Add(GetInformationGatherQuestPart(1108, "Visit the four rain stones again and add your blood to them.", WorldInformationCategory.RainStonesBlood, 0, 4, translationId: 3762));
            deliphRainQuest_questSegment6.parts.Add(GetTalkQuestPart(1109, "Return to Charles Mackie.", WorldObjectId.CharlesMackie, null, 500, 100, false, 3759));

            // Needs five kills of BOARS_RUST. The final return part gives xp 750 and gold 400.
            deliphRainQuest_questSegment7.parts.Add(GetKillQuestPart(1110, "Kill five Rust Boars.", EnemyEnum.BOARS_RUST, 5, translationId: 3763));
            deliphRainQuest_questSegment8.parts.Add(GetTalkQuestPart(1111, "Return to Charles Mackie.", WorldObjectId.CharlesMackie, null, 750, 400, false, 3759));

            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment1);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment2);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment3);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment4);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment5);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment6);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment7);
            deliphRainQuest.AddQuestSegment(deliphRainQuest_questSegment8);

            var riddlerA = new Quest(QuestId.Riddler1, "Solve The Riddle", 3764);

            var riddlerA_questSegment1 = new QuestSegment();

            riddlerA_questSegment1.parts.Add(GetTalkQuestPart(1112, "Solve the riddle.", WorldObjectId.Riddler1, xpGain: 150, translationId: 3765));

            riddlerA.AddQuestSegment(riddlerA_questSegment1);

            // The five riddle quests share a title and a title translation id but differ in
            // QuestId, part id and talker. xp rises by 100 per riddle: 150, 250, 350, 450, 550.
            var riddlerB = new Quest(QuestId.Riddler2, "Solve The Riddle", 3764);

            var riddlerB_questSegment1 = new QuestSegment();

            riddlerB_questSegment1.parts.Add(GetTalkQuestPart(1113, "Solve the riddle.", WorldObjectId.Riddler2, xpGain: 250, translationId: 3765));

            riddlerB.AddQuestSegment(riddlerB_questSegment1);

            var riddlerC = new Quest(QuestId.Riddler3, "Solve The Riddle", 3764);

            var riddlerC_questSegment1 = new QuestSegment();

            riddlerC_questSegment1.parts.Add(GetTalkQuestPart(1114, "Solve the riddle.", WorldObjectId.Riddler3, xpGain: 350, translationId: 3765));

            riddlerC.AddQuestSegment(riddlerC_questSegment1);

            var riddlerD = new Quest(QuestId.Riddler4, "Solve The Riddle", 3764);

            var riddlerD_questSegment1 = new QuestSegment();

            riddlerD_questSegment1.parts.Add(GetTalkQuestPart(1115, "Solve the riddle.", WorldObjectId.Riddler4, xpGain: 450, translationId: 3765));

            riddlerD.AddQuestSegment(riddlerD_questSegment1);

            var riddlerE = new Quest(QuestId.Riddler5, "Solve The Riddle", 3764);

            var riddlerE_questSegment1 = new QuestSegment();

            riddlerE_questSegment1.parts.Add(GetTalkQuestPart(1116, "Solve the riddle.", WorldObjectId.Riddler5, xpGain: 550, translationId: 3765));

            riddlerE.AddQuestSegment(riddlerE_questSegment1);

            var stolenCrossQuest = new Quest(QuestId.TheStolenCross, "The Stolen Cross", 3766);

            var stolenCrossQuest_questSegment1 = new QuestSegment();

            stolenCrossQuest_questSegment1.parts.Add(GetTalkQuestPart(1117, "Find the stolen cross. It's somewhere in Paddock Village.", WorldObjectId.StolenCross, missingMapMarkfer: true, translationId: 3767));

            // Segment 1 is added before segment 2 is even declared. AddQuestSegment order is what
            // matters, so this is still the first segment.
            stolenCrossQuest.AddQuestSegment(stolenCrossQuest_questSegment1);

            var stolenCrossQuest_questSegment2 = new QuestSegment();
            stolenCrossQuest_questSegment2.parts.Add(GetTalkQuestPart(1118, "Return to Shoshanna.", WorldObjectId.Shoshanna, null, 350, 150, false, 3768));

            stolenCrossQuest.AddQuestSegment(stolenCrossQuest_questSegment2);

            var ratTreeQuest = new Quest(QuestId.RatTree, "Rats", 3769);

            var ratTreeQuestSegment1 = new QuestSegment();

            // Matches the overload that takes a list of enemies and a single talk-after object.
            // Six enemy types share one count of 20. The default NoneImportant becomes an empty
            // talk list, and the reward waits on the return part (xp 2500, gold 750).
            ratTreeQuestSegment1.parts.Add(GetKillQuestPart(1119, "Kill 20 rats.", new List<EnemyEnum>() { EnemyEnum.RAT_WILD_1, EnemyEnum.RAT_WILD_2, EnemyEnum.RAT_WILD_3, EnemyEnum.RAT_BLUERAT, EnemyEnum.RAT_SACREDRAT, EnemyEnum.THERATKING }, 20, missingMapMarkfer: true, translationId: 3770));

            var ratTreeQuestSegment2 = new QuestSegment();
            ratTreeQuestSegment2.parts.Add(GetTalkQuestPart(1120, "Return to the tree with the dead rats.", WorldObjectId.RatTree, null, 2500, 750, false, 3771));

            ratTreeQuest.AddQuestSegment(ratTreeQuestSegment1);
            ratTreeQuest.AddQuestSegment(ratTreeQuestSegment2);

            var swampQuest = new Quest(QuestId.SwampQuest, "Swamp Strength", 3772);

            var swampQuestSegment1 = new QuestSegment();
            var swampQuestSegment2 = new QuestSegment();
            var swampQuestSegment3 = new QuestSegment();
            var swampQuestSegment4 = new QuestSegment();

            // Two SwampWarrior types share one count of 8, with missingMapMarkfer true.
            swampQuestSegment1.parts.Add(GetKillQuestPart(1121, "Defeat eight Swamp Warriors in the swamp east of Niwokee.", new List<EnemyEnum>() { EnemyEnum.SWAMPWARRIOR_1, EnemyEnum.SWAMPWARRIOR_2 }, 8, missingMapMarkfer: true, translationId: 3773));
            swampQuestSegment2.parts.Add(GetTalkQuestPart(1122, "Return to the Swamp Guru.", WorldObjectId.Swampguru, null, 1200, 600, false, 3774));

            // A one-element enemy list plus SwampLeader selects the list-based overload with a
            // single talk-after object. Positional xp 500 and gold 200.
            swampQuestSegment3.parts.Add(GetKillQuestPart(1123, "Defeat the Swamp Leader.", new List<EnemyEnum>() { EnemyEnum.SWAMPWARRIOR_LEADER }, 1, WorldObjectId.SwampLeader, 500, 200, false, 3775));

            // Three parallel guru talks, each giving xp 500 and no gold.
            swampQuestSegment4.parts.Add(GetTalkQuestPart(1124, "Talk to the Fire Guru.", WorldObjectId.FireSwampGuru, null, 500, 0, false, 3776));
            swampQuestSegment4.parts.Add(GetTalkQuestPart(1125, "Talk to the Bone Guru.", WorldObjectId.BoneSwampGuru, null, 500, 0, false, 3777));
            swampQuestSegment4.parts.Add(GetTalkQuestPart(1126, "Talk to the Death Guru.", WorldObjectId.DeathSwampGuru, null, 500, 0, false, 3778));

            swampQuest.AddQuestSegment(swampQuestSegment1);
            swampQuest.AddQuestSegment(swampQuestSegment2);
            swampQuest.AddQuestSegment(swampQuestSegment3);
            swampQuest.AddQuestSegment(swampQuestSegment4);

            var missingFishingRod = new Quest(QuestId.MissingFishingRod, "Missing Fishing Rod", 3779);

            var missingFishingRodSegment1 = new QuestSegment();
            var missingFishingRodSegment2 = new QuestSegment();

            // Segment 2 gets CanOnlyDoOnePart. Its two parts below give (400 xp, 0 gold) and (350
            // xp, 200 gold).
            missingFishingRodSegment2.CanOnlyDoOnePart = true;

            // One FISHINGRODTHIEF kill with talk-after FishingRodThief. Positional xp 100, gold
            // 50, missingMapMarkfer true.
            missingFishingRodSegment1.parts.Add(GetKillQuestPart(1127, "Find the person in Easthaven that stole the fishing rod. The thief had a shield and a sword.", new List<EnemyEnum>() { EnemyEnum.FISHINGRODTHIEF }, 1, WorldObjectId.FishingRodThief, 100, 50, true, 3780));
            // 500 - 100 is a constant expression, evaluated at compile time to xp 400, with gold
            // 0.
            missingFishingRodSegment2.parts.Add(GetTalkQuestPart(1128, "Return the fishing rod.", WorldObjectId.FishingRodOwner, null, 500 - 100, 0, false, 3781));
            // 500 - 100 - 50 evaluates to xp 350, and gold is 200.
            missingFishingRodSegment2.parts.Add(GetTalkQuestPart(1129, "Let the neighbour know the fishing rod is gone.", WorldObjectId.FishingRodNeighbour, null, 500 - 100 - 50, 200, false, 3782));

            missingFishingRod.AddQuestSegment(missingFishingRodSegment1);
            missingFishingRod.AddQuestSegment(missingFishingRodSegment2);

            var cursedChurch = new Quest(QuestId.TheCursedChurch, "The Cursed Church", 3783);

            var cursedChurchSegment1 = new QuestSegment();

            // Four cursed-church enemy types share one count of 15. NoneImportant is filtered out,
            // and the named rewards are xp 850 and gold 750.
            cursedChurchSegment1.parts.Add(GetKillQuestPart(1130, "Vanquish the evil present at the church.", new List<EnemyEnum>() { EnemyEnum.CURSEDCHURCH1, EnemyEnum.CURSEDCHURCH2, EnemyEnum.CURSEDCHURCH3, EnemyEnum.CURSEDCHURCH4 }, 15, WorldObjectId.NoneImportant, xpGain: 850, goldGain: 750, translationId: 3784));

            cursedChurch.AddQuestSegment(cursedChurchSegment1);

            var inaZenitQuest = new Quest(QuestId.ItsJustBusiness, "Just Business", 3785);

            var inaZenitQuest_questSegment1 = new QuestSegment();
            var inaZenitQuest_questSegment2 = new QuestSegment();

            // Named arguments may appear in any order after the positional ones, so translationId
            // before xpGain is valid. Each dealer kill gives xp 250.
            inaZenitQuest_questSegment1.parts.Add(GetKillQuestPart(1131, "Kill the dealer in Koccuburry Caves.", new List<EnemyEnum>() { EnemyEnum.DEALERCAVES }, 1, missingMapMarkfer: false, translationId: 3786, xpGain: 250));
            inaZenitQuest_questSegment1.parts.Add(GetKillQuestPart(1132, "Kill the dealer in the swamp west of Woodland Markets.", new List<EnemyEnum>() { EnemyEnum.DEALERSWAMP }, 1, missingMapMarkfer: false, translationId: 3787, xpGain: 250));

            // 500 - 250 evaluates to xp 250, and gold is also 250.
            inaZenitQuest_questSegment2.parts.Add(GetTalkQuestPart(1133, "Return to the seller.", WorldObjectId.WaresSellerWoodlandMarket, null, 500 - 250, 250, false, 3788));

            inaZenitQuest.AddQuestSegment(inaZenitQuest_questSegment1);
            inaZenitQuest.AddQuestSegment(inaZenitQuest_questSegment2);

            var ironMineQuest = new Quest(QuestId.IronMines, "Iron Mines", 3789);

            var ironMineQuest_questSegment1 = new QuestSegment();
            var ironMineQuest_questSegment2 = new QuestSegment();
            var ironMineQuest_questSegment3 = new QuestSegment();
            var ironMineQuest_questSegment4 = new QuestSegment();

            // Investigation parts in this quest give xp only: 250, then 100, then 250.
            ironMineQuest_questSegment1.parts.Add(GetTalkQuestPart(1134, "Investigate the Iron Mines.", WorldObjectId.IronMine, null, 250, 0, false, 3790));
            ironMineQuest_questSegment2.parts.Add(GetTalkQuestPart(1135, "Find a keeper of the shade that has knowledge about the creature in the mines.", WorldObjectId.KepperOfShadeIronMine, null, 100, 0, false, 3791));
            ironMineQuest_questSegment3.parts.Add(GetTalkQuestPart(1136, "Find the salt stone north of Kamengrad Ruins.", WorldObjectId.SaltStone, null, 250, 0, false, 3792));
            // goldGain is named before xpGain, but the values still reach the right parameters: xp
            // 250, gold 300, stored as SetGoldAndXp(300, 250).
            ironMineQuest_questSegment4.parts.Add(GetKillQuestPart(1137, "Use the salt to wake the creature. Then kill it.", EnemyEnum.IRONMINECREATUE, 1, translationId: 3793, goldGain: 300, xpGain: 250));

            ironMineQuest.AddQuestSegment(ironMineQuest_questSegment1);
            ironMineQuest.AddQuestSegment(ironMineQuest_questSegment2);
            ironMineQuest.AddQuestSegment(ironMineQuest_questSegment3);
            ironMineQuest.AddQuestSegment(ironMineQuest_questSegment4);

            var booksQuest = new Quest(QuestId.LostBookBox, "Lost Book Box", 3794);

            var booksQuest_questSegment1 = new QuestSegment();
            var booksQuest_questSegment2 = new QuestSegment();

            // missingMapMarkfer true and no rewards; the return part gives xp 125 and gold 75.
            booksQuest_questSegment1.parts.Add(GetTalkQuestPart(1138, "Find the book box inside the university building. The same building the council resides in.", WorldObjectId.BookBox, missingMapMarkfer: true, translationId: 3795));
            booksQuest_questSegment2.parts.Add(GetTalkQuestPart(1139, "Return to Ervin.", WorldObjectId.Ervin, null, 125, 75, false, 3796));

            booksQuest.AddQuestSegment(booksQuest_questSegment1);
            booksQuest.AddQuestSegment(booksQuest_questSegment2);

            var autographsForMrsMorana = new Quest(QuestId.SignTheBook, "Sign The Book", 3797);

            var autographsForMrsMorana_questSegment1 = new QuestSegment();
            var autographsForMrsMorana_questSegment2 = new QuestSegment();

            // Seven parallel autograph parts, each giving xp 100 and gold 50, so 700 xp and 350
            // gold for all seven. The return part adds xp 1000 and gold 650.
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1140, "Get Florences autograph.", WorldObjectId.Author1, null, 100, 50, false, 3798));
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1141, "Get Max Fences autograph.", WorldObjectId.Author2, null, 100, 50, false, 3799));
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1142, "Get K.T.T. Holkens autograph.", WorldObjectId.Author3, null, 100, 50, false, 3800));
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1143, "Get Womenbrush Threepwoods autograph.", WorldObjectId.Author4, null, 100, 50, false, 3801));
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1144, "Get Attila Anderssons autograph.", WorldObjectId.Author5, null, 100, 50, false, 3802));
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1145, "Get Erica the Hermit´s autograph.", WorldObjectId.Author6, null, 100, 50, false, 3803));
            autographsForMrsMorana_questSegment1.parts.Add(GetTalkQuestPart(1146, "Get Books autograph.", WorldObjectId.Author7, null, 100, 50, false, 3804));
            autographsForMrsMorana_questSegment2.parts.Add(GetTalkQuestPart(1147, "Return to Morana.", WorldObjectId.Morana, null, 1000, 650, false, 3805));

            autographsForMrsMorana.AddQuestSegment(autographsForMrsMorana_questSegment1);
            autographsForMrsMorana.AddQuestSegment(autographsForMrsMorana_questSegment2);

            var shapeShifterQuest = new Quest(QuestId.ShapeShifterAmongUs, "Shapeshifter Among Us", 3806);

            var shapeShifterQuest_questSegment1 = new QuestSegment();
            var shapeShifterQuest_questSegment2 = new QuestSegment();
            var shapeShifterQuest_questSegment3 = new QuestSegment();

            // Escaped quotes embed the reveal phrases in the description. The kill gives no
            // reward.
            shapeShifterQuest_questSegment1.parts.Add(GetKillQuestPart(1148, "Find the shapeshifter in Kamengrad. Shapeshifters start their sentences with \"It seems like\" and answering \"Let's agree to disagree\" will reveal them.", EnemyEnum.SHAPESHIFTER, 1, missingMapMarkfer: true, translationId: 3807));
            shapeShifterQuest_questSegment2.parts.Add(GetTalkQuestPart(1149, "Return to Felix and let him know you found the shapeshifter", WorldObjectId.Felix, null, 300, 300, false, 3808));
            // The third segment comes after the report to Felix and carries its own reward of 800
            // xp, with missingMapMarkfer true.
            shapeShifterQuest_questSegment3.parts.Add(GetKillQuestPart(1150, "Find the shapeshifter in Easthaven. Shapeshifters start their sentences with \"It seems like\" and answering \"Let's agree to disagree\" will reveal them.", EnemyEnum.SHAPESHIFTER_2, 1, xpGain: 800, missingMapMarkfer: true, translationId: 3809));

            shapeShifterQuest.AddQuestSegment(shapeShifterQuest_questSegment1);
            shapeShifterQuest.AddQuestSegment(shapeShifterQuest_questSegment2);
            shapeShifterQuest.AddQuestSegment(shapeShifterQuest_questSegment3);

            var aendisaRuinsQuest = new Quest(QuestId.AendiseaRuins, "The Ruins Of Aendisea", 3810);

            var aendisaRuinsQuest_questSegment1 = new QuestSegment();
            var aendisaRuinsQuest_questSegment2 = new QuestSegment();

            // Segment text plus two parallel parts: an inscription talk part and a kill part in
            // which four enemy types share a count of 8.
            aendisaRuinsQuest_questSegment1.QuestTextTop = "Go to the ruins of Aendisea. They are far south of Kamengrad.";
            aendisaRuinsQuest_questSegment1.questTopTextId = 3811;
            aendisaRuinsQuest_questSegment1.parts.Add(GetTalkQuestPart(1151, "Find some kind of scripture or inscription to get more info about the ruins.", WorldObjectId.AendiseaInscription, translationId: 3812));
            aendisaRuinsQuest_questSegment1.parts.Add(GetKillQuestPart(1152, "Kill eight creatures found in the Ruins of Aendisea.", new List<EnemyEnum>() { EnemyEnum.AENDDISARUINS1, EnemyEnum.AENDDISARUINS2, EnemyEnum.AENDDISARUINS3, EnemyEnum.AENDDISARUINS4 }, 8, missingMapMarkfer: true, translationId: 3813));
            aendisaRuinsQuest_questSegment2.parts.Add(GetTalkQuestPart(1153, "Return to Ljubica.", WorldObjectId.Ljubica, null, 1000, 400, false, 3814));

            aendisaRuinsQuest.AddQuestSegment(aendisaRuinsQuest_questSegment1);
            aendisaRuinsQuest.AddQuestSegment(aendisaRuinsQuest_questSegment2);

            var executedByAFan = new Quest(QuestId.Hanged, "Hanged", 3815);

            var executedByAFan_questSegment1 = new QuestSegment();
            var executedByAFan_questSegment2 = new QuestSegment();
            var executedByAFan_questSegment3 = new QuestSegment();

            executedByAFan_questSegment1.QuestTextTop = "Examine the hanged bodies.";
            executedByAFan_questSegment1.questTopTextId = 3816;
            // 1153 is already used by the Ljubica part above, so this part uses 1153100. A second
            // 1153 would make the editor-only dictionary check throw.
            executedByAFan_questSegment1.parts.Add(GetTalkQuestPart(1153100, "First body examined.", WorldObjectId.HangedPlace1, xpGain: 100, translationId: 3817));
            executedByAFan_questSegment1.parts.Add(GetTalkQuestPart(1154, "Second body examined.", WorldObjectId.HangedPlace2, xpGain: 100, translationId: 3818));
            executedByAFan_questSegment1.parts.Add(GetTalkQuestPart(1155, "Third body examined.", WorldObjectId.HangedPlace3, xpGain: 100, translationId: 3819));
            executedByAFan_questSegment1.parts.Add(GetTalkQuestPart(1156, "Forth body examined.", WorldObjectId.HangedPlace4, xpGain: 100, translationId: 3820));
            executedByAFan_questSegment1.parts.Add(GetTalkQuestPart(1157, "Fifth body examined.", WorldObjectId.HangedPlace5, xpGain: 100, translationId: 3821));
            executedByAFan_questSegment2.parts.Add(GetTalkQuestPart(1158, "Return to Distup Sey.", WorldObjectId.DistupSey, xpGain: 100, translationId: 3822));
            executedByAFan_questSegment3.parts.Add(GetKillQuestPart(1159, "Kill The Executioner.", EnemyEnum.EXECUTIONER, 1, xpGain: 250, goldGain: 250, translationId: 3823));

            executedByAFan.AddQuestSegment(executedByAFan_questSegment1);
            executedByAFan.AddQuestSegment(executedByAFan_questSegment2);
            executedByAFan.AddQuestSegment(executedByAFan_questSegment3);

            var tomislavsLastWish = new Quest(QuestId.LastWish, "Last Wish", 3824);

            var tomislavsLastWish_questSegment1 = new QuestSegment();
            var tomislavsLastWish_questSegment2 = new QuestSegment();
            var tomislavsLastWish_questSegment3 = new QuestSegment();

            tomislavsLastWish_questSegment1.parts.Add(GetTalkQuestPart(1160, "Find and read the last note from Tomislav's father.", WorldObjectId.LastNote, xpGain: 100, translationId: 3825));

            // Segment text describes all three clue parts below. Each clue gives 500 xp, and only
            // the first clue sets missingMapMarkfer.
            tomislavsLastWish_questSegment2.QuestTextTop = "According to the note Tomislav's father left three clues, one at each tavern that can be found when traveling the roads. Whatever that means.";
            tomislavsLastWish_questSegment2.questTopTextId = 3826;
            tomislavsLastWish_questSegment2.parts.Add(GetTalkQuestPart(1161, "First Clue.", WorldObjectId.LastNoteFirstClue, missingMapMarkfer: true, translationId: 3827, xpGain: 500));
            tomislavsLastWish_questSegment2.parts.Add(GetTalkQuestPart(1162, "Second Clue.", WorldObjectId.LastNoteSecondClue, translationId: 3828, xpGain: 500));
            tomislavsLastWish_questSegment2.parts.Add(GetTalkQuestPart(1163, "Third Clue.", WorldObjectId.LastNoteThirdClue, translationId: 3829, xpGain: 500));

            // Named rewards: xp 300 and gold 1000, with missingMapMarkfer true.
            tomislavsLastWish_questSegment3.parts.Add(GetTalkQuestPart(1164, "Find the hidden inheritance.", WorldObjectId.LastNoteTreasure, xpGain: 300, goldGain: 1000, missingMapMarkfer: true, translationId: 3830));

            tomislavsLastWish.AddQuestSegment(tomislavsLastWish_questSegment1);
            tomislavsLastWish.AddQuestSegment(tomislavsLastWish_questSegment2);
            tomislavsLastWish.AddQuestSegment(tomislavsLastWish_questSegment3);

            var masterTheHuntPart2 = new Quest(QuestId.MasterTheHuntPart2, "Master the Hunt - Part 2", 3831);

            var masterTheHuntPart2_questSegment1 = new QuestSegment();
            var masterTheHuntPart2_questSegment2 = new QuestSegment();
            var masterTheHuntPart2_questSegment3 = new QuestSegment();
            var masterTheHuntPart2_questSegment4 = new QuestSegment();
            var masterTheHuntPart2_questSegment5 = new QuestSegment();
            var masterTheHuntPart2_questSegment6 = new QuestSegment();

            // The same hunt-and-report pattern as the first Master The Hunt, with larger report
            // rewards: 450/250, 550/350, 800/400 (xp/gold).
            masterTheHuntPart2_questSegment1.parts.Add(GetKillQuestPart(1165, "Kill five Lesser Dark Spirits. They can be found in The forest north of Kamengrad.", EnemyEnum.SPIRIT_02_WILD_1, 5, missingMapMarkfer: true, translationId: 3832));
            masterTheHuntPart2_questSegment2.parts.Add(GetTalkQuestPart(1166, "Report back to Master of Lav.", WorldObjectId.MasterHunterLav, null, 450, 250, false, 3833));

            masterTheHuntPart2_questSegment3.parts.Add(GetKillQuestPart(1167, "Kill three Large Dark Spirits. Find them in the Kamengrad ruins. The can also be found in some of the houses in the ruins.", EnemyEnum.SPIRIT_02_WILD_2, 3, missingMapMarkfer: true, translationId: 3834));
            masterTheHuntPart2_questSegment4.parts.Add(GetTalkQuestPart(1168, "Report back to Master of Lav.", WorldObjectId.MasterHunterLav, null, 550, 350, false, 3833));

            masterTheHuntPart2_questSegment5.parts.Add(GetKillQuestPart(1169, "Find the boar that have been taken over by a spirit. Search The Dreary Mire.", EnemyEnum.KAMENGRADLARGEDARKBOARSPIRIT, 1, missingMapMarkfer: true, translationId: 3835));
            masterTheHuntPart2_questSegment6.parts.Add(GetTalkQuestPart(1170, "Report back to Master of Lav.", WorldObjectId.MasterHunterLav, null, 800, 400, false, 3833));

            masterTheHuntPart2.AddQuestSegment(masterTheHuntPart2_questSegment1);
            masterTheHuntPart2.AddQuestSegment(masterTheHuntPart2_questSegment2);
            masterTheHuntPart2.AddQuestSegment(masterTheHuntPart2_questSegment3);
            masterTheHuntPart2.AddQuestSegment(masterTheHuntPart2_questSegment4);
            masterTheHuntPart2.AddQuestSegment(masterTheHuntPart2_questSegment5);
            masterTheHuntPart2.AddQuestSegment(masterTheHuntPart2_questSegment6);

            var masterTheHuntPart3 = new Quest(QuestId.MasterTheHuntPart3, "Master The Hunt - Part 3", 3836);

            var masterTheHuntPart3_questSegment1 = new QuestSegment();
            var masterTheHuntPart3_questSegment2 = new QuestSegment();
            var masterTheHuntPart3_questSegment3 = new QuestSegment();
            var masterTheHuntPart3_questSegment4 = new QuestSegment();
            var masterTheHuntPart3_questSegment5 = new QuestSegment();
            var masterTheHuntPart3_questSegment6 = new QuestSegment();

            // Third hunting chain; the reports give 750/450, 1000/550, 1250/650 (xp/gold).
            masterTheHuntPart3_questSegment1.parts.Add(GetKillQuestPart(1171, "Kill four lesser swampcrawler in the Grassy area north of Nyssa's Lake.", EnemyEnum.SWAMPSOUTHEH_WILD_1, 4, missingMapMarkfer: true, translationId: 3837));
            masterTheHuntPart3_questSegment2.parts.Add(GetTalkQuestPart(1172, "Return to Master Hunter Hakan.", WorldObjectId.MasterHunterHakan, null, 750, 450, false, 3838));

            masterTheHuntPart3_questSegment3.parts.Add(GetKillQuestPart(1173, "Kill three armored trolls in Troldeskoven.", EnemyEnum.TROLDESKOV_WILD_1, 3, missingMapMarkfer: true, translationId: 3839));
            masterTheHuntPart3_questSegment4.parts.Add(GetTalkQuestPart(1174, "Return to Master Hunter Hakan.", WorldObjectId.MasterHunterHakan, null, 1000, 550, false, 3838));

            masterTheHuntPart3_questSegment5.parts.Add(GetKillQuestPart(1175, "Kill the Gruesome Tree troll. It has a cave in the mountain north of Troldeskoven.", EnemyEnum.GRUESOMETREETROLL, 1, missingMapMarkfer: true, translationId: 3840));
            masterTheHuntPart3_questSegment6.parts.Add(GetTalkQuestPart(1176, "Return to Master Hunter Hakan.", WorldObjectId.MasterHunterHakan, null, 1250, 650, false, 3838));

            masterTheHuntPart3.AddQuestSegment(masterTheHuntPart3_questSegment1);
            masterTheHuntPart3.AddQuestSegment(masterTheHuntPart3_questSegment2);
            masterTheHuntPart3.AddQuestSegment(masterTheHuntPart3_questSegment3);
            masterTheHuntPart3.AddQuestSegment(masterTheHuntPart3_questSegment4);
            masterTheHuntPart3.AddQuestSegment(masterTheHuntPart3_questSegment5);
            masterTheHuntPart3.AddQuestSegment(masterTheHuntPart3_questSegment6);

            var clearEasthavenCryptsQuest = new Quest(QuestId.KillMonstersInCrypt, "Cleanse The Crypts", 3841);

            var clearEasthavenCryptsQuest_questSegment1 = new QuestSegment();
            var clearEasthavenCryptsQuest_questSegment2 = new QuestSegment();

            // Two parallel crypt kills with no reward; the return part gives xp 700 and no gold.
            clearEasthavenCryptsQuest_questSegment1.parts.Add(GetKillQuestPart(1177, "North Crypt cleansed.", EnemyEnum.CRYPTSEASTHAVEN1, 1, translationId: 3842));
            clearEasthavenCryptsQuest_questSegment1.parts.Add(GetKillQuestPart(1178, "South Crypt cleansed.", EnemyEnum.CRYPTSEASTHAVEN2, 1, translationId: 3843));
            clearEasthavenCryptsQuest_questSegment2.parts.Add(GetTalkQuestPart(1179, "Return to Holy Hans.", WorldObjectId.HolyHans, null, 700, 0, false, 3844));

            clearEasthavenCryptsQuest.AddQuestSegment(clearEasthavenCryptsQuest_questSegment1);
            clearEasthavenCryptsQuest.AddQuestSegment(clearEasthavenCryptsQuest_questSegment2);

            var kevinVamp = new Quest(QuestId.KevinTheVampire, "Kevin", 3845);

            var kevinVamp_questSegment1 = new QuestSegment();

            // Positional trace: xp 950, gold 550, missingMapMarkfer true.
            kevinVamp_questSegment1.parts.Add(GetTalkQuestPart(1180, "Find Kevin in Troldeskoven.", WorldObjectId.KevinTheVampire, null, 950, 550, true, 3846));

            kevinVamp.AddQuestSegment(kevinVamp_questSegment1);

            var crabSticksQuest = new Quest(QuestId.FindRedBarrels, "Crab Sticks", 3847);

            var crabSticksQuest_questSegment1 = new QuestSegment();
            var crabSticksQuest_questSegment2 = new QuestSegment();

            // Needs twelve FindBarrels entries, with weight 0 and missingMapMarkfer true.
            crabSticksQuest_questSegment1.parts.Add(GetInformationGatherQuestPart(1181, "Find barrels with crab sticks in Easthaven.", WorldInformationCategory.FindBarrels, 0, 12, missingMapMarkfer: true, translationId: 3848));
            crabSticksQuest_questSegment2.parts.Add(GetTalkQuestPart(1182, "Return to hung-over man.", WorldObjectId.HungoverMan, null, 800, 350, false, 3849));

            crabSticksQuest.AddQuestSegment(crabSticksQuest_questSegment1);
            crabSticksQuest.AddQuestSegment(crabSticksQuest_questSegment2);

            var ringInTreeQuest = new Quest(QuestId.FindRingInTreeStump, "Ring In Tree Stump", 3850);

            var ringInTreeQuest_questSegment1 = new QuestSegment();
            var ringInTreeQuest_questSegment2 = new QuestSegment();

            // Zero rewards are passed explicitly so that missingMapMarkfer true can follow
            // positionally.
            ringInTreeQuest_questSegment1.parts.Add(GetTalkQuestPart(1183, "Find the ring in a tree-stump in the field of tree stumps north-east of Avan.", WorldObjectId.RingInTreeStump, null, 0, 0, true, 3851));
            ringInTreeQuest_questSegment2.parts.Add(GetTalkQuestPart(1184, "Return to Jessica Folk.", WorldObjectId.JessicaFolk, null, 550, 300, false, 3852));

            ringInTreeQuest.AddQuestSegment(ringInTreeQuest_questSegment1);
            ringInTreeQuest.AddQuestSegment(ringInTreeQuest_questSegment2);

            var tournamentOfDuelsQuest = new Quest(QuestId.TournamentOfDuels, "Tournament Of Duels", 3853);

            var tournamentOfDuelsQuest_questSegment1 = new QuestSegment();
            var tournamentOfDuelsQuest_questSegment2 = new QuestSegment();
            var tournamentOfDuelsQuest_questSegment3 = new QuestSegment();
            var tournamentOfDuelsQuest_questSegment4 = new QuestSegment();
            var tournamentOfDuelsQuest_questSegment5 = new QuestSegment();

            // Five sequential duel segments, one kill each. xp rises 700, 800, 900, 1000, 1500,
            // and gold rises 150, 250, 400, 500, 800.
            tournamentOfDuelsQuest_questSegment1.parts.Add(GetKillQuestPart(1185, "Win the first combat in the Tournament of Duels.", EnemyEnum.DUELTOURNAMENT1, 1, xpGain: 700, goldGain: 150, translationId: 3854));
            tournamentOfDuelsQuest_questSegment2.parts.Add(GetKillQuestPart(1186, "Win the second combat in the Tournament of Duels.", EnemyEnum.DUELTOURNAMENT2, 1, xpGain: 800, goldGain: 250, translationId: 3855));
            tournamentOfDuelsQuest_questSegment3.parts.Add(GetKillQuestPart(1187, "Win the third combat in the Tournament of Duels.", EnemyEnum.DUELTOURNAMENT3, 1, xpGain: 900, goldGain: 400, translationId: 3856));
            tournamentOfDuelsQuest_questSegment4.parts.Add(GetKillQuestPart(1188, "Win the fourth combat in the Tournament of Duels.", EnemyEnum.DUELTOURNAMENT4, 1, xpGain: 1000, goldGain: 500, translationId: 3857));
            tournamentOfDuelsQuest_questSegment5.parts.Add(GetKillQuestPart(1189, "Win the final combat in the Tournament of Duels.", EnemyEnum.DUELTOURNAMENT5, 1, xpGain: 1500, goldGain: 800, translationId: 3858));

            tournamentOfDuelsQuest.AddQuestSegment(tournamentOfDuelsQuest_questSegment1);
            tournamentOfDuelsQuest.AddQuestSegment(tournamentOfDuelsQuest_questSegment2);
            tournamentOfDuelsQuest.AddQuestSegment(tournamentOfDuelsQuest_questSegment3);
            tournamentOfDuelsQuest.AddQuestSegment(tournamentOfDuelsQuest_questSegment4);
            tournamentOfDuelsQuest.AddQuestSegment(tournamentOfDuelsQuest_questSegment5);

            var putFlowersOnGraves = new Quest(QuestId.FlowersOnGrave, "Flowers On Graves", 3859);

            var putFlowersOnGraves_questSegment1 = new QuestSegment();
            var putFlowersOnGraves_questSegment2 = new QuestSegment();

            // hideProgressInUi and missingMapMarkfer are named with their default value false, so
            // the result is the same as leaving them out.
            putFlowersOnGraves_questSegment1.parts.Add(GetInformationGatherQuestPart(1190, "Put flowers on family graves.", WorldInformationCategory.FlowersOnGrave, 0, 5, hideProgressInUi: false, missingMapMarkfer: false, translationId: 3860));
            putFlowersOnGraves_questSegment2.parts.Add(GetTalkQuestPart(1191, "Return to Old Gunh Illa Henderson.", WorldObjectId.OldGunhIlla, null, 1000, 400, false, 3861));

            putFlowersOnGraves.AddQuestSegment(putFlowersOnGraves_questSegment1);
            putFlowersOnGraves.AddQuestSegment(putFlowersOnGraves_questSegment2);

            var helpThePotionMakerQuest = new Quest(QuestId.HelpThePotionMaker, "Help The Potion Maker", 3862);

            var helpThePotionMakerQuest_questSegment1 = new QuestSegment();
            var helpThePotionMakerQuest_questSegment2 = new QuestSegment();

            // Segment 1 mixes three talk parts with one information-gather part (count 1,
            // hideProgressInUi true), all in parallel with no rewards.
            helpThePotionMakerQuest_questSegment1.parts.Add(GetTalkQuestPart(1192, "Find some moldy moss.", WorldObjectId.MoldyMoss, translationId: 3863));
            helpThePotionMakerQuest_questSegment1.parts.Add(GetTalkQuestPart(1193, "Buy some bottled wind.", WorldObjectId.BottledWind, translationId: 3864));
            helpThePotionMakerQuest_questSegment1.parts.Add(GetInformationGatherQuestPart(1194, "Buy a used compass magnet.", WorldInformationCategory.UsedCompassMagnet, 0, 1, hideProgressInUi: true, translationId: 3865));
            helpThePotionMakerQuest_questSegment1.parts.Add(GetTalkQuestPart(1195, "Find a hairy bat.", WorldObjectId.HairyBat, translationId: 3866));

            // Kept in a variable so items can be appended before it joins the segment. Positional
            // xp 1000 and gold 300.
            var legendaryPotionsTalkQuestPart = GetTalkQuestPart(1196, "Return to the potion maker in Easthaven.", WorldObjectId.PotionMakerEH, null, 1000, 300, false, 3867);
            // itemGained must already be a list when the constructor returns, or Add throws. The
            // same id is added twice, so the list holds two entries, and nothing here removes
            // duplicates.
            legendaryPotionsTalkQuestPart.itemGained.Add(GameConstants.TravelPotionId);
            legendaryPotionsTalkQuestPart.itemGained.Add(GameConstants.TravelPotionId);
            helpThePotionMakerQuest_questSegment2.parts.Add(legendaryPotionsTalkQuestPart);

            helpThePotionMakerQuest.AddQuestSegment(helpThePotionMakerQuest_questSegment1);
            helpThePotionMakerQuest.AddQuestSegment(helpThePotionMakerQuest_questSegment2);

            var easthavenDemonQuest = new Quest(QuestId.ADemonInTheHouse, "Unwanted Demon", 3868);

            var easthavenDemonQuest_questSegment1 = new QuestSegment();
            var easthavenDemonQuest_questSegment2 = new QuestSegment();
            var easthavenDemonQuest_questSegment3 = new QuestSegment();
            var easthavenDemonQuest_questSegment4 = new QuestSegment();
            var easthavenDemonQuest_questSegment5 = new QuestSegment();
            var easthavenDemonQuest_questSegment6 = new QuestSegment();

            // The demon chain runs one kill per segment, apart from the potion-seller talk. xp
            // rises 400, 150, 500, 700, 1000, 1400, and gold is always 0.
            easthavenDemonQuest_questSegment1.parts.Add(GetKillQuestPart(1197, "Kill the demon in the house.", EnemyEnum.HOUSEDEMON1, 1, WorldObjectId.WomenInDistressDemoinInHouse, xpGain: 400, goldGain: 0, translationId: 3869));
            easthavenDemonQuest_questSegment2.parts.Add(GetTalkQuestPart(1198, "Go the the seller of the potion of drunkenness.", WorldObjectId.DemonPotionSeller, xpGain: 150, translationId: 3870));
            easthavenDemonQuest_questSegment3.parts.Add(GetKillQuestPart(1199, "Drive the demon further into the graveyard.", EnemyEnum.HOUSEDEMON2, 1, xpGain: 500, goldGain: 0, translationId: 3871));
            easthavenDemonQuest_questSegment4.parts.Add(GetKillQuestPart(1200, "Drive the demon further into the graveyard.", EnemyEnum.HOUSEDEMON3, 1, xpGain: 700, goldGain: 0, translationId: 3871));
            easthavenDemonQuest_questSegment5.parts.Add(GetKillQuestPart(1201, "Drive the demon further into the graveyard.", EnemyEnum.HOUSEDEMON4, 1, xpGain: 1000, goldGain: 0, translationId: 3871));
            easthavenDemonQuest_questSegment6.parts.Add(GetKillQuestPart(1202, "Kill the demon.", EnemyEnum.HOUSEDEMON5, 1, xpGain: 1400, goldGain: 0, translationId: 3872));

            easthavenDemonQuest.AddQuestSegment(easthavenDemonQuest_questSegment1);
            easthavenDemonQuest.AddQuestSegment(easthavenDemonQuest_questSegment2);
            easthavenDemonQuest.AddQuestSegment(easthavenDemonQuest_questSegment3);
            easthavenDemonQuest.AddQuestSegment(easthavenDemonQuest_questSegment4);
            easthavenDemonQuest.AddQuestSegment(easthavenDemonQuest_questSegment5);
            easthavenDemonQuest.AddQuestSegment(easthavenDemonQuest_questSegment6);

            var easthavenCult = new Quest(QuestId.TheCult, "The Cult", 3873);

            var easthavenCult_questSegment1 = new QuestSegment();
            var easthavenCult_questSegment2 = new QuestSegment();
            var easthavenCult_questSegment3 = new QuestSegment();
            var easthavenCult_questSegment4 = new QuestSegment();
            var easthavenCult_questSegment5 = new QuestSegment();
            var easthavenCult_questSegment6 = new QuestSegment();
            var easthavenCult_questSegment7 = new QuestSegment();
            var easthavenCult_questSegment8 = new QuestSegment();

            // Cult rewards are xp-heavy: 100 for the first talk, 125 for each of the three
            // searches, then 250 xp and 450 gold on returning.
            easthavenCult_questSegment1.parts.Add(GetTalkQuestPart(1203, "Go to the Shambled Alley.", WorldObjectId.Hedvig, xpGain: 100, translationId: 3874));
            easthavenCult_questSegment2.parts.Add(GetTalkQuestPart(1204, "First cult hideout searched.", WorldObjectId.CultClue1, xpGain: 125, translationId: 3875));
            easthavenCult_questSegment2.parts.Add(GetTalkQuestPart(1205, "Second cult hideout searched.", WorldObjectId.CultClue2, xpGain: 125, translationId: 3876));
            easthavenCult_questSegment2.parts.Add(GetTalkQuestPart(1206, "Third cult hideout serched.", WorldObjectId.CultClue3, xpGain: 125, translationId: 3877));
            // 1206100 is used because 1206 belongs to the third search part in the segment above.
            easthavenCult_questSegment3.parts.Add(GetTalkQuestPart(1206100, "Return to Hedvig.", WorldObjectId.Hedvig, xpGain: 250, goldGain: 450, translationId: 3878));
            easthavenCult_questSegment5.parts.Add(GetKillQuestPart(1207, "Stop the shipment with the secret weapon.", EnemyEnum.WAGONGUARD3, 1, translationId: 3879));
            // 1207100 is used because 1207 belongs to the shipment kill just above it.
            easthavenCult_questSegment6.parts.Add(GetTalkQuestPart(1207100, "Exchange the contents of the weapon wagons.", WorldObjectId.CultWeaponWagon, translationId: 3880));
            easthavenCult_questSegment7.parts.Add(GetTalkQuestPart(1208, "Return to Hedvig.", WorldObjectId.Hedvig, xpGain: 750, goldGain: 450, translationId: 3878));
            easthavenCult_questSegment8.parts.Add(GetKillQuestPart(1209, "Attack the cult at the town square.", EnemyEnum.CULTLEADER2, 1, xpGain: 1300, translationId: 3881));

            easthavenCult.AddQuestSegment(easthavenCult_questSegment1);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment2);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment3);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment4);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment5);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment6);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment7);
            easthavenCult.AddQuestSegment(easthavenCult_questSegment8);

            var treeHuggerQuest = new Quest(QuestId.HealingTheOak, "Healing The Oak", 3882);

            var treeHuggerQuest_questSegment1 = new QuestSegment();
            var treeHuggerQuest_questSegment2 = new QuestSegment();

            // Needs four OakHealingBushes entries, with both flags named false.
            treeHuggerQuest_questSegment1.parts.Add(GetInformationGatherQuestPart(1210, "Find the Oaken Oak healing bushes.", WorldInformationCategory.OakHealingBushes, 0, 4, hideProgressInUi: false, missingMapMarkfer: false, translationId: 3883));
            treeHuggerQuest_questSegment2.parts.Add(GetTalkQuestPart(1211, "Return to the tree hugger.", WorldObjectId.TreeHugger, null, 1100, 300, false, 3884));

            treeHuggerQuest.AddQuestSegment(treeHuggerQuest_questSegment1);
            treeHuggerQuest.AddQuestSegment(treeHuggerQuest_questSegment2);

            var masterTheHuntFinalPartQuest = new Quest(QuestId.MasterTheHuntFinalPart, "Master The Hunt - Final Part", 3885);

            var masterHunterQuest_questSegment1 = new QuestSegment();
            var masterHunterQuest_questSegment2 = new QuestSegment();
            var masterHunterQuest_questSegment3 = new QuestSegment();

            masterHunterQuest_questSegment1.parts.Add(GetTalkQuestPart(1212, "Talk to Master Hunter Bromir.", WorldObjectId.MasterHunterBromir, translationId: 3886));
            // amountToKill is named in its own position, which C# allows before later named
            // arguments. The count to kill is 6.
            masterHunterQuest_questSegment2.parts.Add(GetKillQuestPart(1213, "Kill 6 Swamp Devoters in the swamps east of the church in Avan", EnemyEnum.FINALMASTERTHEHUNT1_WILD, amountToKill: 6, translationId: 3887));
            masterHunterQuest_questSegment2.parts.Add(GetKillQuestPart(1214, "Kill 6 Void Vandals at Hunter's Lake", EnemyEnum.FINALMASTERTHEHUNT2_WILD, amountToKill: 6, translationId: 3888));
            masterHunterQuest_questSegment2.parts.Add(GetKillQuestPart(1215, "Kill the Bug Summoner in the Swamps east of The Ruins of Aendisea", EnemyEnum.FINALMASTERTHEHUNT3_WILD, 1, translationId: 3889));
            // Final talk with named xp 2000 and gold 2000.
            masterHunterQuest_questSegment3.parts.Add(GetTalkQuestPart(1216, "Talk to Master Hunter Bromir.", WorldObjectId.MasterHunterBromir, xpGain: 2000, goldGain: 2000, translationId: 3886));

            masterTheHuntFinalPartQuest.AddQuestSegment(masterHunterQuest_questSegment1);
            masterTheHuntFinalPartQuest.AddQuestSegment(masterHunterQuest_questSegment2);
            masterTheHuntFinalPartQuest.AddQuestSegment(masterHunterQuest_questSegment3);

            var visitMarid = new Quest(QuestId.VisitMarid, "A visit to Marid's place", 3890);

            var visitMarid_questSegment1 = new QuestSegment();

            // A single talk part with id 5000 and no rewards.
            visitMarid_questSegment1.parts.Add(GetTalkQuestPart(5000, "Visit Marid, the connecter of worlds.", WorldObjectId.Marid, translationId: 3891));

            visitMarid.AddQuestSegment(visitMarid_questSegment1);

            // This block sets the list order for every quest built after sujinMurder. Moving a
            // line changes the quest's index in the returned list, but not its content.
            result.Add(tournamentOfDuelsQuest);
            result.Add(kevinVamp);
            result.Add(clearEasthavenCryptsQuest);
            result.Add(crabSticksQuest);
            result.Add(helpThePotionMakerQuest);
            result.Add(easthavenDemonQuest);
            result.Add(easthavenCult);
            result.Add(riddlerA);
            result.Add(riddlerB);
            result.Add(riddlerC);
            result.Add(riddlerD);
            result.Add(riddlerE);
            result.Add(hunterLunch);
            result.Add(abrahamsBonesQuest);
            result.Add(masterTheHunt);
            result.Add(deadHunterInForest);
            result.Add(findLostSonAvan);
            result.Add(findTheBlueRat);
            result.Add(enemiesInTent);
            result.Add(collectWood);
            result.Add(cursedWestwoodFarm);
            result.Add(sokratesBatsPotion);
            result.Add(lostLumberjackQuest);
            result.Add(findingTheMedallions);
            result.Add(killTheLieutenants);
            result.Add(worldCornerStoneQuest);
            result.Add(fightingFarmers);
            result.Add(hoodedBrotherHoodLonelyManValley);
            result.Add(walkerOfSoilMain);
            result.Add(petyrEyelessInfo);
            result.Add(doronEyelessInfo);
            result.Add(sarchofagRuinsQuest);
            result.Add(necklaceAmbush);
            result.Add(finCutiePie);
            result.Add(adventureKillerQuest);
            result.Add(deliphRainQuest);
            result.Add(stolenCrossQuest);
            result.Add(ratTreeQuest);
            result.Add(swampQuest);
            result.Add(missingFishingRod);
            result.Add(cursedChurch);
            result.Add(inaZenitQuest);
            result.Add(ironMineQuest);
            result.Add(booksQuest);
            result.Add(autographsForMrsMorana);
            result.Add(shapeShifterQuest);
            result.Add(aendisaRuinsQuest);
            result.Add(executedByAFan);
            result.Add(tomislavsLastWish);
            result.Add(masterTheHuntPart2);
            result.Add(masterTheHuntPart3);
            result.Add(ringInTreeQuest);
            result.Add(putFlowersOnGraves);
            result.Add(masterTheHuntFinalPartQuest);
            result.Add(treeHuggerQuest);
            result.Add(visitMarid);

            // The checks below run only when Application.isEditor is true. In a player build the
            // list is returned without any duplicate checking.
            if (UnityEngine.Application.isEditor)
            {
                //check that quest index does not exist twice
                var distictedQuests = result.GroupBy(p => p.Id).Select(x => x.First()).ToList();
                // GroupBy on Id keeps one quest per distinct Id. For example, with 60 quests and
                // one repeated Id, 59 groups remain, the counts differ, and the method throws.
                if (distictedQuests.Count != result.Count)
                {
                    // Throwing here stops CreateQuests in the editor, so no list is returned.
                    throw new Exception("Duplicates ids");
                }

                // Used as a uniqueness check across all quests: Dictionary.Add throws
                // ArgumentException on a repeated key. Two quests reusing the same part id
                // therefore fail here too, not only repeats within one quest.
                var allQuestPartsDic = new Dictionary<int, QuestPart>();
                foreach (var iterator in result)
                {
                    // GetQuestSegments supplies the segments added through AddQuestSegment. Parts
                    // are reached only through those segments, so a part that is built but never
                    // added to a segment is not checked.
                    foreach (var segment in iterator.GetQuestSegments())
                    {
                        foreach (var part in segment.parts)
                        {
                            // With the ids above, adding 1153 and then 1153100 succeeds, while a
                            // second 1153 anywhere in the catalogue would throw on this line.
                            allQuestPartsDic.Add(part.Id, part);
                        }
                    }
                }
            }

            // In the editor this is reached only after both checks pass.
            return result;
        }

        /// <summary>
        /// Overload for several enemy types with one talk-after object. It wraps that object into a
        /// one-element list and defers to the private list-based overload. With the default
        /// NoneImportant, the list ends up empty after filtering.
        /// </summary>
        static KillQuestPart GetKillQuestPart(int id, string description, List<EnemyEnum> monsterId, int amountToKill, WorldObjectId TalkAfterFightWith = WorldObjectId.NoneImportant, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            return GetKillQuestPart(id, description, monsterId, amountToKill, new List<WorldObjectId>() { TalkAfterFightWith }, xpGain, goldGain, missingMapMarkfer, translationId);
        }

        /// <summary>
        /// The most used overload: it wraps the single enemy and the single talk-after object into
        /// lists. For example, EnemyEnum.GRIMBEAST with the default talk-after becomes [GRIMBEAST]
        /// and [NoneImportant], and the talk list is later filtered to empty.
        /// </summary>
        static KillQuestPart GetKillQuestPart(int id, string description, EnemyEnum monsterId, int amountToKill, WorldObjectId TalkAfterFightWith = WorldObjectId.NoneImportant, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            return GetKillQuestPart(id, description, new List<EnemyEnum>() { monsterId }, amountToKill, new List<WorldObjectId>() { TalkAfterFightWith }, xpGain, goldGain, missingMapMarkfer, translationId);
        }

        /// <summary>
        /// Overload for one enemy with several talk-after objects. The caller's list is passed on
        /// unchanged and filtered in the private overload.
        /// </summary>
        static KillQuestPart GetKillQuestPart(int id, string description, EnemyEnum monsterId, int amountToKill, List<WorldObjectId> TalkAfterFightWith, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            return GetKillQuestPart(id, description, new List<EnemyEnum>() { monsterId }, amountToKill, TalkAfterFightWith, xpGain, goldGain, missingMapMarkfer, translationId);
        }

        /// <summary>
        /// Every kill helper ends here. It builds the KillQuestPart from id, description, the enemy
        /// list, the count and the map flag, then sets the talk-after list, the rewards and the
        /// translation id.
        /// </summary>
        private static KillQuestPart GetKillQuestPart(int id, string description, List<EnemyEnum> monsterId, int amountToKill, List<WorldObjectId> TalkAfterFightWith, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            var result = new KillQuestPart(id, description, monsterId, amountToKill, missingMapMarkfer);
            // Where plus ToList builds a new list, so the caller's list is not changed.
            // [NoneImportant] becomes empty, [Abram] stays [Abram]. A null list would make Where
            // throw ArgumentNullException.
            TalkAfterFightWith = TalkAfterFightWith.Where(x => x != WorldObjectId.NoneImportant).ToList();
            result.WorldObjectWillTalkAfterFight = TalkAfterFightWith;
            // Gold comes first in SetGoldAndXp, the reverse of this method's parameter order.
            result.SetGoldAndXp(goldGain, xpGain);
            result.TranslationId = translationId;
            return result;
        }

        /// <summary>
        /// The fourth parameter is a list with a default of null. Call sites pass null there
        /// explicitly so they can go on to pass xp, gold, the map flag and the translation id by
        /// position.
        /// </summary>
        static TalkQuestPart GetTalkQuestPart(int id, string description, WorldObjectId talkerId, List<WorldObjectId> TalkAfterFightWith = null, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            var result = new TalkQuestPart(id, description, talkerId, missingMapMarkfer);
            // For example, xpGain 110 and goldGain 175 become SetGoldAndXp(175, 110).
            result.SetGoldAndXp(goldGain, xpGain);
            result.TranslationId = translationId;
            return result;
        }

        /// <summary>
        /// Same pattern for travel targets: the constructor takes the WorldPartId and the map flag,
        /// and the rewards and translation id are set afterwards.
        /// </summary>
        static TravelToQuestPart GetTravelToQuestPart(int id, string description, WorldPartId worldPartId, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            var result = new TravelToQuestPart(id, description, worldPartId, missingMapMarkfer);
            result.SetGoldAndXp(goldGain, xpGain);
            result.TranslationId = translationId;
            return result;
        }

        static PillarQuestPart GetPillarQuestPart(int id, string description, WorldObjectId objectId, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            // PillarQuestPart takes the object id before the description, unlike the other part
            // constructors here, so keep that order when editing.
            var result = new PillarQuestPart(id, objectId, description, missingMapMarkfer);
            result.SetGoldAndXp(goldGain, xpGain);
            result.TranslationId = translationId;
            return result;
        }

        /// <summary>
        /// Parameter order is weight, then count, then xp and gold, then the two flags. For
        /// example, (…, 0, 4, …) means weight 0 and count 4, not xp 4.
        /// </summary>
        static InformationGatherQuestPart GetInformationGatherQuestPart(int id, string description, WorldInformationCategory requiredCategory, int requeiredItemWeight = 0, int requeiredCount = 0, int xpGain = 0, int goldGain = 0, bool hideProgressInUi = false, bool missingMapMarkfer = false, int translationId = 0)
        {
            // hideProgressInUi and missingMapMarkfer both go to the constructor; the rewards and
            // translation id are set after it.
            var result = new InformationGatherQuestPart(id, description, requiredCategory, requeiredItemWeight, requeiredCount, hideProgressInUi, missingMapMarkfer);
            result.SetGoldAndXp(goldGain, xpGain);
            result.TranslationId = translationId;
            return result;
        }

        /// <summary>
        /// status defaults to WorldEventStatus.None. Callers that need a specific outcome of an
        /// event, such as Yes or No for BuryMedallion, pass it explicitly.
        /// </summary>
        static EventQuestPart GetWorldIEventQuestPart(int id, string description, WorldEventId eventId, WorldEventStatus status = WorldEventStatus.None, int xpGain = 0, int goldGain = 0, bool missingMapMarkfer = false, int translationId = 0)
        {
            // The event id and status go to the constructor, and the rewards are applied
            // gold-first right after.
            var result = new EventQuestPart(id, description, eventId, status, missingMapMarkfer);
            result.SetGoldAndXp(goldGain, xpGain);
            result.TranslationId = translationId;
            return result;
        }
    }
