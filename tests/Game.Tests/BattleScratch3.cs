using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
public class BattleScratch3
{
	[Fact]
	public void Abilities()
	{
		var log = new StringWriter(); var old = Console.Out; Console.SetOut(log);
		try {
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale", "CreateCharacterController.NextButtonClicked",
			"CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
		UnityEngine.Random.InitState(1); H.initDeterministicRandomFromLong(1);
		var axe = ItemRepository.Instance.GetItem(5);
		log.WriteLine("buy " + CharacterInventory.Instance.TryBuyItem(axe));
		Character.Instance.characterEquipment.EquipItem(axe, ItemSlotType.HandRight);
		Character.Instance.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(25));
		foreach (AbilityId id in new[] { AbilityId.Conjure, AbilityId.Fracture, AbilityId.Petrify, AbilityId.Fortify, AbilityId.Sharpen, AbilityId.BatSwarm, AbilityId.Backstab })
			Character.Instance.abilityManager.GetAbility(id).Upgrade();
		log.WriteLine("LEVEL " + Character.Instance.Level);
		var area = Host.SceneObject("RatFight", typeof(FightArea), typeof(BoxCollider2D)).GetComponent<FightArea>();
		area.id = WorldObjectId.RatTree; area.tag = "CityInteractable"; area.GetComponent<BoxCollider2D>().isTrigger = true;
		area.monsters.Add(new MonsterContainer { id = EnemyEnum.RAT_WILD_1, monsterRequirment = new DialogRequirement() });
		area.transform.position = Play.Find<CharacterMovement>().transform.position + new Vector3(3, 0, 0);
		log.WriteLine(Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 5", "tap abilitiesButton", "screen"));
		var bc = Play.Find<BattleControllerSingleplayer>();
		foreach (string ab in new[] { "Sharpen", "Fortify", "Conjure", "Fracture", "Petrify", "BatSwarm", "Backstab" })
		{
			int guard = 0;
			while (bc.playerData.Focus < 40 && guard++ < 10) Play.Taps("tap strikeButton", "wait 10");
			log.WriteLine("=== " + ab + " focus " + bc.playerData.Focus + " ehp " + bc.enemyController.enemyData.Health + " php " + bc.playerData.Health + " queue " + bc.currentTurnIsQueueTurn);
			log.WriteLine(Play.Taps("tap abilitiesButton", "tap " + ab, "wait 1", "screen", "wait 12"));
			log.WriteLine("after focus " + bc.playerData.Focus + " ehp " + bc.enemyController.enemyData.Health + " php " + bc.playerData.Health + " dots " + string.Join(",", bc.enemyController.enemyData.dots.Select(d => d.GetType().Name)));
		}
		} catch (Exception e) { log.WriteLine(e); }
		Console.SetOut(old); File.WriteAllText("/tmp/battle/ab.txt", log.ToString());
	}
}
