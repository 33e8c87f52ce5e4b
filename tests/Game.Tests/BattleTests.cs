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
		Play.NewCharacter();
		Random.InitState(seed);
		H.initDeterministicRandomFromLong(seed);
	}

	// An area of the world part Mira stands in, a step (3) to her right, as its scene held it (tag, trigger, id).
	static T Area<T>(WorldObjectId id, string tag = "CityInteractable") where T : AreaInteractable
	{
		return Play.Place<T>(typeof(T).Name, Play.Find<CharacterMovement>().transform.position + new Vector3(3f, 0f, 0f), area => area.id = id, tag);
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

	// Mira's turns until the fight is over. Back in the world, the fight's area is there again as its world part holds it.
	static void FightToTheEnd(EnemyEnum enemy = EnemyEnum.RAT_WILD_1)
	{
		Play.FightToTheEnd();
		FightArea(enemy);
	}

	// A weapon (the Rusty Axe) bought (10 of Mira's 25 gold) and taken in the right hand, as the shop and the inventory do it.
	static void Arm(int id = 5)
	{
		Item axe = ItemRepository.Instance.GetItem(id);
		Assert.True(CharacterInventory.Instance.TryBuyItem(axe));
		Character.Instance.characterEquipment.EquipItem(axe, ItemSlotType.HandRight);
	}

	// Levels as victories bring them: the XP the victory view's close adds (Character.AddXP).
	static void LevelTo(int level)
	{
		Character.Instance.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(level) - Character.Instance.Xp);
	}

	// Mira armed, at the level the ability asks for, the ability learned in the ability view, facing a dragonling (of half
	// her level): strikes until there is focus for the ability, then its button on the abilities tab.
	static void UseAbility(AbilityId id, bool vampire = false)
	{
		NewCharacter();
		if (vampire) BecomeVampire();
		Arm();
		Ability ability = Character.Instance.abilityManager.GetAbility(id);
		LevelTo(Mathf.Max(2, ability.LevelRequirement));
		Play.Taps("Hud.ShowVampireView", "VampireView.ClickAbility", "AbilityPartView.SetAbilityInfo " + id, "AbilityPartView.UpgradeAbility", "VampireView.ClickClose");
		Assert.Equal(1, (int)ability.Points);
		Fight(EnemyEnum.LEPRICONGOLD);
		while (Player().Focus < ability.FocusCost) Play.Taps("tap strikeButton", "wait 10");
		Play.Taps("tap abilitiesButton", "tap " + id);
	}

	// The story's first defeat: the Witchmaster cannot be fled from, and Mira wakes up a vampire; what the game said meanwhile.
	static string BecomeVampire()
	{
		Fight(EnemyEnum.WITCHMASTER_01);
		string said = Play.Taps("tap forfeitButton", "wait 8");
		Assert.True(Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire));
		return said;
	}

	[Fact]
	public void FightAreaLoadsTheBattleWithPlayerAndEnemy()
	{
		NewCharacter();
		var rat = FightArea(EnemyEnum.RAT_WILD_1).monsters[0];
		rat.monsterRequirment.RequiredActiveQuest = QuestId.FindTheBooze; // its only monster's quest not active: no fight
		WalkInAndInteract();
		Assert.Equal("mainscene", Scene());
		rat.monsterRequirment.RequiredActiveQuest = QuestId.None;
		Play.Taps("AreaManager.InteractWithActiveInteractable", "wait 5");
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
		WalkInAndInteract();
		Assert.Contains("Let's fight", Play.Screen());
		Play.Taps("tap Option1", "wait 5");
		Assert.Equal("BattleScene", Scene());
		Assert.Equal(EnemyEnum.SOLDIER_WILD_1, Enemy().enemyEnum);
	}

	[Fact]
	public void WalkingThroughTheWildMeetsAMonster()
	{
		NewCharacter();
		MeetAWildMonster();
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

	[Fact]
	public void WeaponActionChopCostsFocus()
	{
		NewCharacter();
		Arm();
		Fight();
		Assert.Contains("HH_RIGHT_1: Chop - 10 Focus", Play.Screen());
		Play.Tap("tap HH_RIGHT_1");
		Assert.Equal(10, (int)Player().Focus);
		Play.Tap("wait 10");
		Assert.True(Enemy().Health < 25);
	}

	[Fact]
	public void ThrownAxeHitsOnceAndLeavesTheHandItsFists()
	{
		NewCharacter();
		Arm(499); // the Throwing Axe
		Fight();
		while (!Battle().currentTurnIsQueueTurn) Play.Taps("tap goButton", "wait 8");
		Assert.Contains("HH_RIGHT_1: Throw - 10 Focus", Play.Screen());
		Assert.Contains("CANNOT DO THAT!", Play.Taps("tap HH_RIGHT_1", "tap HH_RIGHT_1", "screen"));
		Assert.Single(Battle().actsQueuePlayer);
		Play.Taps("tap goButton", "wait 12");
		Assert.True(Enemy().Health < 25);
		Assert.Contains("HH_RIGHT_1: Punch - 10 Focus", Play.Screen());
	}

	// An ability queued before the throw: the axe still cannot be thrown twice.
	[Fact]
	public void ThrownAxeQueuedAfterAnAbilityCannotBeThrownTwice()
	{
		NewCharacter();
		Arm(499);
		Fight();
		while (!Battle().currentTurnIsQueueTurn) Play.Taps("tap goButton", "wait 8");
		Assert.Contains("CANNOT DO THAT!", Play.Taps("tap abilitiesButton", "tap Sharpen", "tap weaponButton", "tap HH_RIGHT_1", "tap HH_RIGHT_1", "screen"));
		Assert.Equal(2, Battle().actsQueuePlayer.Count);
	}

	[Fact]
	public void SharpenRaisesWeaponDamageForFourAttacks()
	{
		UseAbility(AbilityId.Sharpen);
		Assert.Contains("Weapon damage increased!", Play.Screen());
		Assert.Contains("Player/oteElementsManager/OverTimeEffectElementSharpen(Clone)/turnsLeft: 4", Play.Tap("wait 10") + Play.Screen());
	}

	[Fact]
	public void BackstabStrikesFromBehindAndComesBack()
	{
		UseAbility(AbilityId.Backstab);
		PlayerController mira = Battle().playerController;
		Play.Tap("wait 1");
		Assert.True(mira.transform.position.x > Battle().enemyController.transform.position.x);
		Play.Tap("wait 8");
		Assert.True(Enemy().Health < 60);
		Assert.Equal(mira.anchors.creatureStartPosition.position.x, mira.transform.position.x);
	}

	// Fracture reduces the enemy's armor, Petrify lowers its dodge: each says so and leaves its effect on the enemy.
	[Fact]
	public void FractureAndPetrifyLeaveTheirEffectOnTheEnemy()
	{
		foreach (var (id, wait, said, effect) in new[] { (AbilityId.Fracture, "wait 2", "Armor reduced by", typeof(ReduceResistancesFractureEffect)), (AbilityId.Petrify, "wait 1", "Petrified!", typeof(PetrifyEffect)) })
		{
			UseAbility(id);
			Assert.Contains(said, Play.Taps(wait, "screen"));
			Assert.Contains(Enemy().dots, d => effect.IsInstanceOfType(d));
		}
	}

	[Fact]
	public void ConjureCastsADarkOrb()
	{
		UseAbility(AbilityId.Conjure);
		int health = Enemy().Health;
		Assert.Contains(" DARK", Play.Taps("wait 2", "screen"));
		Assert.True(Enemy().Health < health);
	}

	[Fact]
	public void BiteDrainsTheEnemyAndHeals()
	{
		UseAbility(AbilityId.Bite, vampire: true);
		int enemy = Enemy().Health, player = Player().Health;
		Play.Tap("wait 5");
		Assert.True(Enemy().Health < enemy);
		Assert.True(Player().Health > player);
	}

	[Fact]
	public void SkippedTurnLetsTheEnemyAct()
	{
		NewCharacter();
		Fight();
		Play.Taps("tap goButton", "wait 8");
		Assert.Equal(25, (int)Enemy().Health);
		Assert.True(Player().Health < 50);
	}

	[Fact]
	public void BatSwarmHurtsTheEnemyEachTurn()
	{
		UseAbility(AbilityId.BatSwarm);
		Assert.Contains("Bat Swarm", Play.Taps("wait 1", "screen"));
		Play.Tap("wait 11");
		var swarm = (DOTBatSwarm)Enemy().dots.Single(d => d is DOTBatSwarm);
		int turns = swarm.turnsLeft, health = Enemy().Health;
		Play.Taps("tap goButton", "wait 12");
		Assert.Equal(turns - 1, swarm.turnsLeft);
		Assert.True(Enemy().Health < health);
		Assert.Contains("OverTimeEffectElementBatSwarm(Clone)/turnsLeft: " + (turns - 1), Play.Screen());
	}

	[Fact]
	public void ComboTurnQueuesWithinFocusRemovesAndGoPlaysTheQueue()
	{
		NewCharacter();
		Fight();
		while (!Battle().currentTurnIsQueueTurn) Play.Taps("tap strikeButton", "wait 10");
		int health = Enemy().Health;
		Play.Taps("tap abilitiesButton", "tap Sharpen", "tap Sharpen", "tap Sharpen");
		Assert.Equal(3, Battle().actsQueuePlayer.Count);
		Assert.Contains("NOT ENOUGH FOCUS!", Play.Taps("tap Sharpen", "screen"));
		Play.Taps("tap BattleActButtonPrefab(Clone)", "tap weaponButton", "tap HH_RIGHT_1");
		Assert.Equal(new[] { "Sharpen", "Sharpen", "Punch" }, Battle().actsQueuePlayer.Select(a => a.act.getActName()));
		Assert.Contains("GO", Play.Screen());
		Play.Taps("tap goButton", "wait 15");
		Assert.True(Enemy().Health < health);
		Assert.Empty(Battle().actsQueuePlayer);
		Assert.False(Battle().currentTurnIsQueueTurn);
	}

	[Fact]
	public void FleeFromAWildMonsterSucceedsAsRolled()
	{
		NewCharacter(6);
		MeetAWildMonster();
		Play.Taps("tap forfeitButton", "wait 5");
		Assert.Equal("mainscene", Scene());
		Assert.True(GameInitilizer.Instance.GetCarryOverData().DidFlee);
		Assert.Equal(50, (int)Character.Instance.Health);
	}

	[Fact]
	public void FleeThatFailsLosesTheFightAndTheRecruiterHelps()
	{
		NewCharacter(1);
		MeetAWildMonster();
		Play.Taps("tap forfeitButton", "wait 5");
		Assert.Equal("mainscene", Scene());
		Assert.False(GameInitilizer.Instance.GetCarryOverData().DidFlee);
		Assert.False(GameInitilizer.Instance.GetCarryOverData().HasWon);
		Assert.Contains("DialogView/questText: \"To hard battle eh?", Play.Screen()); // a new recruit's defeat at home
	}

	// Walking to and fro in a forest full of wolves until one comes.
	static void MeetAWildMonster()
	{
		var wild = Area<DynamicFightArea>(WorldObjectId.AvanFightScene, "DynamicInteractable");
		wild.threshold = DynamicFightAreaMonsterPresence.VeryMuch;
		wild.monsters.Add(Filled(new MonsterContainer { id = EnemyEnum.WOLF_WILD_1 }));
		wild.GetComponent<BoxCollider2D>().size = new Vector2(100f, 100f);
		for (int i = 0; i < 6 && Scene() == "mainscene"; i++) Play.Taps("Joystick.Push " + (i % 2 == 0 ? 1 : -1) + " 0", "wait 8");
		Play.Tap("wait 3");
	}

	[Fact]
	public void VictoryCountsXpAndGoldIntoTheCharacter()
	{
		NewCharacter(2);
		Fight();
		FightToTheEnd();
		string screen = Play.Taps("wait 20", "screen");
		Assert.Contains("ViewManager/VictoryView/xpLabel: 8 XP", screen);
		Play.Tap("VictoryView.PressCloseButton");
		Assert.Equal(8, (int)Character.Instance.Xp);
		Assert.Equal(25 + 2, (int)Character.Instance.Gold);
		Assert.Contains("Hud/xpLabel: 8 XP / 10 XP", Play.Screen());
	}

	[Fact]
	public void VictoryLootIsPickedUpIntoTheInventory()
	{
		NewCharacter(6);
		Fight();
		FightToTheEnd();
		Assert.Contains("VictoryView/1/Label: [E5E5E5]Rat Tooth Necklace[-]", Play.Taps("wait 20", "screen"));
		Play.Taps("tap Button", "VictoryView.PressCloseButton");
		Assert.Contains(CharacterInventory.Instance.GetItems(), i => i.Name == "Rat Tooth Necklace");
		Play.Tap("ConfirmPopUpView.PressYes"); // the rest of the loot left
		Arm();
		LevelTo(4);
		Fight(EnemyEnum.HUNGRY_PEASANT_01);
		FightToTheEnd(EnemyEnum.HUNGRY_PEASANT_01);
		Assert.Contains("VictoryView/1/Label: [E5E5E5]Copper Ring[-]", Play.Taps("wait 20", "screen")); // the farm's one-time drop
	}

	// The story's second fight (its part 103), as a new character comes to it: the smith's Rusty Axe, the starting rat beaten and
	// its necklace worn, the rat wound healed by Sava; Sava's beast at the Normal start funnel. Sava and the mushrooms are
	// areas of a world part, placed.
	[Fact]
	public void ANewCharacterBeatsSavasBeastAfterTheStartingRat()
	{
		NewCharacter();
		Arm();
		Fight(EnemyEnum.STARTINGRAT);
		FightToTheEnd(EnemyEnum.STARTINGRAT);
		Play.Taps("wait 20", "tap Button", "VictoryView.PressCloseButton", "Hud.ShowVampireView", "drag \"Rat Tooth Necklace Necklace\" AmuletSlot", "VampireView.ClickClose");
		var sava = Area<TalkArea>(WorldObjectId.FirstSava);
		var dialog = Filled(new Dialog { text = "That rat bit you." });
		dialog.answers.Add(Filled(new DialogAnswer { buttonAnswer = "Heal me", type = DialogType.Heal }));
		sava.dialogs.Add(dialog);
		WalkInAndInteract();
		Play.Taps("tap Option1", "wait 2");
		Fight(EnemyEnum.BEAST_SAVAQUEST);
		string screen = Play.Screen();
		Assert.Contains("BattleGui/playerHealthSliderLabel: 61 / 61", screen);
		Assert.Contains("BattleGui/opponentHealthSliderLabel: 100 / 100", screen);
		FightToTheEnd(EnemyEnum.BEAST_SAVAQUEST);
		Assert.Contains("VictoryView/xpLabel: 24 XP", Play.Taps("wait 20", "screen"));
	}

	[Fact]
	public void VictoryOverADragonlingBringsALevelUp()
	{
		NewCharacter(4);
		Arm();
		Fight(EnemyEnum.LEPRICONXP);
		FightToTheEnd(EnemyEnum.LEPRICONXP);
		string screen = Play.Taps("wait 25", "screen");
		Assert.Contains("VictoryView/labelLevel: Level 2", screen);
		Assert.Contains("VictoryView/maxHpLabl: + 5 Max HP!", screen);
		Play.Tap("VictoryView.PressCloseButton");
		Assert.Equal(2, (int)Character.Instance.Level);
	}

	[Fact]
	public void VictoryBoosterWatchedTriplesTheGold()
	{
		NewCharacter(1);
		Fight();
		FightToTheEnd();
		Assert.Contains("boostMultiplier: Gold x3 multiplier", Play.Screen());
		Assert.Contains("activeBoostLabel: Gold Multiplier Active!", Play.Taps("VictoryView.AdBooster", "wait 25", "screen"));
		Assert.Contains("You have uncollected loot. Leave anyway?", Play.Taps("VictoryView.PressCloseButton", "screen"));
		Play.Tap("ConfirmPopUpView.PressYes");
		Assert.Equal(25 + 3 * 2, (int)Character.Instance.Gold); // a level 1 rat's 2 gold, three times
	}

	[Fact]
	public void KillCountsForTheActiveQuest()
	{
		NewCharacter(2);
		var maria = Area<TalkArea>(WorldObjectId.DeputyMaria);
		var dialog = Filled(new Dialog { text = "Crazy farmers roam the fields." });
		dialog.answers.Add(Filled(new DialogAnswer { buttonAnswer = "I accept", type = DialogType.StartQuest, questId = QuestId.KillingSolidersOutsideVampireVillage }));
		maria.dialogs.Add(dialog);
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 3", "tap Option1", "wait 2", "DialogView.Close");
		Arm();
		Fight(EnemyEnum.HUNGRY_PEASANT_01);
		FightToTheEnd(EnemyEnum.HUNGRY_PEASANT_01);
		Play.Taps("wait 20", "VictoryView.PressCloseButton", "ConfirmPopUpView.PressYes");
		Assert.Equal(1, QuestManager.Instance.GetQuestPart(152).GetProgress());
	}

	[Fact]
	public void BeatingTheRatTreeUnlocksItsTrophy()
	{
		NewCharacter(2);
		Arm();
		LevelTo(35); // a brutal of level 3 against the Rusty Axe
		Fight(EnemyEnum.RATTREEMONSTER);
		FightToTheEnd(EnemyEnum.RATTREEMONSTER);
		Play.Taps("wait 25", "VictoryView.PressCloseButton", "ConfirmPopUpView.PressYes");
		Assert.All(AchivementsManager.Instance.GetAchivement(EnemyEnum.RATTREEMONSTER).WorldInformationId, id => Assert.True(Character.Instance.HasWorldInformation(id)));
		Assert.Contains("Trophy Unlocked! | The Rat Tree", Play.Screen());
	}

	[Fact]
	public void DefeatCostsTheDeathPenalty()
	{
		NewCharacter();
		BecomeVampire();
		LevelTo(4);
		Fight();
		Play.Taps("tap forfeitButton", "wait 3");
		Assert.Equal("mainscene", Scene());
		Assert.Equal(25 - 1, (int)Character.Instance.Gold); // 0.3 gold a level
		string screen = Play.Screen();
		Assert.Contains("HUDMessageQueue/MessageBox/Message: You were defeated. | Cost to bring back the body:", screen);
		Assert.Contains("HUDMessageQueue/MessageBox/Gold: -1 Gold", screen);
	}

	[Fact]
	public void FortifyArmorLastsItsTurnsThenIsGone()
	{
		UseAbility(AbilityId.Fortify);
		Assert.Contains("Armor +", Play.Taps("wait 1", "screen"));
		Play.Tap("wait 11");
		var fortify = (IncreaseArmorEffect)Player().dots.Single(d => d is IncreaseArmorEffect);
		Assert.All(Player().GetResistances(), r => Assert.Equal((int)fortify.increaseBy, (int)r.Offset));
		for (int turn = 0; turn < fortify.overTurns && Player().dots.Count > 0; turn++) Play.Taps("tap goButton", "wait 12");
		Assert.Empty(Player().dots);
		Assert.All(Player().GetResistances(), r => Assert.Equal(0, (int)r.Offset));
	}

	// The rules under the fights, on a new run's fight data.
	static AttackData Blow(DamageType type = DamageType.Slashing) { return new AttackData { damage = 100, damageType = type, isBlockable = true, isDodgeable = true }; }
	static AttackData Crit(int critDamage) { return new AttackData { damage = 100, damageType = DamageType.Fire, critChance = 100, CriticalHitDamage = critDamage }; }

	static EnemyData Foe()
	{
		Play.Start();
		var foe = new EnemyData { maxHealth = 1000, SlashingResistanceSetter = ResitanceSetter.VeryStrong, DarkResistanceSetter = ResitanceSetter.Weak, FireResistanceSetter = ResitanceSetter.Default };
		foe.InitResistance();
		foe.healMaxInstant();
		return foe;
	}

	static int Hit(CreatureData target, AttackData blow, bool bypassArmor = false)
	{
		int before = target.Health;
		target.takeDamage(blow, bypassArmor);
		Assert.Equal(before - target.Health, (int)blow.actualDamageTaken);
		return blow.actualDamageTaken;
	}

	[Fact]
	public void ResistanceTakesItsShareOfTheDamageAndTellsTheEffectiveness()
	{
		EnemyData foe = Foe();
		AttackData slash = Blow(), dark = Blow(DamageType.Dark), fire = Blow(DamageType.Fire);
		Assert.Equal(40, Hit(foe, slash));
		Assert.Equal(DamageEffectiveness.Ineffective, slash.effectiveness);
		Assert.Equal(95, Hit(foe, dark));
		Assert.Equal(DamageEffectiveness.Effective, dark.effectiveness);
		Assert.Equal(90, Hit(foe, fire));
		Assert.Equal(DamageEffectiveness.Neutral, fire.effectiveness);
		Assert.Equal(100, Hit(foe, Blow(), bypassArmor: true));
		foe.GetResistances().ForEach(r => r.ReduceOffsetFracture(50));
		Assert.Equal(90, Hit(foe, Blow()));
	}

	[Fact]
	public void CriticalHitMultipliesTheDamageButNeverLowersIt()
	{
		EnemyData foe = Foe();
		AttackData crit = Crit(150);
		Assert.Equal(135, Hit(foe, crit));
		Assert.True(crit.didCrit);
		Assert.Equal(90, Hit(foe, Crit(50)));
		foe.isCrittable = false;
		crit = Crit(150);
		Assert.Equal(90, Hit(foe, crit));
		Assert.False(crit.didCrit);
	}

	[Fact]
	public void BlockAndDodgeStopTheBlowButNotFromBehindOrWhenStunned()
	{
		Play.Start();
		var mira = new PlayerData();
		mira.SetPlayerFightData(Character.Instance);
		mira.BlockChance = 100;
		mira.CounterAttackChance = 100;
		AttackData blow = Blow();
		Assert.True(mira.BlockOrDodge(blow));
		Assert.True(blow.didBlock && blow.didCounter);
		Assert.Equal(0, Hit(mira, blow));
		mira.BlockChance = 0;
		mira.DodgeChance = 100;
		blow = Blow();
		Assert.True(mira.BlockOrDodge(blow) && blow.didDodge);
		mira.IsBeingAttackedFromBehind = true;
		Assert.False(mira.BlockOrDodge(Blow()));
		mira.IsBeingAttackedFromBehind = false;
		mira.stunned = true;
		Assert.False(mira.BlockOrDodge(Blow()));
	}

	[Fact]
	public void XpGrowsWithTheEnemysLevelAndStopsAtTheCap()
	{
		Play.Start();
		var foe = new EnemyData { Level = 3 };
		Assert.Equal(24, Singleton<LootManager>.Instance.getXP(foe));
		Character.Instance.SetLevel(GameConstants.LevelCap);
		Assert.Equal(0, Singleton<LootManager>.Instance.getXP(foe));
	}

	[Fact]
	public void LootComesFromTheItemsNearTheEnemysLevel()
	{
		Play.Start("mainscene");
		var foe = new EnemyData { Level = 10, enemyId = (int)EnemyEnum.RAT_WILD_1 };
		var loot = Singleton<LootManager>.Instance.GetLoot(new System.Collections.Generic.List<EnemyData> { foe }, ItemRarity.Common, 2);
		Assert.NotEmpty(loot);
		Assert.All(loot, i => Assert.True(i.Rarity == ItemRarity.Common && i.ItemLevel <= 4, i.Name));
	}

	[Fact]
	public void TheWitchmastersDefeatPlaysTheWakeUpAndEndsTheFight()
	{
		NewCharacter();
		string said = BecomeVampire();
		Assert.DoesNotContain("Could not find animationSequence", said);
		Assert.Contains("EndPVPFight. Status: NONE", said); // the rest of the fight's end in the world ran
	}

	// The monsters table: a wild wolf of level 2 lets a level-40 Mira flee for sure (at her level it would be 1%); each
	// kind of act, held by a monster, plays its turn in a fight from the world, and the fight goes on (a phased act's
	// second phase, then the enemy acts again).
	[Fact]
	public void MonstersFightAtTheirLevelAndPlayEachKindOfAct()
	{
		NewCharacter();
		LevelTo(40);
		MeetAWildMonster();
		Assert.Contains("forfeitLabel: Flee (100%)", Play.Screen());
		foreach (var (enemy, act, limit) in new[] { (EnemyEnum.GRIMBEAST, "Maul", 0), (EnemyEnum.VAMPIRE_HUNTER_VASO, "Crossbow", 0), (EnemyEnum.SOLDIER_HUNTERKILLER, "Volley", 0),
			(EnemyEnum.XAPHXANTHEINVISBLE, "Gaze", 0), (EnemyEnum.KEEPEROFSHADE, "Shade Bolt", 0), (EnemyEnum.DEATHSADVOCATE, "Doom", 0), (EnemyEnum.FULACKSTHEUGLY, "Eat", 2), (EnemyEnum.LERNAEAN, "Regrow", 1) })
		{
			NewCharacter();
			LevelTo(40);
			Fight(enemy);
			string turns = "";
			if (limit > 0) // a healing act: never at full health; near death, as often as its limit a fight
			{
				for (int turn = 0; turn < 4; turn++) turns += Play.Taps("tap goButton", "wait 10");
				Assert.DoesNotContain("Performing act " + act + "!", turns);
				Enemy().Health = 1;
				for (int turn = 0; turn < 6; turn++) turns += Play.Taps("tap goButton", "wait 10");
				Assert.Equal(limit, turns.Split("Performing act " + act + "!").Length - 1);
				continue;
			}
			for (int turn = 0; turn < 8 && !turns.Contains("Performing act " + act + "!"); turn++) turns += Play.Taps("tap goButton", "wait 10");
			Assert.Contains("Performing act " + act + "!", turns);
			Play.Taps("tap goButton", "wait 10");
			Assert.Contains("Performing act ", Play.Taps("tap goButton", "wait 10"));
		}
	}
}
