/*
 * Decides what a fight pays out: GetLoot returns the items, and GetGold and getXP return the
 * currency and experience for one enemy. GetLoot rolls a count, narrows the pool by the highest
 * enemy level, and rolls a rarity for each draw. It then applies overrides in a fixed order, so
 * later steps win: brutal item, fight-specific items, suppression, per-ID replacements. Enemies
 * 1074 to 1078 pay 1 gold, 1 XP and no items.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class LootManager : Singleton<LootManager> {

    private int maxLevelItem = 25;

    /// <summary>
    /// Description : Used to get all the loot from enemies currently fought
    /// Note : supports all the brutal events and reroll
    /// </summary>
    public System.Collections.Generic.List<Item> GetLoot(System.Collections.Generic.List<EnemyData> enemyData = null, ItemRarity forcedRarity = ItemRarity.None, int forcedAmount = 0)
    {
        System.Collections.Generic.List<Item> list = new System.Collections.Generic.List<Item>();
        System.Collections.Generic.List<Item> staticLoot = null;
        // enemyData must contain at least one enemy. Any throws on a null list, and both First and
        // the member access on FirstOrDefault's result fail on an empty one.
        bool anyBrutalMonster = System.Linq.Enumerable.Any(enemyData, (EnemyData x) => Singleton<AchivementsManager>.Instance.IsWildOrGuardBrutal((EnemyEnum)(int)x.enemyId));
        bool isDailyBrutalMonster = System.Linq.Enumerable.Any(enemyData, (EnemyData x) => Singleton<Character>.Instance.brutalStatus.IsDailyBrutalMonster((EnemyEnum)(int)x.enemyId));
        bool anyBossMonster = System.Linq.Enumerable.Any(enemyData, (EnemyData x) =>x.isBoss);
        int itemCount = RollForNumberOfItems(enemyData, anyBrutalMonster, anyBossMonster, isDailyBrutalMonster);
        if (forcedAmount > 0)
        {
            itemCount = forcedAmount;
        }
        EnemyData highestLevelEnemy = System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(enemyData, (EnemyData x) => (int)x.Level));
        int levelRange = 5;
        if (enemyData != null)
        {
            // Item levels span up to five below a ceiling of level / 2.5. Level 20 gives 8 and 3.
            // Level 37 gives 15 (14.8 rounded up), with a floor of 10 clamped to 8. Level 1 gives
            // 1 and 1. The pool also drops everything from Legendary upward.
            var itemLevelMax = (ObscuredInt)(int)System.Math.Ceiling((decimal)((int)highestLevelEnemy.Level / 2.5f));
            itemLevelMax = (ObscuredInt) UnityEngine.Mathf.Clamp((int)itemLevelMax, 1, 15);
            var itemLevelMin = (ObscuredInt) ((int)itemLevelMax - levelRange);
            itemLevelMin = (ObscuredInt) UnityEngine.Mathf.Clamp((int)itemLevelMin, 1, 8);
            staticLoot = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(Singleton<ItemRepository>.Instance.GetItemsForLoot(), (Item x) => (int)x.ItemLevel <= (int)itemLevelMax), (Item x) => (int)x.ItemLevel >= (int)itemLevelMin), (Item x) => x.Rarity < ItemRarity.Legendary));
            if (!Singleton<Character>.Instance.CanUseFastTravelPotion())
            {
                staticLoot = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(staticLoot, (Item item) => (int)item.ID != (int)GameConstants.TravelPotionId));
            }
        }
        // When enemy 1065 is present and the inventory is full, the count becomes 2, overriding
        // forcedAmount as well.
        if (System.Linq.Enumerable.Any(enemyData, (EnemyData x) => (int)x.enemyId == 1065) && !Singleton<CharacterInventory>.Instance.HasRoomInInventory())
        {
            itemCount = 2;
        }
        for (int i = 0; i < itemCount; i++)
        {
            ItemRarity itemRarity = RollForItemRarity();
            // In brutal fights the first item is rerolled until it is not Common. Bosses and daily
            // brutal enemies instead upgrade a Common first item to Rare. A forcedRarity other
            // than None overrides both.
            while (i == 0 && (anyBrutalMonster && itemRarity == ItemRarity.Common))
            {
                itemRarity = RollForItemRarity();
            }
            if (!anyBrutalMonster)
            {
                if ((anyBossMonster || isDailyBrutalMonster) && i == 0 && itemRarity == ItemRarity.Common)
                {
                    itemRarity = ItemRarity.Rare;
                }
            }
            if (forcedRarity != ItemRarity.None)
            {
                itemRarity = forcedRarity;
            }
            // A fresh list of pool items with the chosen rarity is built on every pass. A null
            // draw is skipped, so the result can hold fewer items than itemCount.
            Item item = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(staticLoot, (Item x) => x.Rarity == itemRarity)).GetRandomFromListRemoveUsed();
            if (list != null && item != null)
            {
                list.Add(item);
            }
        }
        // Special items are chosen from the first enemy in the list, not the highest-level one.
        System.Collections.Generic.List<Item> specialItems = DoFightSpecialItems(System.Linq.Enumerable.FirstOrDefault(enemyData));
        if (anyBrutalMonster)
        {
            Item itemFromBrutalMonster = Singleton<AchivementsManager>.Instance.GetItemFromBrutalMonster(highestLevelEnemy.enemyId);
            if (itemFromBrutalMonster != null)
            {
                // A three-item roll drops its third item, so adding the brutal item keeps the
                // total at three. Larger forced counts are not trimmed.
                if (list.Count == 3)
                {
                    list.RemoveAt(2);
                }
                ItemQuality capeQualityFromBrutal = GetCapeQualityFromBrutal((EnemyEnum)(int)highestLevelEnemy.enemyId);
                // Item 371 always comes at Pristine quality. Other brutal items take their quality
                // from GetCapeQualityFromBrutal, and all of them get upgrade level 0.
                if ((int)itemFromBrutalMonster.ID == 371)
                {
                    capeQualityFromBrutal = ItemQuality.Pristine;
                }
                itemFromBrutalMonster.SetItemUpgrades(0, capeQualityFromBrutal);
                list.Add(itemFromBrutalMonster);
            }
        }
        // A non-empty special list replaces everything gathered so far, including the brutal item.
        if (specialItems.Count > 0)
        {
            list = specialItems;
        }
        // Suppressed enemies, and enemy 999 once the character has reset at least once, yield no
        // items.
        if (ShouldNotGetRewards(highestLevelEnemy) || ((int)highestLevelEnemy.enemyId == 999 && ((int)Singleton<Character>.Instance.ResetCount > 0)))
        {
            list.Clear();
        }
        // These checks run last and override every earlier step. Enemy 1130 yields up to three
        // items below Unique at or under GetLepriconItemDropLevel, and 1128 or 1129 yield none.
        // Combined with GetGold and getXP, 1130 pays only items, 1128 only gold and 1129 only XP.
        if (System.Linq.Enumerable.Any(enemyData, (EnemyData x) => (int)x.enemyId == 1130))
        {
            list.Clear();
            int lootLevel = GameConstants.GetLepriconItemDropLevel();
            System.Collections.Generic.List<Item> normals = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(Singleton<ItemRepository>.Instance.GetItemsForLoot(), (Item x) => (int)x.ItemLevel <= lootLevel), (Item x) => x.Rarity < ItemRarity.Unique));
            Item firstItem = normals.GetRandomFromListRemoveUsed();
            Item secondItem = normals.GetRandomFromListRemoveUsed();
            Item thirdItem = normals.GetRandomFromListRemoveUsed();
            if (firstItem != null)
            {
                list.Add(firstItem);
            }
            if (secondItem != null)
            {
                list.Add(secondItem);
            }
            if (thirdItem != null)
            {
                list.Add(thirdItem);
            }
        }
        else if (System.Linq.Enumerable.Any(enemyData, (EnemyData x) => (int)x.enemyId == 1128 || (int)x.enemyId == 1129))
        {
            list.Clear();
        }
        return list;
    }

    /// <summary>
    /// Rolls against cumulative cutoffs scaled by the drop rate bonus. At bonus 0, rolls below 60
    /// give 0 items, below 87 give 1, below 97 give 2, and higher rolls give 3. At bonus 50 the
    /// cutoffs move to 40, 80.5 and 95.5.
    /// </summary>
    private int RollForNumberOfItems(System.Collections.Generic.List<EnemyData> enemyData, bool anyBrutalMonster, bool anyBossMonster, bool isDailyBrutalMonster)
    {
        int itemCount = 0;
        int roll = H.RangeRandom(0, 100);
        float dropRateMultiplier = 1f + Singleton<Character>.Instance.ItemDropRateBonus() / 100f;
        float oneItemChance = 40f * dropRateMultiplier;
        float twoItemsChance = 13f * dropRateMultiplier;
        float threeItemsChance = 3f * dropRateMultiplier;
        if (roll < 100f - oneItemChance)
        {
            itemCount = 0;
        }
        else if (roll < 100f - twoItemsChance)
        {
            itemCount = 1;
        }
        else if (roll < 100f - threeItemsChance)
        {
            itemCount = 2;
        }
        else
        {
            itemCount = 3;
        }
        // Later overrides win. A boss fixes the count at exactly 2, even after rolling 3. A brutal
        // enemy fixes it at 3, a daily brutal enemy raises 0 to 1, and enemy 1172 fixes it at 3.
        if (anyBossMonster)
        {
            itemCount = 2;
        }
        if (anyBrutalMonster)
        {
            itemCount = 3;
        }
        if (isDailyBrutalMonster)
        {
            itemCount = System.Math.Max(1, itemCount);
        }
        if (System.Linq.Enumerable.Any(enemyData, (EnemyData x) => (int)x.enemyId == 1172))
        {
            itemCount = 3;
        }
        return itemCount;
    }

    /// <summary>
    /// The reset bonus lowers both cutoffs by the same amount. With 0, rolls below 91 are Common,
    /// below 97 Rare, and the rest Unique. With 5 the cutoffs become 86 and 92, so Unique gains
    /// five points and Rare stays six wide. This roll never yields Legendary or higher.
    /// </summary>
    private ItemRarity RollForItemRarity()
    {
        int roll = H.RangeRandom(0, 100);
        ItemRarity itemRarity = ItemRarity.Common;
        int resetIncrease = MonoSingleton<ResetManager>.Instance.GetIncreasedItemDropQuality((int)Singleton<Character>.Instance.ResetCount);
        if (roll < 91 - resetIncrease)
        {
            itemRarity = ItemRarity.Common;
        }
        else if (roll < 97 - resetIncrease)
        {
            itemRarity = ItemRarity.Rare;
        }
        else
        {
            itemRarity = ItemRarity.Unique;
        }
        return itemRarity;
    }

    /// <summary>
    /// Maps brutal reset progress 0 to 3 onto Basic through Pristine. GODOFBRUTAL counts one step
    /// lower, so at progress 2 it gives Improved. Any value outside 0 to 3 falls back to Basic.
    /// </summary>
    public ItemQuality GetCapeQualityFromBrutal(EnemyEnum enemy)
    {
        int progress = Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset);
        if (enemy == EnemyEnum.GODOFBRUTAL)
        {
            progress--;
        }
        ItemQuality result = ItemQuality.Basic;
        if (progress == 0)
        {
            result = ItemQuality.Basic;
        }
        if (progress == 1)
        {
            result = ItemQuality.Improved;
        }
        if (progress == 2)
        {
            result = ItemQuality.Superior;
        }
        if (progress == 3)
        {
            result = ItemQuality.Pristine;
        }
        return result;
    }
    /// <summary>
    /// added for lepricon rewards
    /// </summary>
    public int GetGold(EnemyData enemyData)
    {
        // Gold starts from the per-monster base, is replaced by the bonus for 1128 or zero for
        // 1129 and 1130, then is scaled by GoldBonus and rounded up: 1.25 on 10 gold gives 13.
        // Suppressed enemies return 1 regardless, and brutal enemies multiply the result by 5.
        var gold = (ObscuredInt)GameConstants.GetGoldFromMonster(enemyData);

        if ((int)enemyData.enemyId == 1128)
        {
            gold = (ObscuredInt)GameConstants.GetLepriconGoldBonus();
        }
        else if ((int)enemyData.enemyId == 1129 || (int)enemyData.enemyId == 1130)
        {
            gold = 0;
        }


        int result = (int)System.Math.Ceiling((double)(Singleton<Character>.Instance.GoldBonus() * (int)gold));
        if (ShouldNotGetRewards(enemyData))
        {
            return 1;
        }
        if (Singleton<AchivementsManager>.Instance.IsBrutalMonster((EnemyEnum)(int)enemyData.enemyId))
        {
            result *= 5;
        }
        return result;
    }
    /// <summary>
    /// added for lepricon rewards
    /// </summary>
    public int getXP(EnemyData enemyData)
    {
        var baseXp = (ObscuredInt)0;
        // A level-capped character gets 0 XP before any other rule applies, suppressed enemies
        // included.
        if (Singleton<Character>.Instance.CapLevel())
        {
            return 0;
        }
        if (enemyData != null)
        {
            baseXp = (ObscuredInt)UnityEngine.Mathf.RoundToInt((int)enemyData.Level * (float)GameConstants.XpPerLevelFromEnemy);
        }
        else
        {
            baseXp =(ObscuredInt) H.RangeRandom(1, 5);
        }

       
        // The base is replaced by the XP bonus for 1129 and zeroed for 1128 and 1130. Scaling then
        // uses Math.Round's default midpoint-to-even rule.
        if ((int)enemyData.enemyId == 1129)
        {
            baseXp = (ObscuredInt)GameConstants.GetLepriconXPBonus();
        }
        else if ((int)enemyData.enemyId == 1128 || (int)enemyData.enemyId == 1130)
        {
            baseXp = 0;
        }

        float scaledXp = Singleton<Character>.Instance.XpBonus(enemyData.creatureType) * (int)baseXp;
        int xp = (int)System.Math.Round((double)scaledXp, 0);
        if (ShouldNotGetRewards(enemyData))
        {
            return 1;
        }
        // Multipliers stack in order. With level 10, XpPerLevelFromEnemy 5 and XpBonus 1, the base
        // 50 doubles to 100 for a boss. It becomes 1600 for a non-daily brutal enemy at progress
        // 1, and 1920 with the potion at AdsIncreaseXpGain 20.
        if (enemyData.isBoss)
        {
            xp *= 2;
        }
        if (Singleton<AchivementsManager>.Instance.IsBrutalMonster((EnemyEnum)(int)enemyData.enemyId))
        {
            // Daily brutal enemies triple XP and then add the daily bonus percent, truncated.
            // Other brutal enemies scale by reset progress, and progress outside 0 to 3 leaves XP
            // unchanged.
            if (Singleton<Character>.Instance.brutalStatus.IsDailyBrutalMonster((EnemyEnum)(int)enemyData.enemyId))
            {
                xp *= 3;
                xp += (int)(xp * (Singleton<Character>.Instance.brutalStatus.GetDailyBrutalBonus() / 100f));
            }
            else
            {
                int worldProgress = Singleton<Character>.Instance.GetWorldProgress(WorldProgressId.BrutalReset);
                switch (worldProgress)
                {
                    case 0:
                        xp *= 6;
                        break;
                    case 1:
                        xp *= 16;
                        break;
                    case 2:
                        xp *= 28;
                        break;
                    case 3:
                        xp *= 45;
                        break;
                }
            }
        }

        if (Singleton<Character>.Instance.HasPotionEffect(GameConstants.ImprovedXpGain))
        {
            xp += (int)(xp * ((int)GameConstants.AdsIncreaseXpGain / 100f));
        }
        return xp;
    }
    private bool ShouldNotGetRewards(EnemyData ed)
    {
        if ((int)ed.enemyId == 1074 || (int)ed.enemyId == 1075 || (int)ed.enemyId == 1076 || (int)ed.enemyId == 1077 || (int)ed.enemyId == 1078)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns fixed rewards for specific enemy IDs and skips any item the repository returns as
    /// null. An empty list means GetLoot keeps its rolled items.
    /// </summary>
    private System.Collections.Generic.List<Item> DoFightSpecialItems(EnemyData enemyData)
    {
        System.Collections.Generic.List<Item> list = new System.Collections.Generic.List<Item>();
        if ((int)enemyData.enemyId == 999)
        {
            Item item = Singleton<ItemRepository>.Instance.GetItem(4);
            if (item != null)
            {
                list.Add(item);
            }
        }
        else if ((int)enemyData.enemyId == 1001)
        {
            Item travelPotion = Singleton<ItemRepository>.Instance.GetItem((int)GameConstants.TravelPotionId);
            Item bonusItem = Singleton<ItemRepository>.Instance.GetItem(179);
            if (travelPotion != null)
            {
                list.Add(travelPotion);
            }
            if (bonusItem != null)
            {
                list.Add(bonusItem);
            }
        }
        else if ((int)enemyData.enemyId == 1014)
        {
            Item firstReward = Singleton<ItemRepository>.Instance.GetItem(498);
            Item secondReward = Singleton<ItemRepository>.Instance.GetItem(20);
            if (firstReward != null)
            {
                list.Add(firstReward);
            }
            if (secondReward != null)
            {
                list.Add(secondReward);
            }
        }
        else if ((int)enemyData.enemyId == 8 || (int)enemyData.enemyId == 9)
        {
            // The saved FarmDrop flag makes this drop happen once. After it is set, later fights
            // with enemies 8 or 9 add nothing here, even if the item was missing the first time.
            if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(@"FarmDrop"))
            {
                Item farmItem = Singleton<ItemRepository>.Instance.GetItem(179);
                if (farmItem != null)
                {
                    list.Add(farmItem);
                }
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(@"FarmDrop", true);
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
            }
        }
        return list;
    }

}
