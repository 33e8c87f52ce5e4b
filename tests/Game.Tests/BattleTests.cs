using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Fights, as a new user meets them: from the world into BattleScene, the player's and the enemy's turns, flee,
// victory and defeat back in the world; then the rules they rest on.
public class BattleTests
{
	static string Scene() { return SceneManager.GetActiveScene().name; }
	static BattleControllerSingleplayer Battle() { return Play.Find<BattleControllerSingleplayer>(); }
	static EnemyData Enemy() { return Battle().enemyController.enemyData; }
	static PlayerData Player() { return Battle().playerData; }

	// Mira, a new character, in the world (title screen, terms, creation, the intro skipped); the rolls seeded.
	static void NewCharacter(int seed = 1)
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale",
			"CreateCharacterController.NextButtonClicked", "CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
		Random.InitState(seed);
		H.initDeterministicRandomFromLong(seed);
	}

	// An area of the world part Mira stands in, as its scene held it: tag, trigger, id.
	static T Area<T>(WorldObjectId id, string tag = "CityInteractable") where T : AreaInteractable
	{
		var area = Host.SceneObject(typeof(T).Name, typeof(T), typeof(BoxCollider2D)).GetComponent<T>();
		area.id = id;
		area.tag = tag;
		area.GetComponent<BoxCollider2D>().isTrigger = true;
		area.transform.position = Play.Find<CharacterMovement>().transform.position + new Vector3(3f, 0f, 0f);
		return area;
	}

	// Scene data as Unity's loader leaves it: lists empty, not null.
	static T Filled<T>(T data) { Host.Fill(data); return data; }

	static FightArea FightArea(EnemyEnum enemy)
	{
		var area = Area<FightArea>(WorldObjectId.RatTree);
		area.monsters.Add(Filled(new MonsterContainer { id = enemy }));
		return area;
	}

	// Walks into the area and taps Interact: its fight loads.
	static void WalkInAndInteract()
	{
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 5");
	}

	static void Fight(EnemyEnum enemy = EnemyEnum.RAT_WILD_1)
	{
		FightArea(enemy);
		WalkInAndInteract();
	}

	[Fact]
	public void FightAreaLoadsTheBattleWithPlayerAndEnemy()
	{
		NewCharacter();
		Fight();
		Assert.Equal("BattleScene", Scene());
		string screen = Play.Screen();
		Assert.Contains("BattleGui/playerNameLabel: Mira", screen);
		Assert.Contains("BattleGui/opponentNameLabel: Rat Wild 1", screen);
		Assert.Contains("BattleGui/opponentHealthSliderLabel: 25 / 25", screen);
		Assert.Equal("EnemyContainer", Battle().enemyController.transform.parent.name);
	}

	[Fact]
	public void DialogsFightAnswerLoadsTheBattle()
	{
		NewCharacter();
		var talker = Area<TalkArea>(WorldObjectId.RatTree);
		talker.talkerName = "Bandit";
		var dialog = Filled(new Dialog { text = "Your coins or your life!" });
		dialog.answers.Add(Filled(new DialogAnswer { buttonAnswer = "Let's fight", type = DialogType.Fight, enemy = EnemyEnum.SOLDIER_WILD_1 }));
		talker.dialogs.Add(dialog);
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 3");
		Assert.Contains("Let's fight", Play.Screen());
		Play.Taps("tap Option1", "wait 5");
		Assert.Equal("BattleScene", Scene());
		Assert.Equal(EnemyEnum.SOLDIER_WILD_1, Enemy().enemyEnum);
	}

	[Fact]
	public void WalkingThroughTheWildMeetsAMonster()
	{
		NewCharacter();
		var wild = Area<DynamicFightArea>(WorldObjectId.AvanFightScene, "DynamicInteractable");
		wild.threshold = DynamicFightAreaMonsterPresence.VeryMuch;
		wild.monsters.Add(Filled(new MonsterContainer { id = EnemyEnum.WOLF_WILD_1 }));
		wild.GetComponent<BoxCollider2D>().size = new Vector2(400f, 400f);
		Play.Taps("Joystick.Push 1 0", "wait 40", "Joystick.Release", "wait 3");
		Assert.Equal("BattleScene", Scene());
		Assert.Equal(EnemyEnum.WOLF_WILD_1, Enemy().enemyEnum);
		Assert.Contains("forfeitLabel: Flee (", Play.Screen());
	}

	[Fact]
	public void StrikeHitsTheEnemyAndTheEnemyStrikesBack()
	{
		NewCharacter();
		Fight();
		Play.Taps("tap strikeButton", "wait 8");
		Assert.True(Enemy().Health < 25);
		Assert.True(Player().Health < 50);
		Assert.Contains("BattleGui/opponentHealthSliderLabel: " + (int)Enemy().Health + " / 25", Play.Screen());
	}

	[Fact]
	public void DualStrikeSpendsFocusOnBothHands()
	{
		NewCharacter();
		Fight();
		Assert.Equal(20, (int)Player().Focus);
		Play.Tap("tap dualStrikeButton");
		Assert.Equal(0, (int)Player().Focus);
		Play.Tap("wait 10");
		Assert.Contains("BattleGui/playerFocusLabel: 10 / 60", Play.Screen());
		Assert.Contains("NOT ENOUGH FOCUS!", Play.Tap("tap dualStrikeButton") + Play.Screen());
	}
}
