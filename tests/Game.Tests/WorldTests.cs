using System;
using System.IO;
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
}
