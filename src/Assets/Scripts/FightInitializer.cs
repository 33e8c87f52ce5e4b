/*
 * Moves the game into and out of battles. StartFight packs the monster, background, player
 * position and area into a CarryOverData, stores it on GameInitilizer, fades to black and loads
 * BattleScene. Once the battle is over, EndFight reads the same data back and applies the outcome:
 * special story fights, fleeing, victory rewards, or defeat handling. AfterVictoryScreen reads
 * that data again to run quest checks. EndPVPFight handles the end of a PVP match on its own,
 * using PVPMatch state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FightInitializer
{
	/// <summary>
	/// NONE starts no fight. Any other id resets the dynamic-fight step counter and picks a random
	/// background from the area.
	/// </summary>
	public static void StartFight(EnemyEnum monsterId, AreaInteractable area, bool isDynamicFight = false)
	{
		if (monsterId == EnemyEnum.NONE)
		{
			return;
		}
		MonoSingleton<CharacterMovement>.Instance.StepsSinceDynamicFight = 0L;
		FightInitializer.StartFight(monsterId, area.BattleBackgrounds.GetRandomFromList<GameObject>(), area.id, isDynamicFight);
	}

	/// <summary>
	/// A battle starts only if MonsterManager knows the monster. Otherwise a message is logged and
	/// nothing else changes.
	/// </summary>
	public static void StartFight(EnemyEnum monsterId, GameObject nextBattleGround, WorldObjectId areaId, bool isDynamicFight = false)
	{
		// The outcome flags start false; the battle is expected to set them before EndFight reads
		// them.
		CarryOverData carryOverData = new CarryOverData
		{
			HasWon = false,
			DidFlee = false,
			IsFightDone = false,
			NextMonsterId = monsterId,
			NextBattleBackground = nextBattleGround,
			IsDynamicFight = isDynamicFight,
			IsWildBrutal = Singleton<AchivementsManager>.Instance.IsWildMonster(monsterId)
		};
		// With no background given, the default BG_Forest_01 prefab is loaded from Resources.
		if (carryOverData.NextBattleBackground == null)
		{
			carryOverData.NextBattleBackground = (Resources.Load("BG_Forest_01") as GameObject);
		}
		// The player's position, rotation and area are stored so they carry over through the scene
		// change.
		carryOverData.CharacterPosition = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		carryOverData.CharacterRotation = MonoSingleton<CharacterMovement>.Instance.GetRotation();
		carryOverData.AreaLastInteractedWith = areaId;
		if (Singleton<MonsterManager>.Instance.GetMonster(monsterId) != null)
		{
			MonoSingleton<OnlineManager>.Instance.abortPVPSearchSilent();
			MonoSingleton<GameInitilizer>.Instance.SetCarryOverData(carryOverData);
			MonoSingleton<Hud>.Instance.ToogleButtons(false);
			// Brutal monsters get the Brutal loading type for the fade; every other monster uses
			// Normal.
			BattleLoadingType battleType = BattleLoadingType.Normal;
			if (Singleton<AchivementsManager>.Instance.IsBrutalMonster(monsterId))
			{
				battleType = BattleLoadingType.Brutal;
			}
			// The world is cleared and garbage collected inside the fade callback, before
			// BattleScene loads.
			MonoSingleton<BasicUI>.Instance.startFadeToBlack(0.5f, battleType, delegate
			{
				WorldSceneLoader.SetClosestWorldPart();
				WorldSceneLoader.ClearAll();
				GC.Collect();
				GC.WaitForPendingFinalizers();
				SceneLoader.LoadScene("BattleScene");
			});
		}
		else
		{
			H.print("Fel confad monsterId");
		}
	}

	/// <summary>
	/// NONE means there is no finished match, so the method returns without any change. ERROR shows
	/// the match's error message, and DONE opens the PVP result view. Any other status skips both
	/// views but still rebuilds the HUD, resets the match and saves.
	/// </summary>
	internal static void EndPVPFight()
	{
		H.print("EndPVPFight. Status: " + Singleton<PVPMatch>.Instance.matchResult.ToString());
		if (Singleton<PVPMatch>.Instance.matchResult == PVPMatchStatus.NONE)
		{
			return;
		}
		if (Singleton<PVPMatch>.Instance.matchResult == PVPMatchStatus.ERROR)
		{
			MonoSingleton<BasicUI>.Instance.showMessage("PVP Error", Singleton<PVPMatch>.Instance.pvpMatchErrorMessage + ". ", null);
			Singleton<Analytics>.Instance.newPVPFightCompletedError();
		}
		else if (Singleton<PVPMatch>.Instance.matchResult == PVPMatchStatus.DONE)
		{
			MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.PvpResult, null, null);
			Singleton<Analytics>.Instance.newPVPFightCompletedOK();
		}
		MonoSingleton<Hud>.Instance.InitHud();
		Singleton<PVPMatch>.Instance.reset();
		PersistenceManager.SaveData(null, false);
	}

	/// <summary>
	/// With no carry-over data, no fight is waiting to be resolved.
	/// </summary>
	internal static void EndFight()
	{
		CarryOverData carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
		if (carryOverData == null)
		{
			return;
		}
		// Special fights handle their own follow-up. Returning here skips the HUD rebuild and the
		// save below.
		if (FightInitializer.CheckIsSpecialFight(carryOverData))
		{
			return;
		}
		MonoSingleton<Hud>.Instance.InitHud();
		// Fleeing gives no reward and no penalty, so only the save runs.
		if (carryOverData.DidFlee)
		{
			PersistenceManager.SaveData(null, false);
		}
		else if (carryOverData.HasWon)
		{
			MonoSingleton<Hud>.Instance.ForceHideDynamicHud = true;
			BattleResult battleResult = new BattleResult(carryOverData.BeatenEnemies);
			battleResult.IsDynamicFight = carryOverData.IsDynamicFight;
			// When more than one enemy was beaten, each enemy's gold and XP are halved by integer
			// division before they are summed. For example, two enemies worth 15 gold each give 7
			// + 7 = 14.
			int modifier = 1;
			if (battleResult.enemyDefeated.Count > 1)
			{
				modifier = 2;
			}
			battleResult.enemyDefeated.ForEach(delegate(EnemyData x)
			{
				battleResult.Gold += Singleton<LootManager>.Instance.GetGold(x) / modifier;
			});
			battleResult.enemyDefeated.ForEach(delegate(EnemyData x)
			{
				battleResult.Xp += Singleton<LootManager>.Instance.getXP(x) / modifier;
			});
			// The reset-count multipliers apply only when no beaten enemy is WOLF1 or WOLF2.
			// Casting to int truncates: 14 gold times 1.5 gives 21.
			if (battleResult.enemyDefeated.All((EnemyData x) => x.enemyId != EnemyEnum.WOLF1 && x.enemyId != EnemyEnum.WOLF2))
			{
				battleResult.Gold = (int)((float)battleResult.Gold * MonoSingleton<ResetManager>.Instance.GetMonsterGoldIncrease(Singleton<Character>.Instance.ResetCount));
				battleResult.Xp = (int)((float)battleResult.Xp * MonoSingleton<ResetManager>.Instance.GetMonsterXPIncrease(Singleton<Character>.Instance.ResetCount));
			}
			// The flat reset bonuses are added only to a value that is already positive, so a
			// fight worth nothing stays at zero.
			if ((int)battleResult.Gold > 0)
			{
				battleResult.Gold += MonoSingleton<ResetManager>.Instance.GetGoldStaticIncreaseMonster(Singleton<Character>.Instance.ResetCount);
			}
			if ((int)battleResult.Xp > 0)
			{
				battleResult.Xp += MonoSingleton<ResetManager>.Instance.GetXPStaticIncreaseMonster(Singleton<Character>.Instance.ResetCount);
			}
			// Winning at one of the six pillars adds a might point, and the result records the
			// might attack that pillar now gives.
			if (FightInitializer.IsPillarArea(carryOverData.AreaLastInteractedWith))
			{
				Singleton<Character>.Instance.abilityManager.AddMightPoint(carryOverData.AreaLastInteractedWith);
				battleResult.NewMightAttack = Singleton<Character>.Instance.abilityManager.GetMightFromPillarId(carryOverData.AreaLastInteractedWith);
			}
			Singleton<Analytics>.Instance.trackGold((int)battleResult.Gold, Analytics.TYPE_FIGHT, carryOverData.NextMonsterId.ToString());
			FightInitializer.CheckWorldInformation(carryOverData, battleResult);
			// Beating today's daily brutal monster marks it as won and adds shards to the result.
			if (Singleton<Character>.Instance.brutalStatus.IsDailyBrutalMonster(carryOverData.NextMonsterId))
			{
				Singleton<Character>.Instance.brutalStatus.WonAgainstDailyBrutal();
				battleResult.Shards = GameConstants.GetShardsFromDailyBrutal();
			}
			MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Victory, battleResult, null);
			PersistenceManager.SaveData(null, false);
		}
		else
		{
			// Losing at a pillar resets that pillar's dynamic interactable.
			if (FightInitializer.IsPillarArea(carryOverData.AreaLastInteractedWith))
			{
				MonoSingleton<AreaManager>.Instance.ResetActiveDynamicInteractable(carryOverData.AreaLastInteractedWith);
			}
			// Dying in the Vampire world part before being turned, or with the
			// bring-to-outside-Avan flag set, heals the player to full and shows a dialog. Neither
			// path charges the gold penalty.
			if (Singleton<Character>.Instance.lastValidDeathPlace == WorldPartId.Vampire && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
			{
				DialogView dialogView = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog, null, null) as DialogView;
				Singleton<Character>.Instance.SetHealthTo(Singleton<Character>.Instance.MaxHealth);
				dialogView.SetText("To hard battle eh? Here, drink this potion and you will be okay. Buy some new equipment and brew some healing potions for emergencies. Low on coins? There are some people in the village here who could use some help.", null, 0, "Recruit", false, true, TalkSpeedType.Normal, delegate(DialogAnswer answer)
				{
				});
			}
			else if (carryOverData.TriggerBringToOutsideAvanDeath)
			{
				DialogView dialogView2 = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog, null, null) as DialogView;
				Singleton<Character>.Instance.SetHealthTo(Singleton<Character>.Instance.MaxHealth);
				dialogView2.SetText("Found your body on the ground. You should stay away from that area until you are stronger.£Avan is just north-east. Follow the road and you will get there.", null, 0, "Hunter", false, true, TalkSpeedType.Normal, delegate(DialogAnswer answer)
				{
				});
			}
			else
			{
				FightInitializer.CreateDeathPenelty(carryOverData.NextMonsterId);
			}
			PersistenceManager.SaveData(null, false);
		}
	}

	/// <summary>
	/// The cost is Level × 0.3 rounded to the nearest integer; level 10 gives 3. If gold would go
	/// below zero, the cost shrinks to the gold held: 2 gold gives goldLeft -1, so the cost becomes
	/// 2. A cost of 0, for example with no gold, shows no message and removes nothing.
	/// </summary>
	public static void CreateDeathPenelty(EnemyEnum nextMonsterId = EnemyEnum.NONE)
	{
		int goldCost = Convert.ToInt32((float)Singleton<Character>.Instance.Level * 0.3f);
		int goldLeft = (int)Singleton<Character>.Instance.Gold - goldCost;
		if (goldLeft < 0)
		{
			goldCost += goldLeft;
		}
		if (goldCost > 0)
		{
			HudMessage hudMessage = new HudMessage();
			hudMessage.Message = "You were defeated.\nCost to bring back the body:";
			hudMessage.MessageType = HudMessageType.Death;
			hudMessage.goldData = -goldCost;
			MonoSingleton<HUDMessageQueue>.Instance.AddMessage(hudMessage);
			Singleton<Character>.Instance.RemoveGold(goldCost);
			// Gold is tracked only when the cost is tied to a known enemy.
			if (nextMonsterId != EnemyEnum.NONE)
			{
				Singleton<Analytics>.Instance.trackGold(-goldCost, Analytics.TYPE_FIGHT, nextMonsterId.ToString());
			}
		}
	}

	/// <summary>
	/// Only the first beaten enemy that grants world information counts; the loop stops there.
	/// </summary>
	private static void CheckWorldInformation(CarryOverData carryOverData, BattleResult battleResult)
	{
		WorldInformation worldInformation = null;
		foreach (int enemyId in carryOverData.BeatenEnemies)
		{
			worldInformation = Singleton<WorldInformationManager>.Instance.GetWorldInformationFromFight((EnemyEnum)enemyId);
			if (worldInformation != null)
			{
				break;
			}
		}
		if (worldInformation != null)
		{
			Singleton<Character>.Instance.AddWorldInformation(worldInformation);
			Achivement achivementWorldInformation = Singleton<AchivementsManager>.Instance.GetAchivementWorldInformation(worldInformation);
			// Achievement 1 is reported only once all three PaperWork pieces are known. Until then
			// the information is added but no achievement is shown.
			if (achivementWorldInformation != null && achivementWorldInformation.Id == 1 && 
			    (!Singleton<Character>.Instance.HasWorldInformation(WorldInformationId.PaperWork) || 
			    !Singleton<Character>.Instance.HasWorldInformation(WorldInformationId.PaperWork2) || 
			    !Singleton<Character>.Instance.HasWorldInformation(WorldInformationId.PaperWork3)))
			{
				return;
			}
			if (achivementWorldInformation != null)
			{
				Singleton<Analytics>.Instance.achievmentCompleted(achivementWorldInformation.Name, Singleton<Character>.Instance.Level);
				battleResult.UnlockedAchivement = achivementWorldInformation;
				// Completing the GODOFBRUTAL achievement also triggers the check that resets
				// brutal achievements.
				if (achivementWorldInformation.Id == Singleton<AchivementsManager>.Instance.GetAchivement(EnemyEnum.GODOFBRUTAL).Id)
				{
					Singleton<AchivementsManager>.Instance.CheckResetBrutalAchivements();
				}
			}
		}
	}

	/// <summary>
	/// Returns true only for WITCHMASTER_01, on any outcome. That fight turns the player into a
	/// vampire and starts the wake-up animation instead of the normal end-of-fight flow. A win
	/// against ABYSSREINCARNATE updates world progress but returns false, so the normal victory
	/// flow still runs.
	/// </summary>
	private static bool CheckIsSpecialFight(CarryOverData cod)
	{
		if (cod.NextMonsterId == EnemyEnum.WITCHMASTER_01)
		{
			Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.LoseToWitchmaster);

			Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventId.TurnedIntoVampire, WorldEventStatus.Yes));
			MonoSingleton<Hud>.Instance.InitHud();
			MonoSingleton<Hud>.Instance.SetVampireLabel();
			MonoSingleton<Hud>.Instance.CleanUpInteractIndications();
			MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(AnimationSequenceHandler.WakeUpVampireAnimation);
			return true;
		}
		if (cod.NextMonsterId == EnemyEnum.ABYSSREINCARNATE && (bool)cod.HasWon)
		{
			MonoSingleton<Hud>.Instance.InitHud();
			Singleton<Character>.Instance.UpdateWorldProgress(WorldProgressId.AbyssReincarnate, 1);
		}
		return false;
	}

	/// <summary>
	/// Beaten enemies are fed into a quest check, and the area fought in may start an after-fight
	/// talk.
	/// </summary>
	public static void AfterVictoryScreen()
	{
		CarryOverData carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
		AreaInteractable areaInteractable = MonoSingleton<AreaManager>.Instance.FetchArea(carryOverData.AreaLastInteractedWith);
		QuestCheck questCheck = new QuestCheck();
		questCheck.MonsterKilledId.AddRange(carryOverData.BeatenEnemies);
		QuestPart questPart = null;
		if (areaInteractable != null && areaInteractable.id != WorldObjectId.None)
		{
			questPart = Singleton<QuestManager>.Instance.GetQuestPartThatWantsToTalkAfterFight(areaInteractable.id);
		}
		List<QuestPart> list = Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(questCheck, false);
		// IsAfterFightTalk is true only for the duration of this one interaction.
		if (questPart != null)
		{
			TalkArea.IsAfterFightTalk = true;
			MonoSingleton<AreaManager>.Instance.InteractWithInteractable(areaInteractable);
			TalkArea.IsAfterFightTalk = false;
		}
		// The save here runs only when the quest check returned no quest parts.
		if (list.Count == 0)
		{
			PersistenceManager.SaveData(null, true);
		}
		MonoSingleton<AreaManager>.Instance.ForceResetActiveInteractableIfDisabled();
	}

	/// <summary>
	/// Only the six pillar ids count as pillar areas.
	/// </summary>
	private static bool IsPillarArea(WorldObjectId id)
	{
		if (id == WorldObjectId.Pillar1 || id == WorldObjectId.Pillar2 || id == WorldObjectId.Pillar3 || id == WorldObjectId.Pillar4 || id == WorldObjectId.Pillar5 || id == WorldObjectId.Pillar6)
		{
			return true;
		}
		return false;
	}
}
