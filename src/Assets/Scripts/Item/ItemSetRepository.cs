/*
 * Builds the fixed catalogue of equipment sets and their bonuses. It links item sources in
 * ItemRepository to those sets by writing each source's ItemSetID. SetUpSetItemRepository must run
 * once ItemRepository can return those sources, and before GetItemSetByID is used, because
 * ItemSets stays null until then. Lookups use the numeric ItemSetID, which must match the IDs
 * written onto the items.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ItemSetRepository : Singleton<ItemSetRepository>
{

    public List<ItemSet> ItemSets;

    public ItemSetRepository()
    {

    }

    /// <summary>
    /// Each call replaces ItemSets with a new list, so repeated calls rebuild the catalogue rather
    /// than append to it. The ItemSetID writes on item sources are repeated with the same values.
    /// </summary>
    public void SetUpSetItemRepository()
    {
        ItemSet itemSet = null;
        ItemSets = new List<ItemSet>();

        #region Item Set Definitions

        itemSet = new ItemSet
        {
            ItemSetID = 1,
            ItemSetName = "Defenders Set",
            TotalItemsInSet = 4,
        };

        // SetRequiredNumberOfSetItemsForBonus returns the bonus, so it can be added in one
        // expression. Here health needs two pieces and crit chance needs all four.
        itemSet.ItemBonuses.Add(new ItemBonusMaxHealth(5).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusCritChance(5).SetRequiredNumberOfSetItemsForBonus(4));
        ItemSets.Add(itemSet);


        // Sets 1 and 2 assign no item sources in this method, so no items are linked to them from
        // here.
        itemSet = new ItemSet
        {
            ItemSetID = 2,
            ItemSetName = "Twin Rings",
            TotalItemsInSet = 2,
        };

        itemSet.ItemBonuses.Add(new ItemBonusMaxHealth(10).SetRequiredNumberOfSetItemsForBonus(2));
        ItemSets.Add(itemSet);


        itemSet = new ItemSet
        {
            ItemSetID = 3,
            ItemSetName = "Daaths Sword Set",
            TotalItemsInSet = 2,
        };

        itemSet.ItemBonuses.Add(new ItemBonusSlashingDamage(35).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusDodgeChance(35).SetRequiredNumberOfSetItemsForBonus(2));
        // The GetItemSource result is dereferenced directly, so each listed source ID must exist
        // in ItemRepository or setup throws.
        Singleton<ItemRepository>.Instance.GetItemSource(353).ItemSetID = 3;
        Singleton<ItemRepository>.Instance.GetItemSource(354).ItemSetID = 3;
        ItemSets.Add(itemSet);


        itemSet = new ItemSet
        {
            ItemSetID = 4,
            ItemSetName = "Ultra Defenders Set",
            TotalItemsInSet = 2,
        };

        itemSet.ItemBonuses.Add(new ItemBonusMaxHealth(30).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusMaxFocus(30).SetRequiredNumberOfSetItemsForBonus(2));
        Singleton<ItemRepository>.Instance.GetItemSource(319).ItemSetID = 4;
        Singleton<ItemRepository>.Instance.GetItemSource(328).ItemSetID = 4;
        ItemSets.Add(itemSet);


        itemSet = new ItemSet
        {
            ItemSetID = 5,
            ItemSetName = "Dequans Set",
            TotalItemsInSet = 3,
        };

        // Two pieces grant crit chance, and the third piece adds crit damage.
        itemSet.ItemBonuses.Add(new ItemBonusCritChance(35).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusCritDamage(35).SetRequiredNumberOfSetItemsForBonus(3));
        Singleton<ItemRepository>.Instance.GetItemSource(294).ItemSetID = 5;
        Singleton<ItemRepository>.Instance.GetItemSource(233).ItemSetID = 5;
        Singleton<ItemRepository>.Instance.GetItemSource(244).ItemSetID = 5;
        ItemSets.Add(itemSet);

        itemSet = new ItemSet
        {
            ItemSetID = 6,
            ItemSetName = "Invisible Blood Set",
            TotalItemsInSet = 2,
        };

        // Both bonuses unlock together at two pieces, which is also this set's full size.
        itemSet.ItemBonuses.Add(new ItemBonusDodgeChance(25).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusEquipmentMaxWeight(25).SetRequiredNumberOfSetItemsForBonus(2));
        Singleton<ItemRepository>.Instance.GetItemSource(249).ItemSetID = 6;
        Singleton<ItemRepository>.Instance.GetItemSource(213).ItemSetID = 6;
        ItemSets.Add(itemSet);

        itemSet = new ItemSet
        {
            ItemSetID = 7,
            ItemSetName = "Lifehunters Set",
            TotalItemsInSet = 2,
        };

        itemSet.ItemBonuses.Add(new ItemBonusMaxHealth(30).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusBlockChance(10).SetRequiredNumberOfSetItemsForBonus(2));
        Singleton<ItemRepository>.Instance.GetItemSource(300).ItemSetID = 7;
        Singleton<ItemRepository>.Instance.GetItemSource(326).ItemSetID = 7;
        ItemSets.Add(itemSet);

        #endregion
    }


    /// <summary>
    /// Returns the first set whose ItemSetID equals id, or null when none matches.
    /// </summary>
    public ItemSet GetItemSetByID(int id)
    {
        return ItemSets.Find(x => (int)x.ItemSetID == id);
    }
}
