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
		var farseer = Place<TalkArea>(WorldObjectId.FarseerAvan, 3, t => { t.talkerName = "Farseer"; t.questionMark = null;
			var d = new Dialog { text = "Do you seek a vision?", answers = { new DialogAnswer { type = DialogType.ShowAds } } }; Host.Fill(d); d.answers.ForEach(Host.Fill); t.dialogs.Add(d); });
		var giver = farseer.gameObject.AddComponent<BarellGiver>();
		for (int i = 1; i <= 5; i++) giver.barells.Add(Place<BarellArea>(WorldObjectId.None, 3 + 3 * i, b => b.barellId = i).gameObject);
		log.Append(Play.Taps("wait 1", "Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 3", "screen", "tap Option1", "wait 2", "screen"));
		log.AppendLine("states " + string.Join(",", Enumerable.Range(1, 5).Select(i => Ads.Instance.GetBarellState(i))) + " active " + string.Join(",", giver.barells.Select(b => b.activeSelf)));
		log.Append(Play.Taps("tap CloseButton", "Joystick.Push 1 0", "Joystick.Release", "screen", "AreaManager.InteractWithActiveInteractable", "wait 2", "screen"));
		log.AppendLine("states " + string.Join(",", Enumerable.Range(1, 5).Select(i => Ads.Instance.GetBarellState(i))) + " gold " + Character.Instance.Gold + " shards " + Character.Instance.DarkShards);
		} catch (Exception e) { log.AppendLine("EX " + e); }
		File.WriteAllText("/tmp/itemsb/probe.txt", log.ToString());
	}
}
