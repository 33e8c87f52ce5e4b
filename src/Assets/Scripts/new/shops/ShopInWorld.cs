/*
 * Picks the stock for a shop component in the world. Special items the character does not yet own
 * come first. Then, for each criteria entry, a shuffled subset of repository items matching its
 * type, rarity, optional weapon type and tier is added. When a change flag is set, Unity's global
 * random state is reseeded from level or quest progress, so the shuffle repeats until that value
 * changes. The combined list is cut to maxItems.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ShopInWorld : MonoBehaviour
{

    public string shopName;

    public int maxItems;

    public bool changeOnLevelup;

    public bool changeOnQuestComplete;

    public string[] specialItems;

    /// <summary>
    /// Each entry adds up to amount random items; entries are applied in array order after the
    /// special items.
    /// </summary>
    public ShopItemsAmountAndType[] criterias;

    [Serializable]
    public struct ShopItemsAmountAndType
    {
        public int amount;
        public int tierMin;
        public int tierMax;
        public ItemRarity rarity;
        public PrimaryType primaryType;
        public WeaponType weaponType;
    }

    private List<Item> getItemsFromAmountAndType(ShopItemsAmountAndType itemsAmountAndType, int currentLevel, int lastQuestComplete)
    {
        // With both flags the seed is the sum, so level 4 with quest 2 and level 3 with quest 3
        // both give seed 6. With neither flag the current random state is used unchanged.
        if (changeOnLevelup && changeOnQuestComplete)
        {
            UnityEngine.Random.InitState(currentLevel + lastQuestComplete);
        }
        else if (changeOnLevelup)
        {
            UnityEngine.Random.InitState(currentLevel);
        }
        else if (changeOnQuestComplete)
        {
            UnityEngine.Random.InitState(lastQuestComplete);
        }

        ItemsFilter itemFilter = new ItemsFilter();
        itemFilter.ItemType = itemsAmountAndType.primaryType;

        var itemsFromType = Singleton<ItemRepository>.Instance.GetItems(itemFilter);

        var itemsFromRarity = itemsFromType.Where((Item x) => x.Rarity.Equals(itemsAmountAndType.rarity)).ToList<Item>();

        if (itemsAmountAndType.primaryType.Equals(PrimaryType.HandHeld) && itemsAmountAndType.weaponType != WeaponType.None)
        {
            itemsFromRarity = itemsFromRarity.Where((Item x) => ((HandHeld)x).weaponType.Equals(itemsAmountAndType.weaponType)).ToList<Item>();
        }
        // Both bounds are exclusive here. With tierMin 2 and tierMax 5, only levels 3 and 4 pass.
        var itemsFromTier = itemsFromRarity.Where((Item x) => ((int)x.ItemLevel) < itemsAmountAndType.tierMax && ((int)x.ItemLevel) > itemsAmountAndType.tierMin).ToList<Item>();
        // Sorting by a random key shuffles the list, and the seeded state makes that order
        // repeatable.
        itemsFromTier = itemsFromTier.OrderBy((Item x) => UnityEngine.Random.value).ToList<Item>();
        return itemsFromTier.Take(itemsAmountAndType.amount).ToList<Item>();
    }

    public List<Item> loadItems(int currentLevel, int lastQuestComplete)
    {
        var items = new List<Item>();
        foreach (var s in specialItems)
        {
            var item = Singleton<ItemRepository>.Instance.GetItem(s);
            // Names the repository cannot resolve and items already in the inventory are skipped.
            if (item != null && !Singleton<CharacterInventory>.Instance.HasItem(item))
            {
                items.Add(item);
            }

        }
        foreach (var i in criterias)
        {
            items.AddRange(getItemsFromAmountAndType(i, currentLevel, lastQuestComplete));
        }

        // Specials come first, so they fill the maxItems slots before criteria picks; duplicates
        // across criteria are not removed here.
        return items.Take(maxItems).ToList<Item>();
    }

}
