/*
 * Decides which boost event, if any, follows a battle, and supplies the cost, texts, picture and
 * offset that describe each event type. GetBoostEvent counts battles in ObscuredPrefs under
 * BOOSTCOUNT, rolls for a boost, draws a type from a weighted list and then applies fixed
 * overrides. The three static counters are shared across every call. GetBoostEvent, BoughtBooster
 * and ResetPurchase feed them, and a counter that reports its limit can force its own type.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Facebook.Unity;
public class BoostEventManager {
	/// <summary>
	/// The three counters are built once, when the class is first used, from GameSettings values
	/// read at that moment. Only these three types take part in counter tracking and forcing.
	/// </summary>
	static BoostEventCounter bigChestCounter = new BoostEventCounter(BoostEventType.ChestBig, 50, 100, (float)GameSettings.get().PurchaseChanceIncreaserBigChest, "COUNTBIGCHEST");
	static BoostEventCounter mediumChestCounter = new BoostEventCounter(BoostEventType.ChestMedium, 30, 80, (float)GameSettings.get().PurchaseChanceIncreaserMediumChest, "COUNTMEDIUMCHEST");
	static BoostEventCounter bloodStoneCounter = new BoostEventCounter(BoostEventType.BloodStones, 50, 100, (float)GameSettings.get().PurchaseChanceIncreaserBloodstones, "COUNTBLOODSTONE");
	static List<BoostEventCounter> counters = new List<BoostEventCounter>() { bigChestCounter, mediumChestCounter, bloodStoneCounter };

	public ObscuredInt battlesUntilBigBooster;
	static string BOOSTCOUNT = "BOOSTCOUNT";

	public static int GetBoostEventCost(BoostEventType type) {
		// Returned only for types with no case below, such as None.
		int response = 10;

		switch (type) {
			case BoostEventType.Gold:
				return (int)GameSettings.get().GoldBoosterCost;
			case BoostEventType.Xp:
				return (int)GameSettings.get().XpBoosterCost;
			case BoostEventType.ChestSmall:
				return (int)GameSettings.get().SmallChestBoosterCost;
			case BoostEventType.ChestMedium:
				return (int)GameSettings.get().MediumChestBoosterCost;
			case BoostEventType.ChestBig:
				return (int)GameSettings.get().BigChestBoosterCost;
			case BoostEventType.BloodStones:
				return (int)GameSettings.get().BloodStonesBoosterCost;
			default:
				break;
		}

		return response;
	}

	public static string GetHeadingLabel(BoostEventType type) {
		switch (type) {
			case BoostEventType.Gold:
				return "You sense there is more. Look closer?";
			case BoostEventType.Xp:
				return "Your Thirst overwhelms you.\nDrain Victim?";
			case BoostEventType.ChestSmall:
				// The chest headings get a suffix from GetQualityString, which is empty when the
				// quality is NONE.
				return "Your victim dropped a Wooden Chest.\nOpen it?" + GetQualityString();
			case BoostEventType.ChestMedium:
				return "Your victim dropped a Silver Chest.\nOpen it?" + GetQualityString();
			case BoostEventType.ChestBig:
				return "Your victim dropped a Gold Chest.\nOpen it?" + GetQualityString();
			case BoostEventType.BloodStones:
				return "Your victim dropped a pouch of bloodstones.\nTake it?";
			default:
				break;
		}

		return string.Empty;
	}

	public static string GetContentLabel(BoostEventType type) {
		switch (type) {
			case BoostEventType.Gold:
				return "Gold x" + GameSettings.get().GoldBoostMultiplier + " multiplier";
			case BoostEventType.Xp:
				return "XP x" + GameSettings.get().XpBoostMultiplier + " multiplier";
			case BoostEventType.ChestSmall:
				return string.Empty;
			case BoostEventType.ChestMedium:
				return string.Empty;
			case BoostEventType.ChestBig:
				return string.Empty;
			case BoostEventType.BloodStones:
				return (GameSettings.get().BloodStonesGainedFromBoosters) + " Bloodstones";

			default:
				break;
		}

		return string.Empty;
	}


	public static string GetChestDesc(BoostEventType type) {
		switch (type) {
			case BoostEventType.Gold:
				return string.Empty;
			case BoostEventType.Xp:
				return string.Empty;
			case BoostEventType.ChestSmall:
				// Each line starts with the rarity's color string and ends with [-].
				return ItemRarityExtension.GetColorString(ItemRarity.Common) + "2 Common items.[-]";
			case BoostEventType.ChestMedium:
				return ItemRarityExtension.GetColorString(ItemRarity.Common) + "1 Common item.[-]\n" + ItemRarityExtension.GetColorString(ItemRarity.Unique) + "1 Unique item.[-]";
			case BoostEventType.ChestBig:
				return ItemRarityExtension.GetColorString(ItemRarity.Common) + "1 Common item.[-]\n" + ItemRarityExtension.GetColorString(ItemRarity.Unique) + "1 Unique item.[-]\n" + ItemRarityExtension.GetColorString(ItemRarity.Mythic) + "1 Mythic item.[-]";
			case BoostEventType.BloodStones:
				return string.Empty;

			default:
				break;
		}

		return string.Empty;
	}


	static string GetQualityString() {
		// The quality depends on how many resets the character has done.
		ItemQuality qualityLevel = ResetManager.Instance.GetItemQualityForBoosterEvent(Character.Instance.ResetCount);

		if (qualityLevel == ItemQuality.NONE) {
			return string.Empty;
		}

		return qualityLevel.GetColor(" Contains " + qualityLevel + " items!");
	}

	public static Texture GetBoostSprite(BoostEventType type) {
		// Types with no case keep the empty name, so Resources.Load gets an empty string.
		string name = string.Empty;
		switch (type) {
			case BoostEventType.Gold:
				name = "goldBoost";
				break;
			case BoostEventType.Xp:
				name = "xpBoost";
				break;
			case BoostEventType.ChestSmall:
				name = "smallChestBoost";
				break;
			case BoostEventType.ChestMedium:
				name = "mediumChestBoost";
				break;
			case BoostEventType.ChestBig:
				name = "bigChestBoost";
				break;
			case BoostEventType.BloodStones:
				name = "pouchBoost";
				break;
			default:
				break;
		}

		return Resources.Load(name) as Texture;
	}

	internal static float GetXOffsetPicture(BoostEventType type) {
		int response = 0;
		switch (type) {
			case BoostEventType.ChestSmall:
			case BoostEventType.ChestMedium:
			case BoostEventType.ChestBig:
				// Chest pictures are shifted by 65; every other type gets 0.
				response = 65;
				break;
			default:
				break;
		}

		return response;
	}

	public static string GetActiveBoostText(BoostEventType type) {
		switch (type) {
			case BoostEventType.Gold:
				return "Gold Multiplier Active!";
			case BoostEventType.Xp:
				return "Xp Multiplier Active!";
			case BoostEventType.ChestSmall:
				return "Wooden Chest Opened!";
			case BoostEventType.ChestMedium:
				return "Silver Chest Opened!";
			case BoostEventType.ChestBig:
				return "Gold Chest Opened!";
			case BoostEventType.BloodStones:
				return GameSettings.get().BloodStonesGainedFromBoosters + " bloodstones gained!";
			default:
				break;
		}
		return string.Empty;
	}

	public static BoostEventType GetBoostEvent(List<EnemyData> enemeies) {
		EnemyEnum firstEnemy = EnemyEnum.NONE;

		if (enemeies.Count > 0) {
			// Only the first enemy's id is used for the special-enemy checks below.
			firstEnemy = (EnemyEnum)(int)enemeies.FirstOrDefault().enemyId;
		}

		// While quest part 112 is started, the method returns None before BOOSTCOUNT is
		// incremented and before any counter is updated.
		QuestPart isBoostQuestStarted = QuestManager.Instance.GetQuestPart(112);
		if (isBoostQuestStarted != null) {
			if (isBoostQuestStarted.Status == STATUS.STARTED) {
				return BoostEventType.None;
			}
		}

		UpdateBattlesWithoutBoosts();

		// A failed roll and the special enemies both end here. BOOSTCOUNT keeps its increment, so
		// the hard limit keeps getting closer, and each counter is told None.
		if (!RollForBoost() || firstEnemy == EnemyEnum.WITCHMASTER_01 || firstEnemy == EnemyEnum.WITCHMASTER_02 || firstEnemy == EnemyEnum.LEPRICONITEMS) {
			counters.ForEach(x => x.UpdateCounter(BoostEventType.None));
			return BoostEventType.None;
		}

		// Each type is added as many times as its entry setting, so its chance is its share of the
		// list. For example, 3 Xp and 1 Gold entries give Xp a 3 in 4 chance.
		List<BoostEventType> entries = new List<BoostEventType>();
		for (int i = 0; i < GameSettings.get().BoostEventXpEntries; i++) {
			entries.Add(BoostEventType.Xp);
		}

		for (int i = 0; i < GameSettings.get().BoostEventGoldEntries; i++) {
			entries.Add(BoostEventType.Gold);
		}

		// Chest and bloodstone entries are added only when no enemy is a boss or a brutal monster.
		// Otherwise only Xp and Gold can be drawn.
		bool noBoss = !enemeies.Any(x => x.isBoss);
		bool noBrutal = !enemeies.Any(x => Singleton<AchivementsManager>.Instance.IsBrutalMonster((EnemyEnum)(int)x.enemyId));
		bool giveChestStones = noBoss && noBrutal;
		if (giveChestStones) {
			for (int i = 0; i < GameSettings.get().BoostEventChestSmallEntries; i++) {
				entries.Add(BoostEventType.ChestSmall);
			}

			// The count is a float, so a fraction rounds the loop up. For example, 4 entries times
			// 1.1 gives 4.4, and i runs 0 to 4, adding 5 entries. Times 1.5 gives 6.0, which adds
			// 6.
			float chestMediumEntriesCount = GameSettings.get().BoostEventChestMediumEntries * mediumChestCounter.GetEntriesIncrease();
			for (int i = 0; i < chestMediumEntriesCount; i++) {
				entries.Add(BoostEventType.ChestMedium);
			}

			float chestBigEntriesCount = GameSettings.get().BoostEventChestBigEntries * bigChestCounter.GetEntriesIncrease();
			for (int i = 0; i < chestBigEntriesCount; i++) {
				entries.Add(BoostEventType.ChestBig);
			}

			float bloodStoneEntries = GameSettings.get().BoostEventBloodStonesEntries * bloodStoneCounter.GetEntriesIncrease();
			for (int i = 0; i < bloodStoneEntries; i++) {
				entries.Add(BoostEventType.BloodStones);
			}
		}

		BoostEventType boost = entries.GetRandomFromList<BoostEventType>();

		// The checks run in this order. At the level cap, Xp becomes Gold. Otherwise, Gold with
		// more than 75000 gold becomes Xp.
		if (DisableXpBoost(boost)) {
			boost = BoostEventType.Gold;
		} else if (DisableGoldBoost(boost)) {
			boost = BoostEventType.Xp;
		}
		// The gold leprechaun never gives Xp, and the Xp leprechaun always gives Xp. These run
		// after the disable checks, so they win over them.
		if (firstEnemy == EnemyEnum.LEPRICONGOLD && boost == BoostEventType.Xp) {
			boost = BoostEventType.Gold;
		}
		if (firstEnemy == EnemyEnum.LEPRICONXP && boost != BoostEventType.Xp) {
			boost = BoostEventType.Xp;
		}
		// A boost was chosen, so the count of battles without one starts again at 0.
		ObscuredPrefs.SetInt(BOOSTCOUNT, 0);

		if (giveChestStones && !firstEnemy.IsLepriconEnemy()) {
			// The first counter in list order that reports its limit replaces the drawn type. This
			// happens only in no-boss, no-brutal fights against a non-leprechaun enemy.
			BoostEventCounter eventCounter = counters.FirstOrDefault(x => x.ReachedLimit());
			if (eventCounter != null) {
				boost = eventCounter.EventType;
			}
		}

		// Every counter sees the final type, including any override.
		counters.ForEach(x => x.UpdateCounter(boost));

		return boost;
	}

	public static void BoughtBooster(BoostEventType type) {
		// Types with no counter, such as Gold or Xp, are ignored here and in ResetPurchase.
		BoostEventCounter eventCounter = counters.FirstOrDefault(x => x.EventType == type);
		if (eventCounter != null) {
			eventCounter.PurchaseMade();
		}
	}
	public static void ResetPurchase(BoostEventType type) {
		BoostEventCounter eventCounter = counters.FirstOrDefault(x => x.EventType == type);
		if (eventCounter != null) {
			eventCounter.ResetPurchase();
		}
	}

	/// <summary>
	/// Once the battles counted since the last boost reach HardLimitBoosts, a boost is guaranteed.
	/// For example, with a limit of 10, the tenth counted battle returns true. Below that, the
	/// result of H.rollForNumber with ChanceForBoost decides.
	/// </summary>
	static bool RollForBoost() {
		if (ObscuredPrefs.HasKey(BOOSTCOUNT)) {
			int counter = ObscuredPrefs.GetInt(BOOSTCOUNT);
			if (counter >= GameSettings.get().HardLimitBoosts) {
				return true;
			}
		}

		return H.rollForNumber(GameSettings.get().ChanceForBoost);
	}

	static bool DisableGoldBoost(BoostEventType boost) {
		return boost == BoostEventType.Gold && 75000 < Character.Instance.Gold;
	}

	static bool DisableXpBoost(BoostEventType boost) {
		return boost == BoostEventType.Xp && Character.Instance.Level == GameConstants.LevelCap;
	}

	static void UpdateBattlesWithoutBoosts() {
		// A missing key starts the count at 1, because the current battle counts. This runs before
		// RollForBoost, so the roll sees the current battle included.
		if (ObscuredPrefs.HasKey(BOOSTCOUNT)) {
			int counter = ObscuredPrefs.GetInt(BOOSTCOUNT);
			counter++;
			ObscuredPrefs.SetInt(BOOSTCOUNT, counter);
		} else {
			ObscuredPrefs.SetInt(BOOSTCOUNT, 1);
		}
	}
}
