using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
	[Fact]
	public void Scratch()
	{
		var log = new StringWriter(); var old = Console.Out; Console.SetOut(log);
		try {
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale", "CreateCharacterController.NextButtonClicked",
			"CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
		log.WriteLine("SCENE " + SceneManager.GetActiveScene().name + " lvl " + Character.Instance.Level);
		H.initDeterministicRandomFromLong(1);
		var area = Host.SceneObject("RatFight", typeof(FightArea), typeof(BoxCollider2D)).GetComponent<FightArea>();
		area.id = WorldObjectId.RatTree; area.tag = "CityInteractable"; area.GetComponent<BoxCollider2D>().isTrigger = true;
		area.monsters.Add(new MonsterContainer { id = EnemyEnum.RAT_WILD_1, monsterRequirment = new DialogRequirement() });
		area.transform.position = Play.Find<CharacterMovement>().transform.position + new Vector3(3, 0, 0);
		log.WriteLine(Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 5", "screen"));
		var bc = Play.Find<BattleControllerSingleplayer>();
		for (int i = 0; i < 40 && SceneManager.GetActiveScene().name == "BattleScene"; i++)
		{
			log.WriteLine("TURN " + i + " queue " + bc.currentTurnIsQueueTurn + " focus " + bc.playerData.Focus + " ehp " + bc.enemyController.enemyData.Health + " php " + bc.playerData.Health);
			if (bc.currentTurnIsQueueTurn) log.WriteLine(Play.Taps("tap HH_RIGHT_1", "tap HH_LEFT_1", "tap goButton", "wait 12"));
			else if (bc.playerData.Focus >= 20) log.WriteLine(Play.Taps("tap dualStrikeButton", "wait 10"));
			else log.WriteLine(Play.Taps("tap strikeButton", "wait 8"));
		}
		log.WriteLine("SCENE " + SceneManager.GetActiveScene().name);
		log.WriteLine(Play.Taps("wait 5", "screen", "wait 20", "screen", "VictoryView.PickUpItem 1", "VictoryView.PressCloseButton", "wait 3", "screen"));
		log.WriteLine("xp " + Character.Instance.Xp + " gold " + Character.Instance.Gold + " inv " + string.Join(",", CharacterInventory.Instance.GetItems().Select(x => x.Name)));
		} catch (Exception e) { log.WriteLine(e); }
		Console.SetOut(old); File.WriteAllText("/tmp/battle/out.txt", log.ToString());
	}
}
