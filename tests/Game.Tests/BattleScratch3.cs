using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
public class BattleScratch3
{
	[Fact]
	public void Seeds()
	{
		var log = new StringWriter(); var old = Console.Out;
		try {
		for (int seed = 1; seed <= 12; seed++)
		{
		Console.SetOut(TextWriter.Null);
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale", "CreateCharacterController.NextButtonClicked",
			"CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
		UnityEngine.Random.InitState(seed); H.initDeterministicRandomFromLong(seed);
		var area = Host.SceneObject("RatFight", typeof(FightArea), typeof(BoxCollider2D)).GetComponent<FightArea>();
		area.id = WorldObjectId.RatTree; area.tag = "CityInteractable"; area.GetComponent<BoxCollider2D>().isTrigger = true;
		var mc = new MonsterContainer { id = EnemyEnum.RAT_WILD_1 }; Host.Fill(mc);
		area.monsters.Add(mc);
		area.transform.position = Play.Find<CharacterMovement>().transform.position + new Vector3(3, 0, 0);
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 5");
		var bc = Play.Find<BattleControllerSingleplayer>();
		int turns = 0;
		for (; turns < 40 && SceneManager.GetActiveScene().name == "BattleScene"; turns++)
		{
			if (bc.currentTurnIsQueueTurn) Play.Taps("tap HH_RIGHT_1", "tap HH_LEFT_1", "tap goButton", "wait 12");
			else if (bc.playerData.Focus >= 20) Play.Taps("tap dualStrikeButton", "wait 10");
			else Play.Taps("tap strikeButton", "wait 8");
		}
		string s = Play.Taps("wait 3", "screen");
		string head = s.Split('\n').FirstOrDefault(l => l.Contains("boostHeading")) ?? "no boost";
		string s2 = Play.Taps("VictoryView.SkipBooster", "wait 30", "screen");
		Console.SetOut(old);
		log.WriteLine("seed " + seed + " turns " + turns + " hp " + Character.Instance.Health + " " + head + " | " + string.Join(" ; ", s2.Split('\n').Where(l => l.Contains("VictoryView"))));
		}
		} catch (Exception e) { Console.SetOut(old); log.WriteLine(e); }
		Console.SetOut(old); File.WriteAllText("/tmp/battle/seeds.txt", log.ToString());
	}
}
