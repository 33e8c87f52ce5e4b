/*
 * Keeps the master list of items loaded from ItemsPersistance and hands out items by name, by id,
 * at random, by filter or as a loot pool. SetUpItemRepository must run first; until then the list
 * is empty, so lookups find nothing. Most accessors return clones so callers can change them
 * freely. GetItemSource and an unfiltered GetItems return the stored objects themselves. Lookups
 * scan linearly and take the first match in the list's item-level order.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;

public class ItemRepository : Singleton<ItemRepository>
{
    private List<Item> originalItems = new List<Item>();  
    public ItemRepository()
    {
    }

    public void SetUpItemRepository()
    {
        originalItems = ItemsPersistance.LoadItems();
        // Sorting by decrypted ID first means calculateAndSetCost visits the items in ID order.
        originalItems.Sort((x1, x2) => x1.ID.GetDecrypted().CompareTo(x2.ID.GetDecrypted()));

        foreach (var item in originalItems)
        {
            item.calculateAndSetCost();
        }

        // The stored order ends up by item level. That order decides which entry FirstOrDefault
        // finds when names or ids repeat, and the order GetAllItems returns.
        originalItems.Sort((x1, x2) => x1.ItemLevel.GetDecrypted().CompareTo(x2.ItemLevel.GetDecrypted()));
        // The set repository is set up only after items are loaded, costed and sorted.
        Singleton<ItemSetRepository>.Instance.SetUpSetItemRepository();
    }

    public Item GetItem(string name)
    {
        var item = originalItems.FirstOrDefault(x => x.Name == name);
        return item != null ? (Item)item.Clone() : null;
    }

    //var item is only over this.originalItems
    //because we may wanna change something in the item but don't wanna have sure our changes ain't permanent
    public Item GetItem(int id)
    {
        var item = originalItems.FirstOrDefault(x => (int)x.ID == id);
        return item != null ? (Item)item.Clone() : null;
    }

    public Item GetItemSource(int id)
    {
        // This returns the stored instance, so any change to it persists into every later lookup
        // and clone.
        var item = originalItems.FirstOrDefault(x => (int)x.ID == id);

        return item;
    }

    internal IEnumerable<Item> GetItemsForLoot()
    {
        // Builds the loot pool from clones. Back armor is always left out, and usable items stay
        // only when their ID matches one of the four listed potion IDs; all other types pass.
        return GetAllItems().Where(
            x => x.PrimaryType != PrimaryType.BackArmor
            && (x.PrimaryType != PrimaryType.UsableItem || (int)x.ID == (int)GameConstants.SmallHealthPotionId
            || (int)x.ID == (int) GameConstants.MediumHeallthPotionId
            || (int)x.ID == (int)GameConstants.BigHealthPotionId
            || (int)x.ID == (int)GameConstants.TravelPotionId)).ToList();
    }

    public List<Item> GetItems(ItemsFilter filter = null)
    {
        if (filter == null)
        {
            return originalItems;
        }

        IEnumerable<Item> itemsTmp = null;
        if (!string.IsNullOrEmpty(filter.Name))
        {
            itemsTmp = originalItems.Where(x => x.Name == filter.Name);
        }

        if (filter.ItemType != PrimaryType.None)
        {
            itemsTmp = originalItems.Where(x => x.PrimaryType == filter.ItemType);
            itemsTmp = filterForHeldInHand(itemsTmp,filter);
        }
        else if (itemsTmp == null)
        {
            itemsTmp = originalItems;
        }

        // Entries with the same ID collapse to the first one in item-level order before the list
        // goes through CloneItemCollection.
        return itemsTmp.GroupBy(x => x.ID).Select(x => x.First()).ToList().CloneItemCollection();
    }

    internal List<Item> GetAllItems()
    {
        var ret = new List<Item>();
        foreach (var item in originalItems)
        {
            ret.Add((Item)item.Clone());
        }
        return ret;
    }

    public Item GetRandomItem(ItemsFilter filter = null, Item currentItem = null)
    {
        IEnumerable<Item> itemsTmp = null;

        if (filter == null)
        {
            itemsTmp = originalItems;
        }
        else
        {
            if (!string.IsNullOrEmpty(filter.Name))
            {
                itemsTmp = originalItems.Where(x => x.Name == filter.Name);
            }

            if (filter.ItemType != PrimaryType.None)
            {
                itemsTmp = originalItems.Where(x => x.PrimaryType == filter.ItemType);
                itemsTmp = filterForHeldInHand(itemsTmp, filter);
            }
            else if (itemsTmp == null)
            {
                itemsTmp = originalItems;
            }
        }

        // With zero or one candidate there is nothing to pick between, so the single item is
        // cloned, or null is returned.
        if (itemsTmp.Count() < 2)
            return (Item)itemsTmp.FirstOrDefault()?.Clone();

        if (currentItem != null)
            itemsTmp = itemsTmp.Except(new List<Item>() { currentItem });

        return (Item)itemsTmp.ElementAt(H.RangeRandom(0, itemsTmp.Count())).Clone();
    }

    private IEnumerable<Item> filterForHeldInHand(IEnumerable<Item> items, ItemsFilter filter)
    {
        // This narrowing applies only to HandHeld searches, where each item is cast to HandHeld.
        // Two-handed (Both) items match either hand, and any other InHand value leaves the set as
        // it is.
        if (filter.ItemType != PrimaryType.HandHeld)
            return items;

        if (filter.InHand == HeldInHand.Left)
        {
            items = items.Where(x => ((HandHeld)x).heldInHand == HeldInHand.Left || ((HandHeld)x).heldInHand == HeldInHand.Both);
        }
        else if (filter.InHand == HeldInHand.Right)
        {
            items = items.Where(x => ((HandHeld)x).heldInHand == HeldInHand.Right || ((HandHeld)x).heldInHand == HeldInHand.Both);
        }

        return items;
    }

}
