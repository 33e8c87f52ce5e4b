using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// A brutal's trophy: unlocked when the player holds all its world information, which killing its enemy gives.
public class Achivement
{
	public int Id;
	public string Name;
	public ObscuredInt enemyId;
	public AchivmentType Type = AchivmentType.KILL_EVENT;
	public AchivementCategory Category = AchivementCategory.Brutal;
	public List<ObscuredInt> WorldInformationId = new List<ObscuredInt>();
	public bool IsWildMonster;
	public int WildAppearChance;
	public int WildAppearChanceQuestIncreaseId;
	public int WildAppearChanceQuestIncrease;
	public int WildAppearChanceWIIncreaseId;
	public int WildAppearChanceWIIncrease;
	public ObscuredInt RewardItemId;
	public ObscuredInt RewardItemId2;
	public ObscuredInt RewardItemId3;
	public ObscuredInt RewardItemId4;

	public Achivement(int id, string name, EnemyEnum enemyId, bool isWildMonster, int rewardItemId, params int[] worldInformationIds)
	{
		Id = id;
		Name = name;
		this.enemyId = (int)enemyId;
		IsWildMonster = isWildMonster;
		RewardItemId = rewardItemId;
		foreach (int worldInformationId in worldInformationIds)
		{
			WorldInformationId.Add(worldInformationId);
		}
	}
}
