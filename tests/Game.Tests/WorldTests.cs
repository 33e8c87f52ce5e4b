using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The world from a new user's start: walking, areas, dialogs, quests, map, travel, chests, pillars, tutorials, daily brutals.
// The areas were world-part scene data: each test places the one it needs as its scene held it, in the player's way.
public class WorldTests
{
	// An area at (x, 2.11) as a world part's scene held it: its script with its fields, id, tag and a 1.8 x 1.8 trigger.
	// A new character starts at (-3.42, 2.11); a push of the joystick to the right walks it 3 units: into the area at 0, then 3, 6, ...
	static T Place<T>(WorldObjectId id, float x, Action<T> set = null, string tag = "CityInteractable") where T : Component
	{
		return Play.Place<T>(id.ToString(), new Vector3(x, 2.11f), area => { if (area is AreaInteractable a) a.id = id; set?.Invoke(area); }, tag, new Vector2(1.8f, 1.8f));
	}
	static void Region(WorldPartId id, float x) { Place<WorldPartCollision>(WorldObjectId.None, x, w => { w.worldPartId = id; w.WorldPartName = id.ToString(); }, "WorldPart"); }

	// A talker with its dialogs (as the scene held them: every list there, no quest mark yet).
	static TalkArea Talker(WorldObjectId id, float x, string name, params Dialog[] dialogs)
	{
		foreach (Dialog d in dialogs) { Host.Fill(d); d.answers.ForEach(Host.Fill); }
		return Place<TalkArea>(id, x, t => { t.talkerName = name; t.dialogs = dialogs.ToList(); t.questionMark = null; });
	}
	static Dialog Say(string text, params DialogAnswer[] answers) { return new Dialog { text = text, answers = answers.ToList() }; }
	static DialogAnswer A(DialogType type, int data = 0, string get = "", QuestId quest = QuestId.None, EnemyEnum enemy = EnemyEnum.NONE)
	{
		return new DialogAnswer { type = type, data = data, answerToGet = get, questId = quest, enemy = enemy };
	}

	const string Walk = "Joystick.Push 1 0", Back = "Joystick.Push -1 0", Stop = "Joystick.Release", Interact = "AreaManager.InteractWithActiveInteractable";
	static Vector3 At() { return CharacterMovement.Instance.GetPosition(); }
	static bool Loaded(string part) { return SceneManager.GetSceneByName(part).isLoaded; }
	static PersistenceData Saved() { return ES2.Load<PersistenceData>(Directory.GetFiles(Path.Combine(Play.DataPath, "saves")).Single()); }
	static Quest Quest(QuestId id) { return QuestManager.Instance.GetQuest(id); }
	static Character Me { get { return Character.Instance; } }

	[Fact]
	public void TheJoystickWalksThroughWorldPartsAndIntoARegion()
	{
		Play.NewCharacter();
		Region(WorldPartId.Avan, 0);
		string screen = Play.Taps(Walk, Stop, "screen");
		Assert.Equal(-0.42f, At().x, 2);
		Assert.Contains("HUDMessageQueue/MessageBox/Message: Entered Avan", screen);
		Assert.True(Me.HaveVisitedPlace(WorldPartId.Avan));
		Assert.Contains(WorldPartId.Avan, Saved().placesVisited);
		Assert.True(Loaded("0.0"));
		Assert.Equal(0, Me.fogOfWarData[8 * 64 + 7]); // the map's fog cleared where the player walked
		Play.Taps("Joystick.Push 1 1", "wait 6", Stop);
		Assert.Equal(new[] { "0.0", "0.1", "1.0", "1.1" }, WorldSceneLoader.WorldPartInScope.OrderBy(x => x).ToArray());
		Assert.True(Loaded("1.1"));
		Play.Taps("Joystick.Push 1 1", "wait 20", Stop);
		Assert.False(Loaded("0.0"));
		Assert.True(Loaded("1.1"));
	}

	[Fact]
	public void WalkingNorthEastThePartWhereThePlayerStandsStaysLoaded()
	{
		Play.NewCharacter();
		Play.Taps("Joystick.Push 1 0.9", "wait 36", Stop);
		Assert.Equal((79, 76), ((int)At().x, (int)At().y));
		Assert.Equal(new[] { "1.1", "1.2", "2.1", "2.2" }, WorldSceneLoader.WorldPartInScope.OrderBy(x => x).ToArray());
		Assert.True(Loaded("2.2"));
	}

	[Fact]
	public void WalkingIntoAnAreaMakesItActiveAndInteractRunsIt()
	{
		Play.NewCharacter();
		TalkArea guard = Place<TalkArea>(WorldObjectId.PackageGuard, 0, t => { t.talkerName = "Guard"; t.defaultDialog = new() { "Move along." }; t.questionMark = null; });
		string screen = Play.Taps(Walk, Stop, "screen");
		Assert.Same(guard, AreaManager.Instance.GetActiveInteractable());
		Assert.Contains("Hud/interactButton/Label: Interact", screen);
		Assert.Contains("Hud/overLayText: Guard", screen);
		screen = Play.Taps(Interact, "wait 1", "screen");
		Assert.Contains("DialogView/Sprite/Name: Guard", screen);
		Assert.Contains("DialogView/questText: \"Move along.\"", screen);
		Play.Taps("tap CloseButton", Back, Stop);
		Assert.False(ViewManager.Instance.IsActive(ViewType.Dialog));
		Assert.Null(AreaManager.Instance.GetActiveInteractable());
		Assert.False(Hud.Instance.interactButton.activeSelf);
	}

	[Fact]
	public void TalkingOpensTheDialogAndTheAnswersRunTheirActions()
	{
		Play.NewCharacter();
		Me.SetHealthTo(10); // wounded in a fight
		Talker(WorldObjectId.DeputyMaria, 0, "Maria", Say("Hello @. What do you need?", A(DialogType.Heal, get: "There you go."),
			A(DialogType.WorldEventAccept, (int)WorldEventId.BuryMedallion), A(DialogType.AddWorldInformation, 5), A(DialogType.ExitDialog)));
		string screen = Play.Taps(Walk, Stop, Interact, "wait 2", "screen");
		Assert.Contains("DialogView/Sprite/Name: Maria", screen);
		Assert.Contains("DialogView/questText: \"Hello Mira. What do you need?\"", screen);
		Assert.Contains("DialogView/Option1: Heal", screen);
		Assert.Contains("DialogView/Option4: Let me think about it ...", screen);
		Assert.Contains("DialogView/questText: \"There you go.\"", Play.Taps("tap Option1", "wait 1", "screen"));
		Assert.Equal(Me.MaxHealth, (int)Me.Health);
		Play.Taps("tap CloseButton", Interact, "wait 2", "tap Option2", Interact, "wait 2", "tap Option3");
		Assert.Equal(WorldEventStatus.Yes, Me.GetWorldEventStatus(WorldEventId.BuryMedallion));
		Assert.True(Me.HasWorldInformation(5));
		Play.Taps(Interact, "wait 2", "tap Option4");
		Assert.False(ViewManager.Instance.IsActive(ViewType.Dialog));

		// A shopkeeper shows the wares of its shop; a challenge starts the fight.
		TalkArea keeper = Talker(WorldObjectId.AvanHealingShop, 3, "Tsisana", Say("Potions!", A(DialogType.EnterShop, get: "Come again!"), A(DialogType.Fight, enemy: EnemyEnum.STARTINGRAT)));
		Host.Fill(Host.Child(keeper, "Shop").AddComponent<ShopArea>());
		Play.Taps(Walk, Stop, Interact, "wait 2", "tap Option1");
		Assert.True(ViewManager.Instance.IsActive(ViewType.Shop));
		Assert.Contains("DialogView/questText: \"Come again!\"", Play.Taps("ShopView.CloseShop", "screen"));
		Play.Taps("tap CloseButton", Interact, "wait 2", "tap Option2", "wait 2");
		Assert.Equal(EnemyEnum.STARTINGRAT, GameInitilizer.Instance.GetCarryOverData().NextMonsterId);
		Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AQuestStartsFromADialogItsPartsFinishOnTheirChecksAndTheLogShowsIt()
	{
		Play.NewCharacter();
		// Arja gives the quest; once it is on she jumps to her second line, where the medallions are handed in.
		Dialog ask = Say("Find my four medallions.", A(DialogType.StartQuest, quest: QuestId.FindingTheMedallions));
		(ask.requirement.DisquActiveOrFinishedeQuest, ask.requirement.DisquActiveOrFinishJump) = (QuestId.FindingTheMedallions, 2);
		Dialog handIn = Say("Do you have them?", A(DialogType.TalkInteraction));
		(handIn.answers[0].requirement.RequiredActiveQuest, handIn.answers[0].requirement.ReqActivePartId) = (QuestId.FindingTheMedallions, 1003);
		Talker(WorldObjectId.ArjaMedallions, 0, "Arja", ask, handIn);
		Talker(WorldObjectId.None, 3, "Stash", Say("Medallions lie here.", A(DialogType.AddWorldInformation, 6), A(DialogType.AddWorldInformation, 7),
			A(DialogType.AddWorldInformation, 8), A(DialogType.AddWorldInformation, 9)));
		Talker(WorldObjectId.NoneImportant, 6, "Grave", Say("Bury the medallions?", A(DialogType.WorldEventAccept, (int)WorldEventId.BuryMedallion)));
		Quest quest = Quest(QuestId.FindingTheMedallions);

		Assert.Contains("Message: New Quest! | Finding The Medallions", Play.Taps(Walk, Stop, Interact, "wait 2", "tap Option1", "screen"));
		Assert.True(quest.IsQuestPartActive(1002));
		Play.Taps(Walk, Stop);
		for (int i = 1; i <= 4; i++) Play.Taps(Interact, "wait 2", "tap Option" + i, "wait 1");
		Assert.True(quest.IsQuestPartFinished(1002));
		string log = Play.Taps("Hud.ShowQuestLog", "tap Button", "screen");
		Assert.Contains("questPartView/questGrid/QuestPrefab(Clone)/Title: Finding The Medallions", log);
		Assert.Contains("questPartView/headerLabel: =Finding The Medallions=", log);
		Assert.Contains("questPartView/descriptionLabel: -Return to Arja with the Medallions.", log);

		int gold = Me.Gold, xp = Me.Xp;
		Assert.Contains("Message: Finding The Medallions | Quest Updated!", Play.Taps("VampireView.ClickClose", Back, Stop, Interact, "wait 2", "tap Option1", "screen"));
		Assert.Equal((gold + 25, xp + 600), ((int)Me.Gold, (int)Me.Xp));
		Assert.True(quest.IsQuestPartActive(1004));
		Play.Taps(Walk, "wait 1", Stop, Interact, "wait 2", "tap Option1");
		Assert.True(quest.IsFinished());
		Assert.True(quest.IsQuestPartSkipped(1005));
		Assert.Equal((gold + 25, xp + 1100), ((int)Me.Gold, (int)Me.Xp));
		log = Play.Taps("Hud.ShowQuestLog", "QuestPartView.PressDone", "tap Button", "screen");
		Assert.Contains("questPartView/completedQuestsLabel: Completed quests: 1", log);
		Assert.Contains("questPartView/descriptionLabel: -[s]Place the Medallions in the family grave.", log);
	}

	[Fact]
	public void TheMapShowsQuestAndPlaceMarkersAndTheMinimapPointsAtTheCustomMarker()
	{
		Play.NewCharacter();
		Talker(WorldObjectId.ArjaMedallions, 0, "Arja", Say("Find my four medallions.", A(DialogType.StartQuest, quest: QuestId.FindingTheMedallions)));
		Region(WorldPartId.Avan, 3);
		string map = Play.Taps(Walk, Stop, Interact, "wait 2", "tap Option1", Walk, Stop, "Hud.ShowMap", "screen");
		Transform places = ViewManager.Instance.mapView.locations.transform;
		Assert.Contains("MapView/locations/FindingTheMedallions/questLabel: Finding The Medallions", map);
		Assert.DoesNotContain("questLabel: The First Recruit", map);
		Assert.True(places.Find("Avan/visited").gameObject.activeSelf);
		Assert.True(places.Find("Kamengrad/notvisited").gameObject.activeSelf);

		UICamera.lastWorldPosition = new Vector3(1, 1); // where the finger touches the map
		Play.Taps("MapView.mapClicked", "MapView.Close");
		Assert.Equal(new Vector2(1, 1), Me.customMarkerPosition);
		Transform arrow = Hud.Instance.MiniMap.transform.Find("WaypointArrow");
		Assert.True(arrow.gameObject.activeSelf);
		Assert.Equal(315, arrow.eulerAngles.z, 0); // up and to the right of the player
		Play.Taps("Hud.ShowMap", "tap marker", "MapView.Close");
		Assert.Equal(Vector2.zero, Me.customMarkerPosition);
		Assert.False(arrow.gameObject.activeSelf);
	}

	[Fact]
	public void TheMinimapArrowTurnsAsThePlayerWalks()
	{
		Play.NewCharacter();
		UICamera.lastWorldPosition = new Vector3(1, 1); // a tap on the map, up and to the right
		Play.Taps("Hud.ShowMap", "MapView.mapClicked", "MapView.Close");
		Transform arrow = Hud.Instance.MiniMap.transform.Find("WaypointArrow");
		Assert.Equal(313, arrow.eulerAngles.z, 0);
		Play.Taps("Joystick.Push 0 1", "wait 3", Stop); // 12 units north
		Assert.Equal(310, arrow.eulerAngles.z, 0);
		Play.Taps("ViewManager.ActivateView Travel", "TravelView.TravelToAvan", "wait 10"); // a fast travel (the view a travel potion opens) sets the player down at Avan (40, 40)
		Assert.Equal(315, arrow.eulerAngles.z, 0); // from there before any step: the tap is on the same diagonal
	}

	[Fact]
	public void FastTravelTakesTheCharacterToATownVisited()
	{
		Play.NewCharacter();
		SceneManager.SetActiveScene(SceneManager.GetSceneByName("0.0")); // the areas are part 0.0's scene data
		Region(WorldPartId.Kamengrad, 0);
		Place<ShopArea>(WorldObjectId.KamengradPotionShop, 3, s => s.specialItems = new[] { (int)GameConstants.TravelPotionId });
		SceneManager.SetActiveScene(SceneManager.GetSceneByName("mainscene"));
		Play.Taps(Walk, Stop, Walk, Stop, Interact, "ShopView.SetFilterPotions", "tap \"Bat Travel Potion\"", "ShopView.Buy", "ShopView.CloseShop",
			"Hud.ShowVampireView", "tap \"Bat Travel Potion UsableItem\"", "CompareItemsView.Drink");
		TravelView travel = ViewManager.Instance.travelView;
		Assert.Equal((true, false, true), (travel.travelToKamengrad.activeSelf, travel.travelToEasthaven.activeSelf, travel.window.activeSelf));
		Play.Taps("TravelView.TravelToKamengrad", "wait 10");
		Assert.Equal(new Vector3(0, 120), At());
		Assert.True(Loaded("0.3"));
		Assert.False(Loaded("0.0"));
		Assert.Equal(WorldPartId.Kamengrad, CharacterMovement.Instance.GetCurrenWorldPartId());
		Assert.False(ViewManager.Instance.IsActive(ViewType.Travel));
		Assert.DoesNotContain(CharacterInventory.Instance.GetItems(), x => x.ID == GameConstants.TravelPotionId);
		Assert.Null(AreaManager.Instance.GetActiveInteractable()); // the shop, unloaded with its part under the player, let go of it
	}

	// A chest opens only for a TreasureChest or DarkShardChest world information (6 is a medallion).
	[Fact]
	public void ATreasureChestGivesItsGoldOrShardsOnceAndOnlyForAChestsInformation()
	{
		Play.NewCharacter();
		Action<TreasureChest> chest(int info) => c => { c.WorldInformationId = info; c.ChestType = ChestType.Small; c.gameObject.AddComponent<SpriteRenderer>(); };
		Place(WorldObjectId.None, 0, chest(1000));
		Place(WorldObjectId.NoneImportant, 3, chest(2000));
		Place(WorldObjectId.None, 6, chest(6));
		int gold = Me.Gold;
		string screen = Play.Taps(Walk, Stop, Interact, "screen");
		Assert.Contains("HUDMessageQueue/MessageBox/Message: Chest opened", screen);
		Assert.Contains("HUDMessageQueue/MessageBox/Gold: +50 Gold", screen);
		Assert.False(Hud.Instance.interactButton.activeSelf);
		Play.Tap(Interact);
		Assert.Equal(gold + 50, (int)Me.Gold);
		Assert.Contains("HUDMessageQueue/MessageBox/Shards: +5 Dark Shards", Play.Taps(Walk, Stop, Interact, Interact, "screen"));
		Assert.Equal(5, (int)Me.DarkShards);
		Assert.Equal(new[] { 1000, 2000 }, Saved().worldInformation.Select(x => x.Id));
		gold = Me.Gold;
		Play.Taps(Walk, Stop, Interact);
		Assert.Equal(gold, (int)Me.Gold);
		Assert.False(Me.HasWorldInformation(6));
	}

	[Fact]
	public void ATimedChestOpensAndWaitsForItsPeriod()
	{
		Play.NewCharacter();
		// A rank chest of the circle of blood: the player takes an online name first (the online window).
		Play.Taps("OnlineManager.toggleChatWindow", "OnlineManager.chatTermsAccept", "UIInput.Set Vlad", "ChangeNameUI.okClicked", "wait 1", "OnlineManager.toggleChatWindow");
		Place<ChestArea>(WorldObjectId.None, 0, c => { (c.chestID, c.resetEachXHours, c.areaName, c.rankLevelRequired, c.goldReward) = (1, 24, "Blood Chest", 50, 300); c.gameObject.AddComponent<SpriteRenderer>(); });
		int gold = Me.Gold;
		Assert.Contains("ChestView/canOpenText: Claim your reward!", Play.Taps(Walk, Stop, Interact, "wait 1", "screen"));
		Assert.Contains("HUDMessageQueue/MessageBox/Message: Chest reward!", Play.Taps("ChestView.OpenChest", "screen"));
		Assert.Equal(gold + 300, (int)Me.Gold);
		Assert.Contains("ChestView/chestText: 24 hours until chest reset!", Play.Taps(Interact, "wait 1", "screen"));
		Play.Tap("ChestView.OpenChest");
		Assert.Equal(gold + 300, (int)Me.Gold);
	}

	[Fact]
	public void AHiddenPillarWakesWhenStoodByAndStartsItsFight()
	{
		Play.NewCharacter();
		HiddenPillarArea hidden = Place<HiddenPillarArea>(WorldObjectId.Pillar1, 0, p => p.pillarWorldEvent = WorldEventId.ShowPillar1, "DynamicInteractable");
		hidden.pillar.AddComponent<BoxCollider2D>();
		Assert.Contains("Hud/overLayText: Eram quod es, eris quod sum", Play.Taps(Walk, Stop, "wait 6", "screen"));
		Assert.True(Me.HasWorldEvent(WorldEventId.ShowPillar1));
		Assert.True(hidden.pillar.activeSelf);
		Assert.True(hidden.system.isPlaying);
		Play.Taps(Back, Stop, Walk, Stop); // out and back in before the fight starts: it still starts
		Play.Tap("wait 6");
		Assert.Equal(EnemyEnum.PILLARGUARD_1, GameInitilizer.Instance.GetCarryOverData().NextMonsterId);
		Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AWorldEventAreaAddsItsEventAndTheMapTutorialShowsOnceAndClosesWithTheMap()
	{
		Play.NewCharacter();
		Place<WorldEventArea>(WorldObjectId.None, 0, e => (e.WorldEventIdToGet, e.WorldEventStatus) = (WorldEventId.BuryMedallion, WorldEventStatus.No), "DynamicInteractable");
		Place<TutorialStartArea>(WorldObjectId.NoneImportant, 3, tag: "DynamicInteractable");
		Play.Taps(Walk, Stop);
		Assert.Equal(WorldEventStatus.No, Me.GetWorldEventStatus(WorldEventId.BuryMedallion));
		Play.Taps(Walk, Stop);
		Assert.Equal("MapTutorial(Clone)", TutorialManager.Instance.activeTutorial.name);
		Assert.False(CharacterMovement.Instance.leftJoystick.gameObject.activeSelf);
		Play.Taps("Hud.ShowMap", "MapView.Close");
		Assert.True(TutorialManager.Instance.activeTutorial == null);
		Assert.True(CharacterMovement.Instance.leftJoystick.gameObject.activeSelf);
		Play.Taps(Back, Stop, Walk, Stop);
		Assert.True(TutorialManager.Instance.activeTutorial == null);
	}

	[Fact]
	public void DailyBrutalsShowInTheirViewAndANewDayBringsANewOneAndTheChestItsReward()
	{
		Play.NewCharacter();
		int gold = Me.Gold;
		string screen = Play.Taps("Hud.PressBrutalHudButton", "BrutalsView.PressDailyCategory", "BrutalsView.OpenChest", "screen");
		Assert.Contains("BrutalsView/levelRequirement: Requires Level 25", screen);
		Assert.DoesNotContain("BrutalsView/coin/Amount", screen); // a new character's chest waits for a week's streak
		Assert.Equal((gold, 0, 7), ((int)Me.Gold, (int)Me.DarkShards, (int)Saved().collectRewardAt));
		Play.Tap("BrutalsView.PressedClose");
		// Many fights later: level 25, and a week of daily brutals killed, the last one yesterday.
		Me.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(25));
		BrutalStatus brutals = Me.brutalStatus;
		int today = (int)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 86400000L);
		(brutals.CurrentStreak, brutals.CollectRewardAt, brutals.HasKilledDailyMonster, brutals.DayForBrutalMonster) = (7, 7, true, today - 1);
		screen = Play.Taps("Hud.PressBrutalHudButton", "BrutalsView.PressDailyCategory", "wait 1", "screen");
		Assert.Equal((today, false), ((int)brutals.DayForBrutalMonster, (bool)brutals.HasKilledDailyMonster));
		Assert.Contains("BrutalsView/streakLabel: 7", screen);
		Assert.Contains("BrutalsView/currentBrutalDescription: " + brutals.NameDailyMonster + " |  | Last seen: | ", screen);
		gold = Me.Gold;
		Assert.Contains("BrutalsView/shard/Amount: +120", Play.Taps("BrutalsView.OpenChest", "screen"));
		Assert.Equal(120, (int)Me.DarkShards);
		Assert.True(Me.Gold >= gold + 1000);
		Assert.Equal(14, (int)brutals.CollectRewardAt);
	}

	// The rules under the jobs, in the world as the editor's play button starts it (a new tester).
	static QuestCheck Talk(WorldObjectId who) { return new QuestCheck { TalkerId = who }; }
	static QuestCheck Kill(EnemyEnum monster) { return new QuestCheck { MonsterKilledId = { (int)monster } }; }
	static QuestCheck Travel(WorldPartId place) { return new QuestCheck { worldPartId = place }; }

	[Fact]
	public void TheMainStoryMovesOnOnlyOnTheMatchingTalkKillAndTravelChecks()
	{
		Play.Start("mainscene");
		Quest story = Quest(QuestId.MainQuest);
		story.StartQuest();
		int gold = Me.Gold;
		var steps = new (QuestCheck check, int active)[] { (Talk(WorldObjectId.FirstSava), 100), (Talk(WorldObjectId.CaptainAngmar), 101),
			(Kill(EnemyEnum.RAT_WILD_1), 101), (Kill(EnemyEnum.STARTINGRAT), 102), (Talk(WorldObjectId.FirstSava), 103), (Kill(EnemyEnum.BEAST_SAVAQUEST), 104),
			(Talk(WorldObjectId.FirstSava), 105), (Talk(WorldObjectId.CaptainAngmar), 110), (Talk(WorldObjectId.BecomeVampireWell), 111),
			(Talk(WorldObjectId.FirstBloodBody), 112), (Travel(WorldPartId.Kamengrad), 112), (Travel(WorldPartId.Avan), 113),
			// the four fires are one step: each is done on its own, the story goes on when all are
			(Talk(WorldObjectId.SecondInCommandArchil), 114), (Talk(WorldObjectId.AvanFireWest), 114), (Talk(WorldObjectId.AvanFireNorth), 116),
			(Talk(WorldObjectId.AvanFireEast), 116), (Talk(WorldObjectId.AvanFireSouth), 118) };
		foreach (var (check, active) in steps)
		{
			QuestManager.Instance.QuestFinsihedCheckMany(check);
			Assert.True(story.IsQuestPartActive(active), active + " after " + check.TalkerId + check.worldPartId + check.MonsterKilledId.FirstOrDefault());
		}
		Assert.True(story.IsQuestPartFinished(115) && story.IsQuestPartFinished(117));
		Assert.Equal(gold + 35 + 75, (int)Me.Gold);
		Assert.Equal(25 + 45 + 4 * 15, (int)Me.Xp);
	}

	[Fact]
	public void InformationPartsCountTheirCategoryAndEventPartsTheirStatusAndOneChoiceSkipsTheOther()
	{
		Play.Start("mainscene");
		Quest medallions = Quest(QuestId.FindingTheMedallions);
		medallions.StartQuest();
		foreach (int info in new[] { 10, 6, 7, 8 }) Me.AddWorldInformation(WorldInformationManager.Instance.GetWorldInformation(info));
		QuestPart find = QuestManager.Instance.GetQuestPart(1002);
		Assert.Equal("-Find the four lost Medallions in North Kaarja Battlegrounds. (3/4)\n", find.GetUnderProgressText());
		Me.AddWorldInformation(WorldInformationManager.Instance.GetWorldInformation(9));
		Assert.True(medallions.IsQuestPartFinished(1002));
		QuestManager.Instance.QuestFinsihedCheckMany(Talk(WorldObjectId.ArjaMedallions));
		int gold = Me.Gold;
		Me.AddEvent(new WorldEvent(WorldEventId.BuryMedallion, WorldEventStatus.No));
		Assert.True(medallions.IsFinished());
		Assert.True(medallions.IsQuestPartSkipped(1004) && !medallions.IsQuestPartSkipped(1005));
		Assert.Equal(gold + 300, (int)Me.Gold);
		medallions.StartQuest();
		Assert.False(medallions.IsActive());
	}

	[Fact]
	public void DialogRequirementsPickTheLineTheAnswersAndWhetherToTalk()
	{
		Play.Start("mainscene");
		Dialog known = Say("Welcome back, friend.");
		(known.requirement.ReqWorldInformation, known.requirement.ReqWorldInformationJump) = (6, 2);
		Dialog stranger = Say("Who are you?", A(DialogType.ExitDialog), A(DialogType.WorldEventAccept, (int)WorldEventId.BuryMedallion));
		(stranger.answers[1].requirement.ReqWorldEventIdQuest, stranger.answers[1].requirement.reqWorldEventStatus) = (WorldEventId.ShowPillar1, WorldEventStatus.Yes);
		Talker(WorldObjectId.ArjaMedallions, 0, "Arja", known, stranger);
		Dialog onlyOnQuest = Say("The fields are full of farmers.");
		onlyOnQuest.requirement.RequiredActiveQuest = QuestId.KillingSolidersOutsideVampireVillage;
		Talker(WorldObjectId.DeputyMaria, 3, "Maria", onlyOnQuest);

		string screen = Play.Taps(Walk, Stop, Interact, "wait 2", "screen");
		Assert.Contains("DialogView/questText: \"Who are you?\"", screen);
		Assert.DoesNotContain("DialogView/Option2", screen);
		Me.AddEvent(new WorldEvent(WorldEventId.ShowPillar1, WorldEventStatus.No));
		Assert.DoesNotContain("DialogView/Option2", Play.Taps("tap Option1", Interact, "wait 2", "screen"));
		Me.AddEvent(new WorldEvent(WorldEventId.ShowPillar1, WorldEventStatus.Yes));
		Assert.Contains("DialogView/Option2: Yes", Play.Taps("tap Option1", Interact, "wait 2", "screen"));
		Me.AddWorldInformation(WorldInformationManager.Instance.GetWorldInformation(6));
		Assert.Contains("DialogView/questText: \"Welcome back, friend.\"", Play.Taps("tap Option1", Interact, "wait 2", "screen"));

		Play.Taps("tap CloseButton", Walk, Stop);
		Assert.False(Hud.Instance.interactButton.activeSelf);
		Quest(QuestId.KillingSolidersOutsideVampireVillage).StartQuest();
		Play.Taps(Back, Stop, Walk, Stop);
		Assert.True(Hud.Instance.interactButton.activeSelf);

		Dialog ask = Say("Have you found them?"); // until its quest part is skipped
		(ask.requirement.DisqSkippedQuest, ask.requirement.DisqSkippedQuestPartId, ask.requirement.DisqSkippedQuestJump) = (QuestId.FindingTheMedallions, 1004, 2);
		Talker(WorldObjectId.NoneImportant, 6, "Arja", ask, Say("So you kept them."));
		Assert.Contains("DialogView/questText: \"Have you found them?\"", Play.Taps(Walk, Stop, Interact, "wait 2", "screen"));
		Dialog lost = Say("The medallions are still lost."); // until its quest is finished
		lost.requirement.DisqFinishedQuest = QuestId.FindingTheMedallions;
		Talker(WorldObjectId.NoneImportant, 9, "Maria", lost);
		Play.Taps("tap CloseButton", Walk, Stop);
		Assert.True(Hud.Instance.interactButton.activeSelf);

		Dialog toll = Say("Show me the potion, and pay.", A(DialogType.RequireItem, GameConstants.TravelPotionId, "Pass.")); // an item not held
		(toll.answers[0].data2, toll.answers[0].answerCost) = (1, 10);
		Talker(WorldObjectId.NoneImportant, 12, "Guard", toll);
		int gold = Me.Gold;
		Assert.Contains("DialogView/questText: \"Show me the potion, and pay.\"", Play.Taps(Walk, Stop, Interact, "wait 2", "screen", "tap Option1"));
		Assert.Equal(gold, (int)Me.Gold);
	}

	[Fact]
	public void AMissedDailyBrutalEndsTheStreakOnTheNextDayAndTheSameDayKeepsTheBrutal()
	{
		Play.NewCharacter(); // the server's clock answers a signed-in player
		Me.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(25));
		BrutalStatus brutals = Me.brutalStatus;
		int today = (int)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 86400000L);
		(brutals.CurrentStreak, brutals.CollectRewardAt, brutals.HasKilledDailyMonster, brutals.DayForBrutalMonster) = (3, 7, false, today - 1);
		DailyBrutalsManager.Instance.CheckForDailyBrutalReset(() => { });
		Play.Tap("wait 1");
		Assert.Equal((0, 7, today), ((int)brutals.CurrentStreak, (int)brutals.CollectRewardAt, (int)brutals.DayForBrutalMonster));
		(string name, int monster) = (brutals.NameDailyMonster, brutals.DailyMonsterId);
		DailyBrutalsManager.Instance.CheckForDailyBrutalReset(() => { });
		Play.Tap("wait 1");
		Assert.Equal((name, monster), (brutals.NameDailyMonster, (int)brutals.DailyMonsterId));
	}

	[Fact]
	public void TheTutorialAnswersOpenTheQuestLogAndTheInventoryWithTheFirstQuestChosen()
	{
		Play.NewCharacter();
		Quest(QuestId.Thirst).StartQuest(); // Sava's first words
		Talker(WorldObjectId.FirstSava, 0, "Sava", Say("Look in your quest log.", A(DialogType.OpenQuestLog)));
		Talker(WorldObjectId.NoneImportant, 3, "Sava", Say("Look in your bag.", A(DialogType.OpenInventory)));
		Assert.Contains("VampireView/questPartView/headerLabel: =The First Recruit=", Play.Taps(Walk, Stop, Interact, "wait 2", "tap Option1", "screen"));
		Assert.Contains("VampireView/inventoryPartView/weightLabel: 3/45", Play.Taps("VampireView.ClickClose", Walk, Stop, Interact, "wait 2", "tap Option1", "screen"));
		Assert.True(ViewManager.Instance.vampireView.tutLabel.activeSelf);
	}
}
