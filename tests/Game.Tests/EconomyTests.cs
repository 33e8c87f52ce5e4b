using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests
{
	static void NewCharacter()
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale",
			"CreateCharacterController.NextButtonClicked", "LineageSelector.changeToNext", "CreateCharacterController.StartGame", "wait 2",
			"Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
	}

	// An area as a world part's scene held it: its script and fields, id, tag and a 2x2 trigger, `dx` to the right of the player.
	static T Place<T>(WorldObjectId id, float dx, Action<T> set = null) where T : AreaInteractable
	{
		GameObject g = Host.Inactive(Host.SceneObject(typeof(T).Name + (int)id));
		T area = g.AddComponent<T>();
		Host.Fill(area);
		area.id = id;
		set?.Invoke(area);
		g.tag = "CityInteractable";
		g.AddComponent<BoxCollider2D>().isTrigger = true;
		g.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
		g.transform.position = CharacterMovement.Instance.GetPosition() + new Vector3(dx, 0);
		g.SetActive(true);
		return area;
	}

	[Fact]
	public void ZzProbe()
	{
		var log = new System.Text.StringBuilder();
		try {
		NewCharacter();
		for (int seed = 0; seed < 40; seed++) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteKey("BOOSTCOUNT");
			UnityEngine.Random.InitState(seed);
			log.AppendLine(seed + " " + BoostEventManager.GetBoostEvent(new System.Collections.Generic.List<EnemyData>()));
		}
		} catch (Exception e) { log.AppendLine("EX " + e); }
		File.WriteAllText("/tmp/itemsb/probe.txt", log.ToString());
	}
}
