/*
 * Keeps the achievement list built by AchivementsFactory and answers lookups by id, enemy or world
 * information. Unlock state is not stored here. A KILL_EVENT achievement counts as unlocked when
 * the character holds every world information id it lists, so the brutal reset locks achievements
 * again by removing those ids. InitAchivements must run first; until then every query returns
 * null, false or 0.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchivementsManager : Singleton<AchivementsManager>
{
	/// <summary>
	/// Empty until InitAchivements replaces it. Every query scans it in order and takes the first
	/// match.
	/// </summary>
	List<Achivement> achivements = new List<Achivement>();

	public AchivementsManager() { }

	public void InitAchivements()
	{
		achivements = AchivementsFactory.CreateAchivments();
	}

	public Achivement GetAchivement(int id)
	{
		return achivements.FirstOrDefault(x => x.Id == id);
	}

	public Achivement GetAchivementWorldInformation(WorldInformation wi)
	{
		return achivements.FirstOrDefault(x => x.WorldInformationId.Any(y => y == wi.Id));
	}

	public Achivement GetAchivement(EnemyEnum id)
	{
		return achivements.Where(x => x.enemyId == id).FirstOrDefault();
	}

	//returns 0 if the achivement is already unlocked regardless of any modifiers
	public int GetAppearChance(EnemyEnum id)
	{
		Achivement acivement = achivements.Where(x => x.enemyId == id).FirstOrDefault();
		if (acivement == null)
		{
			return 0;
		}

		if (IsAchivmentUnlocked(acivement.Id))
		{
			return 0;
		}
		// A modifier id of 0 means no modifier. Example: base 10, plus 5 from a finished quest
		// part and 3 from known world information, gives 18. A missing or unfinished quest part
		// adds nothing.
		int ret = acivement.WildAppearChance;
		if (acivement.WildAppearChanceQuestIncreaseId != 0)
		{
			QuestPart qp = Singleton<QuestManager>.Instance.GetQuestPart(acivement.WildAppearChanceQuestIncreaseId);
			if (qp != null)
			{
				if (qp.Status == QuestStatus.Finished)
				{
					ret += acivement.WildAppearChanceQuestIncrease;
				}
			}
		}
		if (acivement.WildAppearChanceWIIncreaseId != 0)
		{
			if (Singleton<Character>.Instance.HasWorldInformation(acivement.WildAppearChanceWIIncreaseId))
			{
				ret += acivement.WildAppearChanceWIIncrease;
			}
		}
		return ret;
	}

	internal bool IsAchivmentUnlocked(int id)
	{
		Achivement acivement = GetAchivement(id);
		if (acivement == null)
		{
			return false;
		}
		// Any type other than KILL_EVENT reports false. With an empty WorldInformationId list, All
		// returns true, so that achievement counts as unlocked.
		if (acivement.Type == AchivmentType.KILL_EVENT)
		{
			return acivement.WorldInformationId.All(x => Singleton<Character>.Instance.HasWorldInformation(x));
		}
		return false;
	}

	internal bool IsAchivmentUnlocked(EnemyEnum id)
	{

		Achivement acivement = achivements.Where(x => x.enemyId == id).FirstOrDefault();
		if (acivement == null)
		{
			return false;
		}

		return IsAchivmentUnlocked(acivement.Id);
	}

	internal bool IsWildMonster(EnemyEnum id)
	{
		return achivements.Any(x => x.enemyId == id && x.IsWildMonster);
	}

	internal bool IsGuardBrutalMonster(EnemyEnum id)
	{
		// The three spirit brothers qualify even without an achievement entry.
		if (id == EnemyEnum.SPIRIT_BROTHER1 || id == EnemyEnum.SPIRIT_BROTHER2 || id == EnemyEnum.SPIRIT_BROTHER3)
		{
			return true;
		}
		return achivements.Any(x => x.enemyId == id && !x.IsWildMonster);
	}

	public bool IsWildOrGuardBrutal(EnemyEnum id)
	{
		return IsWildMonster(id) || IsGuardBrutalMonster(id);
	}

	internal bool IsBrutalMonster(EnemyEnum id)
	{
	  
		// Broader than IsNonDailyBrutalMonster: the daily brutal monster and the spirit brothers
		// also qualify, and wild entries count too.
		if (Singleton<Character>.Instance.brutalStatus.IsDailyBrutalMonster(id))
		{
			return true;
		}
		if ((id == EnemyEnum.SPIRIT_BROTHER1 || id == EnemyEnum.SPIRIT_BROTHER2 || id == EnemyEnum.SPIRIT_BROTHER3))
		{
			return true;
		}
		return achivements.Any(x => x.enemyId == id);
	}

	internal bool IsNonDailyBrutalMonster(EnemyEnum id)
	{
		return achivements.Any(x => x.enemyId == id);
	}

	public bool AreAchivmentsUnlocked(List<int> requirementIds)
	{
		// A null list reports false and an empty list reports true. The loop stops at the first
		// locked id.
		if (requirementIds == null)
			return false;
		bool result = true;
		foreach (int requirementId in requirementIds)
		{
			if (!IsAchivmentUnlocked(requirementId))
			{
				result = false;
				break;
			}
		}
		return result;
	}

	internal Item GetItemFromBrutalMonster(ObscuredInt enemyId)
	{
		// Returns null when the enemy has no achievement or its reward id equals the enemy id.
		Achivement achivement = GetAchivement((EnemyEnum)(int) enemyId);
		if (achivement == null)
		{
			return null;
		}

		ObscuredInt itemId = achivement.RewardItemId;
		if ((int) itemId == (int) enemyId || (int) itemId == (int) enemyId)
		{
			return null;
		}

		// For this enemy, BrutalReset progress picks the reward. A value of 2 gives RewardItemId2.
		// A value of 3 gives RewardItemId3, or RewardItemId4 once GODOFBRUTAL is unlocked. Any
		// other value keeps RewardItemId.
		if ((int) enemyId == 1117)
		{
			int worldProgress = Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset);
			if (worldProgress == 1)
			{
				itemId = achivement.RewardItemId;
			}
			else if (worldProgress == 2)
			{
				itemId = achivement.RewardItemId2;
			}
			else if (worldProgress == 3)
			{
				if (!AchivementsManager.Instance.IsAchivmentUnlocked(EnemyEnum.GODOFBRUTAL))
				{
					itemId = achivement.RewardItemId3;
				}
				else
				{
					itemId = achivement.RewardItemId4;
				}
			}
		}
		return ItemRepository.Instance.GetItem((int) itemId);
	}

	public List<Achivement> GetAchivementsOfCategory(AchivementCategory category)
	{
		return achivements.Where(x => x.Category == category).ToList();
	}

	internal void CheckResetBrutalAchivements()
	{
		int brutalReset = Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset);
		if (brutalReset >= GameConstants.MaxBrutalReset - 1)
		{
			return;
		}
		List<Achivement> brutalAchivements = GetAchivementsOfCategory(AchivementCategory.Brutal);
		// A single missing id on any brutal achievement ends the check, so the reset runs only
		// when all of them are unlocked.
		foreach (Achivement brutalAchivement in brutalAchivements)
		{
			foreach (ObscuredInt requirementId in brutalAchivement.WorldInformationId)
			{
				if (!Singleton<Character>.Instance.HasWorldInformation(requirementId))
				{
					return;
				}
			}
		}
		Singleton<Character>.Instance.UpdateWorldProgress(WorldProgressId.BrutalReset, 1);
		// brutalReset holds the value read before the update. Above 3, progress is updated but the
		// achievements stay unlocked. Example: a read of 2 updates progress and then removes every
		// brutal world information id.
		if (brutalReset > 3)
		{
			return;
		}
		foreach (Achivement brutalAchivement in brutalAchivements)
		{
			foreach (ObscuredInt requirementId in brutalAchivement.WorldInformationId)
			{
				Singleton<Character>.Instance.RemoveWorldInformation(requirementId);
			}
		}
	}
}
