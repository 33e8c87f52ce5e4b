/*
 * Keeps one item pool per shop, keyed by world object id, and rebuilds or tops it up when
 * SetUpItems is asked for a shop's stock. Pools are made from the shop area's special items plus
 * random picks. The random picks come either from the area's own criteria or from a fixed general
 * spread of equipment types, split around the midpoint of the area's general tier range. Each
 * random pick reseeds Unity's global generator from character level, finished quest segments and
 * area id. LoadStore and GetDataAsPersistenceItems convert pools to and from persistence records,
 * and Store tracks when a pool last changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
public class ShopManager : Singleton<ShopManager>
{
    /// <summary>
    /// Pools persist across visits; the dictionary key, not Store.Id, is what gets written back
    /// out.
    /// </summary>
    private Dictionary<WorldObjectId, Store> stores = new Dictionary<WorldObjectId, Store>();
    public ShopManager()
    {

    }

    public void ForceResetStore()
    {
        foreach (var key in stores.Keys)
        {
            if (stores[key] == null)
                continue;
            // -1 is the flag that SetUpItems treats as "rebuild the whole pool" on the next visit.
            stores[key].lastLevelChange = -1;
        }
    }

    public void LoadStore(List<PersistenceStore> storesToLoad)
    {
        foreach (PersistenceStore store in storesToLoad)
        {
            Store newStore = new Store();
            newStore.lastLevelChange = store.lastLevelChange;
            newStore.lastQuestChange = store.lastQuestChange;
            foreach (PersistenceItem item in store.items)
            {
                // Items are resolved by id through the repository.
                newStore.items.Add(Singleton<ItemRepository>.Instance.GetItem(item.Id));
            }
            newStore.Id = (WorldObjectId)store.storeId;
            if (newStore.Id == WorldObjectId.None)
            {
                // Stores whose id maps to None are skipped and never added.
                H.print("Trying to load store with id none important");
                continue;
            }
            // Dictionary.Add throws if two records share a storeId.
            stores.Add(newStore.Id, newStore);
        }
    }

    public List<Item> SetUpItems(ShopArea area)
    {
		if (stores.ContainsKey(area.id))//contains Store in Dictionary --> new pool of items required due to change
        {
            Store store = stores[area.id];
            // A forced reset replaces the whole pool, specials included, and stamps the current
            // level. lastQuestChange keeps its old value.
            if (store.lastLevelChange == -1)
            {
				List<Item> newItems = CreateItems(area,false);
                store.items.Clear();
                store.items.AddRange(newItems);
                store.lastLevelChange = Singleton<Character>.Instance.Level;
                return store.items;
            }
            // NeedsItemRefresh also restamps the level and quest counters when it returns true, so
            // a second call right after will usually return false.
            if (store.NeedsItemRefresh(area))
            {
				List<Item> newItems = CreateItems(area,true);
                foreach (Item item in newItems)
                {
                    // Refresh picks are appended only when no current item has the same Name, so
                    // the pool grows and never shrinks on this path.
                    if (!store.items.Any(x => x.Name == item.Name))
                    {
                        store.items.Add(item);
                    }
                }
            }
            return store.items;
        }
        else //first time the block has been called requires a new pool of items
        {
            // A new store's counters and Id are left at their defaults.
            Store store = new Store();
			List<Item> newItems = CreateItems(area,false);
            store.items.AddRange(newItems);
            stores.Add(area.id, store);
            return store.items;
        }
    }

    public List<Item> CreateItems(ShopArea area, bool isRefresh)
    {
        List<Item> itemsTMP = new List<Item>();

        // ADD SPECIAL ITEMS 
		if (!isRefresh) {
		
			// Specials are added only on a full build, never on a refresh; Set-rarity specials are
			// skipped.
			foreach (int special in area.specialItems) {
				Item item = Singleton<ItemRepository>.Instance.GetItem (special);
                if (item != null && item.Rarity == ItemRarity.Set)
                {
                    continue;
                }

				if (item != null) {
					itemsTMP.Add (item);
				} else
					H.print ("Special item dosen't exist!");
			}
		}
        // ADD RANDOM ITEMS
        if (!area.UseGenerallStoreDistrubution)
        {
            foreach (var criteria in area.criterias)
            {
                itemsTMP.AddRange(GetItemsFromAmountAndType(criteria, Singleton<Character>.Instance.Level, Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments(), area));
            }
        }
        else
        {
            itemsTMP.AddRange(GetGenerallShopItems(area));
        }
        // This check writes back into the area, so later calls see the enlarged maxItems.
        if (area.maxItems < area.specialItems.Count())
        {
            area.maxItems = area.specialItems.Count();
            H.print("Special items don't fit in store. Expanding store!");
        }


        ObscuredInt amount = area.maxItems;
        if(isRefresh)
        {
            amount = area.refreshAmount;
        }
        // GroupBy keeps the first item for each ID in order of first appearance, so specials win
        // over random duplicates. For example, with maxItems 10, 3 specials and 40 random picks,
        // the first 10 distinct IDs are returned; a refresh takes refreshAmount instead.
        return itemsTMP.GroupBy(x => x.ID).Select(x => x.First()).Take(amount).ToList<Item>();
    }

    public List<Item> GetGenerallShopItems(ShopArea area)
    {
        List<ShopItemsAmountAndType> criterias = new List<ShopItemsAmountAndType>();
        List<Item> itemsTMP = new List<Item>();
        // Integer midpoint. For example, generallMin 10 and generallMax 25 give 17, so the halves
        // are 10 to 17 and 17 to 25, and an item at level 17 can match both.
        int currentMinMax = (area.generallMin + area.generallMax) / 2;
        // Rarity None means any rarity except Mythic and Set in GetItemsFromAmountAndType. The
        // per-type amounts total 60 before deduplication and the maxItems cut.
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.HandHeld, Rarity = ItemRarity.None, Amount = 20, TierMin = area.generallMin, TierMax = currentMinMax});
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.HandHeld, Rarity = ItemRarity.None, Amount = 20, TierMin = currentMinMax, TierMax = area.generallMax});
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.ChestArmor, Rarity = ItemRarity.None, Amount = 5, TierMin = area.generallMin, TierMax = currentMinMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.ChestArmor, Rarity = ItemRarity.None, Amount = 5, TierMin = currentMinMax, TierMax = area.generallMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.FeetArmor, Rarity = ItemRarity.None, Amount = 4, TierMin = area.generallMin, TierMax = currentMinMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.FeetArmor, Rarity = ItemRarity.None, Amount = 4, TierMin = currentMinMax, TierMax = area.generallMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.GloveArmor, Rarity = ItemRarity.None, Amount = 4, TierMin = area.generallMin, TierMax = currentMinMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.GloveArmor, Rarity = ItemRarity.None, Amount = 4, TierMin = currentMinMax, TierMax = area.generallMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.LegArmor, Rarity = ItemRarity.None, Amount = 4, TierMin = area.generallMin, TierMax = currentMinMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.LegArmor, Rarity = ItemRarity.None, Amount = 4, TierMin = currentMinMax, TierMax = area.generallMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.Ring, Rarity = ItemRarity.None, Amount = 4, TierMin = area.generallMin, TierMax = currentMinMax });
        criterias.Add(new ShopItemsAmountAndType { PrimaryType = PrimaryType.Ring, Rarity = ItemRarity.None, Amount = 4, TierMin = currentMinMax, TierMax = area.generallMax });
        criterias.Add(new ShopItemsAmountAndType{ PrimaryType = PrimaryType.Necklace, Rarity = ItemRarity.None, Amount = 4, TierMin = area.generallMin, TierMax = currentMinMax });
        criterias.Add(new ShopItemsAmountAndType{ PrimaryType = PrimaryType.Necklace, Rarity = ItemRarity.None, Amount = 4, TierMin = currentMinMax, TierMax = area.generallMax });

        List<Item> itemsRaw = new List<Item>();
        foreach (var criteria in criterias)
        {

            itemsRaw.AddRange(GetItemsFromAmountAndType(criteria, Singleton<Character>.Instance.Level, Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments(), area));
        }
        foreach (var item in itemsRaw)
        {
            // Set items are dropped again here, although the None rarity filter already excludes
            // them.
            if (item.Rarity == ItemRarity.Set)
                continue;
            itemsTMP.Add(item);
        }
        return itemsTMP;
    }

    private List<Item> GetItemsFromAmountAndType(ShopItemsAmountAndType itemsAmountAndType, int currentLevel, int finishedQuestCount, ShopArea area)
    {
        // For example, level 5, 3 quest segments and area id 7 give seed 537. Every criteria call
        // reseeds with the same value, so equal progress gives the same shuffle for the same
        // candidate list.
        UnityEngine.Random.InitState(currentLevel*100 + finishedQuestCount * 10 + (int)area.id);


        ItemsFilter itemFilter = new ItemsFilter();
        itemFilter.ItemType = itemsAmountAndType.PrimaryType;
        var itemsFromTypeTmp = Singleton<ItemRepository>.Instance.GetItems(itemFilter);
        // Items with the HuntersUselessArmor ID are removed from every pick, whatever the
        // criteria.
        List<Item> itemsFromType = itemsFromTypeTmp.Where((Item x) => x.ID != GameConstants.HuntersUselessArmor).ToList<Item>();
        if (itemsAmountAndType.Rarity != ItemRarity.None)
        {
            itemsFromType = itemsFromType.Where((Item x) => x.Rarity.Equals(itemsAmountAndType.Rarity)).ToList<Item>();
        }else
        {
            //none is generall and filters out mythic and set
            itemsFromType = itemsFromType.Where((Item x) => x.Rarity != ItemRarity.Mythic && x.Rarity != ItemRarity.Set).ToList(); 
        }

        // The cast assumes every item of type HandHeld is a HandHeld instance.
        if (itemsAmountAndType.PrimaryType.Equals(PrimaryType.HandHeld) && itemsAmountAndType.WeaponType != WeaponType.None)
        {
            itemsFromType = itemsFromType.Where((Item x) => ((HandHeld)x).weaponType.Equals(itemsAmountAndType.WeaponType)).ToList<Item>();
        }
        // Both bounds are inclusive here. With TierMin 2 and TierMax 5, levels 2 to 5 pass.
        var itemsFromTier = itemsFromType.Where((Item x) => ((int)x.ItemLevel) <= itemsAmountAndType.TierMax && ((int)x.ItemLevel) >= itemsAmountAndType.TierMin).ToList<Item>();
        itemsFromTier = itemsFromTier.OrderBy((Item x) => UnityEngine.Random.value).ToList<Item>();
        return itemsFromTier.Take(itemsAmountAndType.Amount).ToList<Item>();
    }

    public List<PersistenceStore> GetDataAsPersistenceItems()
    {
        List<PersistenceStore> items = new List<PersistenceStore>();
        foreach (var store in stores)
        {
            PersistenceStore newItem = new PersistenceStore();
            newItem.lastQuestChange = store.Value.lastQuestChange;
            newItem.lastLevelChange = store.Value.lastLevelChange;
            newItem.items = new List<PersistenceItem>();
            // The world object id is stored as its integer value; LoadStore casts it back.
            newItem.storeId = (Int32)store.Key;
            foreach (var item in store.Value.items)
            {
                newItem.items.Add(new PersistenceItem(item, 0));
            }
            items.Add(newItem);
        }
        return items;
    }
}

/// <summary>
/// Per-shop pool plus the level and quest-segment counts at which it last changed.
/// </summary>
public class Store
{
	public ObscuredInt lastLevelChange;
    public ObscuredInt lastQuestChange;
    public WorldObjectId Id;
    public List<Item> items = new List<Item>();

	internal bool NeedsItemRefresh(ShopArea area)
    {
        int questCount = Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments();
		// It refreshes when either gap reaches the area's threshold, or on every check once the
		// level cap is reached. For example, a threshold of 2, lastLevelChange 5 and level 7 give
		// a gap of 2, so it returns true and restamps 7.
		if (Singleton<Character> .Instance.Level - lastLevelChange >= area.GetStoreChangeLevel()
            || questCount - lastQuestChange >= area.GetStoreChangeQuest() 
            || Singleton<Character>.Instance.Level >= GameConstants.LevelCap)
        {
            lastLevelChange = Singleton<Character>.Instance.Level;
            lastQuestChange = Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments();
            return true;
        }
        return false;
    }
}
