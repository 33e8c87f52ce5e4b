/*
 * Runs a single-player battle against computer-controlled enemies. When a PvP match is waiting, it
 * hands the scene over to the PvP controller and disables itself instead. Start builds the player
 * and enemy controllers, wires the ability buttons into a shared action queue, and then alternates
 * turns. Each input path fills actsQueuePlayer and runs playerDoActs, which plays the player's
 * acts, the over-time ticks and the enemy turn, checking after each step whether someone's health
 * has reached zero. CheckIfFightShouldEnd starts FinishFight, which either chains a follow-up
 * enemy or records the result in the carry-over data and reloads the main scene.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleControllerSingleplayer : BattleController
{
	public Follow2D follow2DEnemy;

	public GameObject debugEnemy;

	public Transform enemyContainerTransform;

	public EnemyController enemyController;

	public GameObject opponentGameobject;

	public EnemyEnum defaultEnemy = EnemyEnum.SOLDIER_WILD_1;

	/// <summary>
	/// Copied from the carry-over data's IsDynamicFight; while false, getFleeChance returns 0 and
	/// forfeitClicked can never flee.
	/// </summary>
	private bool canFlee;

	/// <summary>
	/// Latch set when FinishFight is started, so that later end checks return true without starting
	/// FinishFight a second time.
	/// </summary>
	private bool isFinishingFight;

	private bool playerStarts = true;

	[HideInInspector]
	public EnemyData enemyData;

	public UIButton[] playerAbilityButtons;

	public OverTimeElemntsManager oteElementsManagerRightSide;

	public UILabel forfeitLabel;

	public GameObject cheatMenu;

	public GameObject itemsMenu;

	private IEnumerator Start()
	{
		// A waiting PvP match means this scene serves the PvP fight, so the singleplayer setup is
		// skipped entirely.
		if (Singleton<PVPMatch>.Instance.matchResult.Equals(PVPMatchStatus.WAITING))
		{
			enemyContainerTransform.gameObject.SetActive(false);
			opponentGameobject.SetActive(true);
			GetComponent<BattleControllerPVP>().enabled = true;
			enabled = false;
		}
		else
		{
			enemyContainerTransform.gameObject.SetActive(true);
			opponentGameobject.SetActive(false);
			Singleton<Analytics>.Instance.setCurrentScreen(Analytics.ScreenName.BattlePvE);
			H.SetSoundOnOrOffFromSetting();
			MonoSingleton<BasicUI>.Instance.showBlack();
			// Player data is built from the persistent Character before the acts and controller
			// are set up, since both read from it.
			playerData = new PlayerData();
			playerData.SetPlayerFightData(Singleton<Character>.Instance);
			CarryOverData carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
			EnemyEnum enemy = defaultEnemy;
			// Without carry-over data the inspector's defaultEnemy is fought and fleeing stays
			// disabled.
			if (carryOverData != null)
			{
				enemy = carryOverData.NextMonsterId;
				carryOverData.BeatenEnemies = new List<ObscuredInt>();
				canFlee = carryOverData.IsDynamicFight;
			}
			SetUpBattleActs();
			SetupCustomButtons();
			playerController.InitController(this, playerData, delegate(BattleAct act)
			{
				primaryClicked(act);
			}, delegate(BattleAct act1, BattleAct act2)
			{
				dualClicked(act1, act2);
			}, delegate(BattleAct battleAct, UIButton buttonClicked)
			{
				playerAddActionToQueue(battleAct, buttonClicked);
			});
			playerController.characterAnimationController.setup(Singleton<Character>.Instance, playerController);
			SetUpEnemy(enemy, false);
			// The boss check reads enemyData, which SetUpEnemy has just filled, so the music
			// choice must come after it.
			if (enemy == EnemyEnum.WITCHMASTER_01 || enemy == EnemyEnum.WITCHMASTER_02)
			{
				MasterAudio.TriggerPlaylistClip("fight-wm");
			}
			else if ((bool)enemyData.isBoss)
			{
				MasterAudio.TriggerPlaylistClip("fight-boss");
			}
			else
			{
				MasterAudio.TriggerPlaylistClip("fight-normal");
			}
			// The queue must exist before input is enabled, because every click handler enqueues
			// into it.
			actsQueuePlayer = new Queue<BattleActItem>();
			yield return null;
			gui.ShowAttackingGUI(false);
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToGame(0.3f));
			yield return StartCoroutine(playerController.characterAnimationController.runToStartPosRoutine(0.8f));
			// The player may act only after the intro run finishes, so input opens here rather
			// than earlier.
			if (playerStarts)
			{
				waitingForPlayerInput = true;
			}
			DirectTurnStarted();
			gui.ShowAttackingGUI(playerStarts);
			isFinishingFight = false;
			MonoSingleton<TutorialManager>.Instance.DoBattleTutorial();
			if (Singleton<Character>.Instance.CurrentEquipmentWeight > Singleton<Character>.Instance.MaxEquipmentWeight)
			{
				MonoSingleton<TutorialManager>.Instance.DoOverEncumberedTutorial();
			}
		}
	}

	private void SetUpBattleActs()
	{
		// The true argument also collects acts on inactive children, so hidden abilities are bound
		// as well.
		foreach (BattleAct battleAct in playerActsGameObjectParent.GetComponentsInChildren<BattleAct>(true))
		{
			battleAct.setup(playerController, Singleton<Character>.Instance);
		}
		foreach (UIButton uiButton in playerAbilityButtons)
		{
			BattleAct act = uiButton.gameObject.GetComponent<BattleAct>();
			// Clearing first keeps a repeated setup from stacking a second handler on the same
			// button.
			uiButton.onClick.Clear();
			EventDelegate.Add(uiButton.onClick, delegate
			{
				playerAddActionToQueue(act, uiButton);
			});
		}
	}

	/// <summary>
	/// The chance starts at FleeBase and moves by up to FleeRange, scaled by how far the player's
	/// level is above or below twice the enemy's LevelBeforeReset. For example, player level 10
	/// against LevelBeforeReset 3 gives a difference of 10 - 6 = 4; if FleeRangeLevel is 8, the
	/// factor is 0.5 and half of FleeRange is added. The factor is clamped to -1..1, and the result
	/// is clamped to 1..100.
	/// </summary>
	private int getFleeChance(EnemyController enemyController)
	{
		if (!canFlee)
		{
			return 0;
		}
		int fleeChance = GameConstants.FleeBase;
		int doubledEnemyLevel = enemyController.getCreatureData().LevelBeforeReset * 2;
		int levelDifference = Singleton<Character>.Instance.Level - doubledEnemyLevel;
		float levelFactor = Mathf.Clamp((float)levelDifference / GameConstants.FleeRangeLevel, -1f, 1f);
		fleeChance += Mathf.RoundToInt(levelFactor * (float)GameConstants.FleeRange);
		return Mathf.Clamp(fleeChance, 1, 100);
	}

	private void SetUpEnemy(EnemyEnum enemy, bool addingAnotherEnemy)
	{
		// setupEnemyController replaces any existing enemy and also assigns enemyData from the new
		// controller.
		enemyController = setupEnemyController(enemy, addingAnotherEnemy);
		enemyController.oteElementsManager = oteElementsManagerRightSide;
		enemyController.oteElementsManager.clear();
		BattleAnchors battleAnchors = new BattleAnchors();
		battleAnchors.creatureStartPosition = MonoSingleton<GlobalAnchorManager>.Instance.playerStartPosition;
		battleAnchors.creatureFrontPosition = playerController.frontAnchor;
		battleAnchors.creatureBackPosition = playerController.backAnchor;
		battleAnchors.opponentFrontPosition = enemyController.frontAnchor;
		battleAnchors.opponentBackPosition = enemyController.backAnchor;
		playerController.anchors = battleAnchors;
		follow2DEnemy.target = enemyController.transform;
		MonoSingleton<InBattleText>.Instance.InitBattleText(playerController, enemyController);
		// The enemy id is written before SetUpDynamicEnemyData runs; InitController is then called
		// again, and its result becomes enemyData.
		enemyData.enemyId = (int)enemy;
		enemyData.SetUpDynamicEnemyData();
		enemyData = enemyController.InitController();
		enemyData.enemyEnum = enemy;
		gui.SetupGui(playerController.playerData, enemyController.enemyData, addingAnotherEnemy);
		// maxHealth is rebuilt from level and offset before the per-enemy multipliers are applied.
		enemyController.enemyData.maxHealth = GetHealth();
		if (Singleton<AchivementsManager>.Instance.IsBrutalMonster(enemy))
		{
			// Brutal monsters get 1.8 times the health, truncated, so 100 becomes 180.
			enemyController.enemyData.maxHealth = (int)((float)(int)enemyController.enemyData.maxHealth * 1.8f);
		}
		else if (enemy == EnemyEnum.ABYSSREINCARNATE)
		{
			// This adds the level-based health a second time on top of GetHealth.
			enemyController.enemyData.maxHealth = (int)enemyController.enemyData.maxHealth + enemyController.enemyData.Level * GameConstants.MonsterHealthPerLevel;
			enemyController.transform.localScale = new Vector3(GetSizeReincarnateMonster(), GetSizeReincarnateMonster(), enemyController.transform.localScale.z);
		}
		if (canFlee)
		{
			if (Singleton<AchivementsManager>.Instance.IsBrutalMonster(enemy))
			{
				// Brutal monsters always flee successfully in forfeitClicked, so the label shows
				// 100% instead of a rolled chance.
				forfeitLabel.text = "Flee (100%)";
			}
			else
			{
				int fleeChance = getFleeChance(enemyController);
				forfeitLabel.text = "Flee (" + fleeChance + "%)";
			}
		}
		// Health is filled only after every maxHealth adjustment, so the enemy starts at full
		// health.
		enemyController.enemyData.Health = enemyController.enemyData.maxHealth;
		enemyController.setOpponent(playerController);
		playerController.setOpponent(enemyController);
		Singleton<Analytics>.Instance.fightStarted(enemy, Singleton<Character>.Instance.Level);
	}

	private int GetHealth()
	{
		return enemyController.enemyData.Level * GameConstants.MonsterHealthPerLevel + enemyController.enemyData.HealthOffset - 10;
	}

	/// <summary>
	/// The size grows by 0.025 per point of Abyss Reincarnate progress, starting at 0.13 and capped
	/// at 0.46. Progress 4 gives 0.23. Progress 13 gives 0.455, and progress 14 would give 0.48,
	/// which is clamped to 0.46.
	/// </summary>
	private float GetSizeReincarnateMonster()
	{
		float minSize = 0.13f;
		float sizePerProgress = 0.025f;
		float maxSize = 0.46f;
		float growth = Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.AbyssReincarnate) * sizePerProgress;
		float value = minSize + growth;
		return Mathf.Clamp(value, minSize, maxSize);
	}

	public void Update()
	{
	}

	private EnemyController setupEnemyController(EnemyEnum enemy, bool addingAnotherEnemy)
	{
		EnemyController componentInChildren = enemyContainerTransform.GetComponentInChildren<EnemyController>();
		if (componentInChildren != null)
		{
			// Destroy takes effect only at the end of the frame, so the old enemy is deactivated
			// first to keep it from showing or being found alongside the new one.
			componentInChildren.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(componentInChildren.gameObject);
		}
		GameObject gameObject = null;
		// The debugEnemy prefab replaces the MonsterManager prefab only when running in the
		// editor.
		gameObject = ((!(debugEnemy != null) || !UnityEngine.Application.isEditor) ? UnityEngine.Object.Instantiate(Singleton<MonsterManager>.Instance.GetMonster(enemy)) : UnityEngine.Object.Instantiate(debugEnemy));
		enemyController = gameObject.GetComponent<EnemyController>();
		enemyData = enemyController.InitController();
		enemyController.transform.parent = enemyContainerTransform;
		enemyController.oteManager = oteManager;
		if (!addingAnotherEnemy)
		{
			enemyController.transform.position = MonoSingleton<GlobalAnchorManager>.Instance.enemyStartPosition.position;
		}
		else if (addingAnotherEnemy)
		{
			enemyController.transform.position = MonoSingleton<GlobalAnchorManager>.Instance.enemyStartPosition.position + Vector3.right * 3f;
		}
		// The anchors mirror the player's anchors: here the enemy is the creature and the player
		// is the opponent.
		BattleAnchors battleAnchors = new BattleAnchors();
		battleAnchors.creatureStartPosition = MonoSingleton<GlobalAnchorManager>.Instance.enemyStartPosition;
		battleAnchors.creatureFrontPosition = enemyController.frontAnchor;
		battleAnchors.creatureBackPosition = enemyController.backAnchor;
		battleAnchors.opponentFrontPosition = playerController.frontAnchor;
		battleAnchors.opponentBackPosition = playerController.backAnchor;
		enemyController.anchors = battleAnchors;
		return enemyController;
	}

	public void primaryClicked(BattleAct battleAct)
	{
		if (waitingForPlayerInput)
		{
			// Input is closed before the act is queued, so a second click in the same frame cannot
			// queue a second strike.
			waitingForPlayerInput = false;
			BattleActItem item = new BattleActItem(battleAct);
			Singleton<Analytics>.Instance.TrackBattleAction("Strike", 0);
			actsQueuePlayer.Enqueue(item);
			StartCoroutine(playerDoActs());
		}
	}

	public void dualClicked(BattleAct battleActRight, BattleAct battleActLeft)
	{
		if (waitingForPlayerInput)
		{
			// The dual strike costs SPCostDualStrike focus, paid up front; with too little focus
			// the preview shakes and nothing is queued.
			if ((int)playerController.playerData.Focus < GameConstants.SPCostDualStrike)
			{
				gui.shakeFocusPreview();
				return;
			}
			playerData.ReduceFocus(GameConstants.SPCostDualStrike);
			Singleton<Analytics>.Instance.TrackBattleAction("DualStrike", GameConstants.SPCostDualStrike);
			BattleActItem item = new BattleActItem(battleActRight);
			BattleActItem item2 = new BattleActItem(battleActLeft);
			// Right is queued before left, so the right act plays first.
			actsQueuePlayer.Enqueue(item);
			actsQueuePlayer.Enqueue(item2);
			StartCoroutine(playerDoActs());
		}
	}

	public override void playerGoPressed()
	{
		if (waitingForPlayerInput)
		{
			if (cheatMenu != null)
			{
				cheatMenu.SetActive(false);
			}
			if (actsQueuePlayer.Count > 0)
			{
				StartCoroutine(playerDoActs());
			}
			else
			{
				StartCoroutine(playerDoActs());
			}
		}
	}

	/// <summary>
	/// Handheld acts also tick owaeManager after they finish, unlike other acts.
	/// </summary>
	public IEnumerator doAct(BattleAct act)
	{
		yield return StartCoroutine(act.PerformAct(playerController, enemyController));
		if (act is HandHeldAct)
		{
			owaeManager.tickCreatureData(enemyData, playerData);
		}
	}

	public override IEnumerator doAct(BattleAct act, PlayerController attacker, CreatureController defender)
	{
		yield return StartCoroutine(doAct(act));
	}

	/// <summary>
	/// A full round runs in this order: the player's queued acts, a possible extra combo, the
	/// enemy's over-time tick, the enemy's turn, the player's over-time tick, and then the next
	/// turn. The fight is checked after every step that can change health, so no later step runs
	/// once someone has died.
	/// </summary>
	public IEnumerator playerDoActs()
	{
		// The vampiric-healing total is tracked per turn, so it is zeroed before any act plays.
		playerData.AccumalatedVampiricTouchHealingTurn = 0;
		gui.ShowAttackingGUI(false);
		waitingForPlayerInput = false;
		while (actsQueuePlayer.Count > 0)
		{
			BattleAct ba = actsQueuePlayer.Dequeue().act;
			yield return StartCoroutine(doAct(ba));
			if (CheckIfFightShouldEnd())
			{
				yield break;
			}
		}
		if (currentTurnIsQueueTurn)
		{
			// The extra-combo roll applies only on queue turns, and a rounded modifier of 0 never
			// triggers it.
			int extraComboChance = Singleton<Character>.Instance.skillManager.GetSkillModiferRounded(SkillId.ExtraCombo);
			bool extraCombo = H.rollForNumberDeterministic(extraComboChance);
			if (extraComboChance > 0 && extraCombo)
			{
				gui.playBigMessageLabelTweens(BattleGui.TEXT_EXTENDED_COMBO);
				yield return new WaitForSeconds(0.2f);
				yield return StartCoroutine(playerController.doDefaultAttack());
				if (CheckIfFightShouldEnd())
				{
					yield break;
				}
			}
		}
		yield return StartCoroutine(playerController.characterAnimationController.runToStartPosRoutine());
		// The queue is replaced rather than drained, which also discards acts left over when an
		// end check stopped the loop early.
		actsQueuePlayer = new Queue<BattleActItem>();
		gui.clearActionQueueTable();
		bool fightEnded = CheckIfFightShouldEnd();
		if (fightEnded)
		{
			yield break;
		}
		// The enemy's over-time effects tick first, then the enemy acts, then the player's effects
		// tick.
		yield return StartCoroutine(oteManager.tickCreatureData(enemyData, playerData));
		fightEnded = CheckIfFightShouldEnd();
		if (fightEnded)
		{
			yield break;
		}
		yield return StartCoroutine(enemyController.doActionsForTurn(playerController.anchors.creatureFrontPosition, playerController));
		fightEnded = CheckIfFightShouldEnd();
		if (fightEnded)
		{
			yield break;
		}
		yield return StartCoroutine(oteManager.tickCreatureData(playerData, enemyData));
		fightEnded = CheckIfFightShouldEnd();
		if (fightEnded)
		{
			yield break;
		}
		yield return StartCoroutine(playerController.characterAnimationController.runToStartPosRoutine());
		StartQueueOrDirectTurn();
		yield return null;
	}

	/// <summary>
	/// If queueTurnEachXTurns is 3 and the counter starts at 0, the first two calls start direct
	/// turns and the third starts a queue turn and resets the counter.
	/// </summary>
	private void StartQueueOrDirectTurn()
	{
		turnsSinceLastQueueTurn++;
		if (turnsSinceLastQueueTurn >= queueTurnEachXTurns)
		{
			turnsSinceLastQueueTurn = 0;
			currentTurnIsQueueTurn = true;
		}
		else
		{
			currentTurnIsQueueTurn = false;
		}
		if (currentTurnIsQueueTurn)
		{
			QueueTurnStarted();
		}
		else
		{
			DirectTurnStarted();
		}
		// Focus gain depends on the turn type, and it is added before input reopens.
		playerController.playerData.AddFocus(currentTurnIsQueueTurn);
		playerController.playerData.AddStamina();
		waitingForPlayerInput = true;
		gui.ShowAttackingGUI(true);
	}

	public void QueueTurnStarted()
	{
		gui.changeQueueTurnElementsActive(true);
		gui.changeDirectTurnElementsActive(false);
		gui.playComboLabelTweens();
		MasterAudio.PlaySound("sword-unsheathe");
		StartComboTutorial();
		int skillModiferRounded = Singleton<Character>.Instance.skillManager.GetSkillModiferRounded(SkillId.HealthyCombo);
		if (skillModiferRounded > 0)
		{
			// The HealthyCombo skill heals by its rounded modifier at the start of each queue
			// turn; OnCreatureDataChange lets listeners see the new health.
			playerData.Health = (int)playerData.Health + skillModiferRounded;
			playerData.OnCreatureDataChange(playerData);
		}
	}

	public void StartComboTutorial()
	{
		MonoSingleton<TutorialManager>.Instance.DoComboTutorial();
	}

	public void DirectTurnStarted()
	{
		gui.changeQueueTurnElementsActive(false);
		gui.changeDirectTurnElementsActive(true);
	}

	public void playerAddActionToQueue(BattleAct battleAct, UIButton buttonClicked = null)
	{
		if (!waitingForPlayerInput)
		{
			return;
		}
		// The focus check counts the new act plus every act already queued. With 5 focus and 3
		// already committed, a new act costing 3 would need 6, so it is refused.
		if ((int)playerController.playerData.Focus < battleAct.FocusCost + actsQueuePlayer.Sum((BattleActItem x) => x.act.FocusCost))
		{
			gui.shakeFocusPreview();
		}
		else if (currentTurnIsQueueTurn)
		{
			// A throw of the same handheld item, matched by ID against the first queued throw,
			// cannot be queued twice.
			if (actsQueuePlayer.Any((BattleActItem x) => x.act is HandHeldAct && x.act.handHeldAction.BattleActClass.Equals(BattleActClass.Throw)) && battleAct.handHeld != null && actsQueuePlayer.First((BattleActItem x) => x.act is HandHeldAct && x.act.handHeldAction.BattleActClass.Equals(BattleActClass.Throw)).act.handHeld.ID.Equals(battleAct.handHeld.ID))
			{
				gui.playBigMessageLabelTweens(BattleGui.TEXT_CANNOT_DO_THAT);
			}
			else if (actsQueuePlayer.Where((BattleActItem x) => (int)x.act.GetAbilityId() != 0 && x.act.GetAbilityId() == battleAct.GetAbilityId()).Count() >= 3)
			{
				gui.playBigMessageLabelTweens(BattleGui.TEXT_3_MAX);
			}
			else if (actsQueuePlayer.Where((BattleActItem x) => x.act.GetAbilityId() != AbilityId.None).Count() >= 6)
			{
				gui.playBigMessageLabelTweens(BattleGui.TEXT_6_MAX);
			}
			else
			{
				BattleActItem battleActItem = new BattleActItem(battleAct);
				actsQueuePlayer.Enqueue(battleActItem);
				gui.AddBattleActionToGUI(battleAct, this, battleActItem.actItemID);
			}
		}
		else
		{
			// On a direct turn the act is not held; it runs immediately as a one-act queue.
			BattleActItem item = new BattleActItem(battleAct);
			actsQueuePlayer.Enqueue(item);
			StartCoroutine(playerDoActs());
		}
	}

	public override bool CheckIfFightShouldEnd()
	{
		if (isFinishingFight)
		{
			return true;
		}
		// The player's death is checked first, so if both sides reach 0 on the same step, the
		// fight counts as a loss.
		if ((int)playerController.playerData.Health <= 0)
		{
			isFinishingFight = true;
			StartCoroutine(FinishFight(FightResult.Lose));
			return true;
		}
		if ((int)enemyController.enemyData.Health <= 0)
		{
			isFinishingFight = true;
			StartCoroutine(FinishFight(FightResult.Victory));
			return true;
		}
		return false;
	}

	public override void forfeitClicked()
	{
		H.print("forfeitClicked in BattleControllerSingleplayer");
		cheatMenu.SetActive(false);
		// Brutal monsters skip the roll, but fleeing still needs canFlee; a failed flee sets the
		// player's health to 0 and counts as a defeat.
		bool fleeRollSucceeded = ((!Singleton<AchivementsManager>.Instance.IsBrutalMonster(enemyData.enemyEnum)) ? H.rollForNumber(getFleeChance(enemyController)) : true);
		if (fleeRollSucceeded && canFlee)
		{
			StartCoroutine(FinishFight(FightResult.FleeSucceed));
			return;
		}
		playerController.playerData.Health = 0;
		StartCoroutine(FinishFight(FightResult.FleeFailed));
	}

	public void CheatWin()
	{
	}

	public void CheatRegen()
	{
	}

	public void CheatHeal()
	{
	}

	public void ToggleCheats()
	{
		cheatMenu.SetActive(!cheatMenu.activeSelf);
	}

	public void ToggleItems()
	{
		itemsMenu.SetActive(!itemsMenu.activeSelf);
	}

	private IEnumerator FinishFight(FightResult fightResult)
	{
		EnemyEnum nextEnemy = FightFollowUpHandler.GetFollowUpFight(enemyData.enemyId);
		// A victory over an enemy with a follow-up fight chains straight into the next enemy
		// instead of leaving the battle.
		if (fightResult == FightResult.Victory && nextEnemy != EnemyEnum.NONE)
		{
			waitingForPlayerInput = false;
			if (MonoSingleton<GameInitilizer>.Instance.GetCarryOverData() != null)
			{
				MonoSingleton<GameInitilizer>.Instance.GetCarryOverData().BeatenEnemies.Add((int)enemyData.enemyId);
				Singleton<Analytics>.Instance.fightWon(MonoSingleton<GameInitilizer>.Instance.GetCarryOverData().NextMonsterId, Singleton<Character>.Instance.Level);
			}
			yield return StartCoroutine(playerController.characterAnimationController.runToStartPosRoutine(0.8f));
			yield return new WaitForSeconds(1f);
			// addingAnotherEnemy keeps the existing GUI and spawns the new enemy offset so that it
			// runs in.
			SetUpEnemy(nextEnemy, true);
			enemyController.transform.position = MonoSingleton<GlobalAnchorManager>.Instance.enemyStartPosition.position + Vector3.right * 3f;
			yield return null;
			StartCoroutine(enemyController.runToStartPosRoutine());
			actsQueuePlayer.Clear();
			StartQueueOrDirectTurn();
			// The latch is cleared only after the new turn starts, so end checks work again
			// against the new enemy.
			isFinishingFight = false;
			// If the player model is still flipped, it is flipped back to face the new enemy.
			if (playerController.characterAnimationController.puppetController.flip)
			{
				playerController.characterAnimationController.flipPlayer();
			}
		}
		else if (fightResult == FightResult.Victory)
		{
			playerController.characterAnimationController.win();
			MonoSingleton<GameInitilizer>.Instance.GetCarryOverData().BeatenEnemies.Add((int)enemyData.enemyId);
			Singleton<Analytics>.Instance.fightWon(MonoSingleton<GameInitilizer>.Instance.GetCarryOverData().NextMonsterId, Singleton<Character>.Instance.Level);
			yield return new WaitForSeconds(1.5f);
			yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(0.3f));
			ObscuredInt healthPostFight = playerData.Health;
			if (Singleton<Character>.Instance.IsMightActive(AbilityId.Revitalize))
			{
				// Revitalize adds a percentage of MaxHealth to the remaining health: with
				// MaxHealth 200 and a value of 15, 30 health is added.
				healthPostFight = (int)healthPostFight + (int)((float)Singleton<Character>.Instance.MaxHealth * (Singleton<Character>.Instance.abilityManager.GetMightAbilityValue(AbilityId.Revitalize) / 100f));
			}
			Singleton<Character>.Instance.SetHealthTo(healthPostFight);
			LoadMainScene(fightResult);
		}
		else if (fightResult == FightResult.FleeSucceed)
		{
			playerController.characterAnimationController.faceLeft();
			yield return new WaitForSeconds(0.5f);
			playerController.characterAnimationController.runToFleePos(0.8f);
			Singleton<Character>.Instance.SetHealthTo(playerData.Health);
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(0.5f));
			LoadMainScene(fightResult);
		}
		else if (fightResult == FightResult.FleeFailed || fightResult == FightResult.Lose)
		{
			if (fightResult == FightResult.FleeFailed)
			{
				playerController.characterAnimationController.faceLeft();
				yield return new WaitForSeconds(0.5f);
			}
			Singleton<Analytics>.Instance.fightLost(MonoSingleton<GameInitilizer>.Instance.GetCarryOverData().NextMonsterId, Singleton<Character>.Instance.Level);
			playerController.characterAnimationController.die();
			yield return new WaitForSeconds(1.5f);
			yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(0.3f));
			// After a loss, health is restored to full and the closest world part is reset before
			// returning.
			Singleton<Character>.Instance.SetHealthTo(Singleton<Character>.Instance.MaxHealth);
			WorldSceneLoader.ResetClosestWorldPart();
			LoadMainScene(fightResult);
		}
	}

	public void LoadMainScene(FightResult result)
	{
		CarryOverData carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
		// The result flags are written into the carry-over data before the scene load, so they
		// outlast this scene.
		carryOverData.HasWon = result == FightResult.Victory;
		carryOverData.DidFlee = result == FightResult.FleeSucceed;
		carryOverData.IsFightDone = true;
		// Because of the else-if, at most one funnel event is sent, chosen by which enemy id
		// appears in BeatenEnemies.
		if (carryOverData.HasWon && carryOverData.BeatenEnemies.Contains(999))
		{
			Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.WinRatFight);
		}
		else if (carryOverData.HasWon && carryOverData.BeatenEnemies.Contains(1014))
		{
			Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.BeatSavaBeast);
		}
		SceneManager.LoadScene("mainscene");
	}

	public void QuitFightEarly()
	{
	}
}
