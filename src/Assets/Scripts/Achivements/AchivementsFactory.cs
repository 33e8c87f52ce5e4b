using System.Collections.Generic;

// The brutal trophies, one per "Achivement" world information of WorldInformationFactory: the guard brutals
// (non-wild), the wild brutals that a dynamic fight may roll, and the three bosses; each with its reward cape, an item
// of the items table (Items.bytes) that its victory's loot gives.
public class AchivementsFactory
{
	private const int WildAppearChance = 5;

	public static List<Achivement> CreateAchivments()
	{
		var list = new List<Achivement>();
		list.Add(new Achivement(1, "The Spirit Brothers", EnemyEnum.SPIRIT_BROTHER1, false, 510, 28, 29, 30));
		list.Add(new Achivement(2, "The Four Seals", EnemyEnum.SPIRIT_4SEALS_4, false, 511, 31));
		list.Add(new Achivement(3, "The Hunter Killer", EnemyEnum.SOLDIER_HUNTERKILLER, false, 512, 32));
		list.Add(new Achivement(4, "The Rat Tree", EnemyEnum.RATTREEMONSTER, false, 513, 81));
		list.Add(new Achivement(5, "The Watcher of the Valley", EnemyEnum.XAPHXANTHEINVISBLE, false, 514, 82));
		list.Add(new Achivement(6, "The Kockaburra Caves", EnemyEnum.KOCCUBURRYCAVEMONSTER, false, 515, 83));
		list.Add(new Achivement(7, "Death's Advocate", EnemyEnum.DEATHSADVOCATE, false, 516, 84));
		list.Add(new Achivement(8, "The Bridge Troll", EnemyEnum.FULACKSTHEUGLY, false, 517, 85));
		list.Add(new Achivement(9, "Mother of Wolves", EnemyEnum.MOTHEROFWOLVES, true, 518, 86));
		list.Add(new Achivement(10, "The Wisp in the Ruins", EnemyEnum.AENDISEABANE, true, 519, 87));
		list.Add(new Achivement(11, "The Swamp Village Monster", EnemyEnum.LERNAEAN, true, 520, 88));
		list.Add(new Achivement(12, "The Swamp Monster", EnemyEnum.STYXSERVANT, true, 521, 89));
		list.Add(new Achivement(13, "The Kamengrad Ruins Monster", EnemyEnum.THERATKING, true, 522, 90));
		list.Add(new Achivement(14, "The South East Wood Monster", EnemyEnum.TUSKTRIO1, true, 523, 91));
		list.Add(new Achivement(15, "The Angel Cemetery Monster", EnemyEnum.EXECUTIONER, true, 524, 92));
		list.Add(new Achivement(16, "The Riddle Monster", EnemyEnum.ENIGMA, true, 525, 93));
		list.Add(new Achivement(17, "Brutal of the Guard", EnemyEnum.BRUTALOFGUARD, false, 526, 94));
		list.Add(new Achivement(18, "Brutal of the Wild", EnemyEnum.BRUTALOFTHEWILD, true, 527, 95));
		Achivement god = new Achivement(19, "God of Brutal", EnemyEnum.GODOFBRUTAL, false, 371, 96);
		god.RewardItemId2 = god.RewardItemId3 = god.RewardItemId4 = 371;
		list.Add(god);
		foreach (Achivement achivement in list)
		{
			if (achivement.IsWildMonster)
			{
				achivement.WildAppearChance = WildAppearChance;
			}
		}
		return list;
	}
}
