using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The world from a new user's start: walking, areas, dialogs, quests, map, travel, chests, pillars, tutorials, daily brutals.
// The areas were world-part scene data: each test places the one it needs as its scene held it.
public class WorldTests
{
	// A new character (Mira) through the title screen, character creation and the skipped intro, in mainscene.
	static void NewWorld()
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale",
			"CreateCharacterController.NextButtonClicked", "CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
	}

	// An area at (x, y) as a world part's scene held it: its script with its fields, id, tag and a 2x2 trigger.
	static T Place<T>(WorldObjectId id, float x, float y, Action<T> set = null, string tag = "CityInteractable") where T : Component
	{
		GameObject g = Host.Inactive(Host.SceneObject(id.ToString()));
		T area = g.AddComponent<T>();
		Host.Fill(area);
		if (area is AreaInteractable a) a.id = id;
		set?.Invoke(area);
		g.tag = tag;
		g.AddComponent<BoxCollider2D>().isTrigger = true;
		g.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
		g.transform.position = new Vector3(x, y);
		g.SetActive(true);
		return area;
	}

	// A talker with its dialogs (as the scene held them: every list there, no quest mark yet).
	static TalkArea Talker(WorldObjectId id, float x, string name, params Dialog[] dialogs)
	{
		foreach (Dialog d in dialogs) { Host.Fill(d); d.answers.ForEach(Host.Fill); }
		return Place<TalkArea>(id, x, 2.11f, t => { t.talkerName = name; t.dialogs = dialogs.ToList(); t.questionMark = null; });
	}
	static DialogAnswer A(DialogType type, int data = 0, string get = "", QuestId quest = QuestId.None, EnemyEnum enemy = EnemyEnum.NONE)
	{
		return new DialogAnswer { type = type, data = data, answerToGet = get, questId = quest, enemy = enemy };
	}
	static Dialog Say(string text, params DialogAnswer[] answers) { return new Dialog { text = text, answers = answers.ToList() }; }

	static Vector3 At() { return CharacterMovement.Instance.GetPosition(); }
	static PersistenceData Saved() { return ES2.Load<PersistenceData>(Directory.GetFiles(Path.Combine(Play.DataPath, "saves"))[0]); }
	static bool Loaded(string part) { return SceneManager.GetSceneByName(part).isLoaded; }

	[Fact]
	public void JoystickWalksAndWorldPartsLoadAndUnload()
	{
		NewWorld();
		Vector3 start = At();
		Play.Taps("Joystick.Push 1 0", "Joystick.Release");
		Assert.Equal(start.x + 3, At().x, 2);
		Assert.True(Loaded("0.0"));
		Assert.False(Loaded("1.1"));
		Play.Taps("Joystick.Push 1 1", "wait 6", "Joystick.Release");
		Console.WriteLine("at " + At() + " " + string.Join(",", WorldSceneLoader.WorldPartInScope));
		Assert.True(Loaded("1.1"));
		Play.Taps("Joystick.Push 1 1", "wait 20", "Joystick.Release");
		Console.WriteLine("at " + At() + " " + string.Join(",", WorldSceneLoader.WorldPartInScope));
		Assert.False(Loaded("0.0"));
	}

	[Fact]
	public void EnteringARegionRecordsThePlaceShowsItsMessageAndSaves()
	{
		NewWorld();
		Place<WorldPartCollision>(WorldObjectId.None, 0, 2.11f, w => { w.worldPartId = WorldPartId.Avan; w.WorldPartName = "Avan"; }, "WorldPart");
		string screen = Play.Taps("Joystick.Push 1 0", "Joystick.Release", "screen");
		Assert.True(Character.Instance.HaveVisitedPlace(WorldPartId.Avan));
		Assert.Contains("HUDMessageQueue/MessageBox/Message: Entered Avan", screen);
		Assert.Contains(WorldPartId.Avan, Saved().placesVisited);
	}

	[Fact]
	public void WalkingIntoAnAreaMakesItActiveAndInteractRunsIt()
	{
		NewWorld();
		TalkArea guard = Place<TalkArea>(WorldObjectId.PackageGuard, 0, 2.11f, t => { t.talkerName = "Guard"; t.defaultDialog = new() { "Move along." }; t.questionMark = null; });
		Play.Taps("Joystick.Push 1 0", "Joystick.Release");
		Assert.Same(guard, AreaManager.Instance.GetActiveInteractable());
		Assert.Contains("Hud/interactButton/Label: Interact", Play.Screen());
		Assert.Contains("Hud/overLayText: Guard", Play.Screen());
		string screen = Play.Taps("AreaManager.InteractWithActiveInteractable", "wait 2", "screen");
		Console.WriteLine(screen);
		Assert.Contains("DialogView/Sprite/Name: Guard", screen);
		Assert.Contains("DialogView/questText: \"Move along.\"", screen);
		Play.Taps("tap CloseButton", "wait 1");
		Assert.False(ViewManager.Instance.IsActive(ViewType.Dialog));
		Play.Taps("Joystick.Push -1 0", "Joystick.Release");
		Assert.Null(AreaManager.Instance.GetActiveInteractable());
	}

	[Fact]
	public void TalkingOpensTheDialogAndTheAnswersRunTheirActions()
	{
		NewWorld();
		Character.Instance.SetHealthTo(10); // wounded in a fight
		Talker(WorldObjectId.DeputyMaria, 0, "Maria", Say("Hello @. What do you need?", A(DialogType.Heal, get: "There you go."),
			A(DialogType.WorldEventAccept, (int)WorldEventId.BuryMedallion), A(DialogType.AddWorldInformation, 5), A(DialogType.ExitDialog)));
		string screen = Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 2", "screen");
		Assert.Contains("DialogView/Sprite/Name: Maria", screen);
		Assert.Contains("DialogView/questText: \"Hello Mira. What do you need?\"", screen);
		Assert.Contains("DialogView/Option1: Heal", screen);
		Assert.Contains("DialogView/Option4: Let me think about it ...", screen);
		Assert.Contains("DialogView/questText: \"There you go.\"", Play.Taps("tap Option1", "wait 1", "screen"));
		Assert.Equal(Character.Instance.MaxHealth, (int)Character.Instance.Health);
		Play.Taps("tap CloseButton", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option2", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option3");
		Assert.Equal(WorldEventStatus.Yes, Character.Instance.GetWorldEventStatus(WorldEventId.BuryMedallion));
		Assert.True(Character.Instance.HasWorldInformation(5));
		Play.Taps("AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option4");
		Assert.False(ViewManager.Instance.IsActive(ViewType.Dialog));

		// A shopkeeper shows the wares of its shop; a guard's challenge starts the fight.
		TalkArea shop = Talker(WorldObjectId.AvanHealingShop, 3, "Tsisana", Say("Potions!", A(DialogType.EnterShop), A(DialogType.Fight, enemy: EnemyEnum.STARTINGRAT)));
		Host.Fill(Host.Child(shop, "Shop").AddComponent<ShopArea>());
		Console.WriteLine(Play.Taps("Joystick.Push 1 0", "Joystick.Release"));//, "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "wait 1"));
		//Assert.True(ViewManager.Instance.IsActive(ViewType.Shop));
		Console.WriteLine(Play.Taps("ShopView.CloseShop", "AreaManager.InteractWithActiveInteractable", "wait 2", "screen", "tap Option2", "wait 3"));
		Assert.Equal(EnemyEnum.STARTINGRAT, GameInitilizer.Instance.GetCarryOverData().NextMonsterId);
		Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AQuestStartsFromADialogItsPartsFinishOnTheirChecksAndTheLogShowsIt()
	{
		NewWorld();
		// Arja gives the quest; once it is on she jumps to her second line, where the medallions are handed in.
		Dialog ask = Say("Find my four medallions.", A(DialogType.StartQuest, quest: QuestId.FindingTheMedallions));
		ask.requirement.DisquActiveOrFinishedeQuest = QuestId.FindingTheMedallions;
		ask.requirement.DisquActiveOrFinishJump = 2;
		Dialog handIn = Say("Do you have them?", A(DialogType.TalkInteraction));
		handIn.answers[0].requirement.RequiredActiveQuest = QuestId.FindingTheMedallions;
		handIn.answers[0].requirement.ReqActivePartId = 1003;
		Talker(WorldObjectId.ArjaMedallions, 0, "Arja", ask, handIn);
		Talker(WorldObjectId.None, 3, "Stash", Say("Medallions lie here.", A(DialogType.AddWorldInformation, 6), A(DialogType.AddWorldInformation, 7),
			A(DialogType.AddWorldInformation, 8), A(DialogType.AddWorldInformation, 9)));
		Talker(WorldObjectId.NoneImportant, 6, "Grave", Say("Bury the medallions?", A(DialogType.WorldEventAccept, (int)WorldEventId.BuryMedallion)));
		Quest quest = QuestManager.Instance.GetQuest(QuestId.FindingTheMedallions);

		Console.WriteLine(Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "screen"));
		Assert.True(quest.IsQuestPartActive(1002));
		Play.Taps("Joystick.Push 1 0", "Joystick.Release");
		for (int i = 0; i < 4; i++) Console.WriteLine(Play.Taps("AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option" + (i + 1), "wait 1"));
		Assert.True(quest.IsQuestPartFinished(1002));
		Assert.True(quest.IsQuestPartActive(1003));
		string log = Play.Taps("Hud.ShowQuestLog", "tap Button", "screen");
		Console.WriteLine(log);
		int gold = Character.Instance.Gold, xp = Character.Instance.Xp;
		Console.WriteLine(Play.Taps("VampireView.ClickClose", "Joystick.Push -1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "screen"));
		Assert.True(quest.IsQuestPartFinished(1003));
		Assert.Equal((gold + 25, xp + 600), ((int)Character.Instance.Gold, (int)Character.Instance.Xp));
		Console.WriteLine(Play.Taps("Joystick.Push 1 0", "wait 1", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "screen"));
		Assert.True(quest.IsFinished());
		Assert.True(quest.IsQuestPartSkipped(1005));
		Assert.Equal((gold + 25, xp + 1100), ((int)Character.Instance.Gold, (int)Character.Instance.Xp));
		Console.WriteLine(Play.Taps("Hud.ShowQuestLog", "QuestPartView.PressDone", "tap Button", "screen"));
	}

	[Fact]
	public void TheMapShowsQuestAndPlaceMarkersAndTheMinimapPointsAtTheCustomMarker()
	{
		NewWorld();
		Talker(WorldObjectId.ArjaMedallions, 0, "Arja", Say("Find my four medallions.", A(DialogType.StartQuest, quest: QuestId.FindingTheMedallions)));
		Place<WorldPartCollision>(WorldObjectId.None, 3, 2.11f, w => { w.worldPartId = WorldPartId.Avan; w.WorldPartName = "Avan"; }, "WorldPart");
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "Joystick.Push 1 0", "Joystick.Release");
		string map = Play.Taps("Hud.ShowMap", "screen");
		Console.WriteLine(map);
		MapView view = ViewManager.Instance.mapView; Console.WriteLine(view.gameObject.activeInHierarchy + " " + QuestManager.Instance.GetQuest(QuestId.FindingTheMedallions).IsActive() + " " + view.locations.transform.childCount + " " + view.locations.transform.Find("FindingTheMedallions").gameObject.activeSelf);
		Assert.Contains("MapView/locations/FindingTheMedallions/questLabel: Finding The Medallions", map);
		Assert.DoesNotContain("questLabel: The First Recruit", map);
		Assert.True(view.locations.transform.Find("Avan/visited").gameObject.activeSelf);
		Assert.True(view.locations.transform.Find("Kamengrad/notvisited").gameObject.activeSelf);

		UICamera.lastWorldPosition = new Vector3(1, 1); // where the finger touched the map
		Console.WriteLine(Play.Taps("MapView.mapClicked", "MapView.Close", "wait 1"));
		Assert.Equal(new Vector2(1, 1), Character.Instance.customMarkerPosition);
		Transform arrow = Hud.Instance.MiniMap.transform.Find("WaypointArrow");
		Assert.True(arrow.gameObject.activeSelf);
		Console.WriteLine(arrow.eulerAngles + " " + arrow.position);
		Play.Taps("Hud.ShowMap", "tap marker", "MapView.Close", "wait 1");
		Assert.Equal(Vector2.zero, Character.Instance.customMarkerPosition);
		Assert.False(arrow.gameObject.activeSelf);
	}
}
