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
		foreach (AbilityId id in new[] { AbilityId.Sharpen, AbilityId.Backstab, AbilityId.BatSwarm, AbilityId.Fracture, AbilityId.Conjure, AbilityId.Fortify, AbilityId.Petrify })
		{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale", "CreateCharacterController.NextButtonClicked",
			"CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
		UnityEngine.Random.InitState(1); H.initDeterministicRandomFromLong(1);
		var axe = ItemRepository.Instance.GetItem(5);
		CharacterInventory.Instance.TryBuyItem(axe);
		Character.Instance.characterEquipment.EquipItem(axe, ItemSlotType.HandRight);
		Ability ab = Character.Instance.abilityManager.GetAbility(id);
		Character.Instance.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(Math.Max(2, ab.LevelRequirement)));
		log.WriteLine("LEVEL " + Character.Instance.Level + " hp " + Character.Instance.Health + "/" + Character.Instance.MaxHealth);
		log.WriteLine(Play.Taps("Hud.ShowVampireView", "VampireView.ClickAbility", "AbilityPartView.SetAbilityInfo " + id, "AbilityPartView.UpgradeAbility", "VampireView.ClickClose"));
		log.WriteLine("points " + ab.Points);
		var area = Host.SceneObject("RatFight", typeof(FightArea), typeof(BoxCollider2D)).GetComponent<FightArea>();
		area.id = WorldObjectId.RatTree; area.tag = "CityInteractable"; area.GetComponent<BoxCollider2D>().isTrigger = true;
		var mc = new MonsterContainer { id = EnemyEnum.LEPRICONGOLD }; Host.Fill(mc);
		area.monsters.Add(mc);
		area.transform.position = Play.Find<CharacterMovement>().transform.position + new Vector3(3, 0, 0);
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 5");
		var bc = Play.Find<BattleControllerSingleplayer>();
		log.WriteLine("ENEMY lvl " + bc.enemyController.enemyData.Level + " hp " + bc.enemyController.enemyData.Health);
		int guard = 0;
		while (bc.playerData.Focus < ab.FocusCost && guard++ < 10) Play.Taps("tap strikeButton", "wait 10");
		log.WriteLine("=== " + id + " focus " + bc.playerData.Focus + " ehp " + bc.enemyController.enemyData.Health + " php " + bc.playerData.Health + " queue " + bc.currentTurnIsQueueTurn);
		string name = id.ToString();
		log.WriteLine(Play.Taps("tap abilitiesButton", "tap " + name, "wait 1", "screen", "wait 12"));
		log.WriteLine("after focus " + bc.playerData.Focus + " ehp " + bc.enemyController.enemyData.Health + " php " + bc.playerData.Health + " dots " + string.Join(",", bc.enemyController.enemyData.dots.Select(d => d.GetType().Name)) + " pdots " + string.Join(",", bc.playerData.dots.Select(d => d.GetType().Name)));
		}
		} catch (Exception e) { log.WriteLine(e); }
		Console.SetOut(old); File.WriteAllText("/tmp/battle/ab.txt", log.ToString());
	}
}
