/*
 * Holds one equipment set's ID, name, size and bonuses, and applies or lists every bonus whose
 * required count of equipped set pieces is met.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class ItemSet
{

    public ObscuredInt ItemSetID;
    public ObscuredString ItemSetName;
    public ObscuredInt TotalItemsInSet;
    public List<ItemBonus> ItemBonuses = new List<ItemBonus>();

    public ItemSet()
    {

    }

    /// <summary>
    /// Bonuses stack: with three pieces equipped, every bonus requiring three or fewer is applied,
    /// in list order.
    /// </summary>
    public void ApplySetBonuses(PlayerData playerData, int numberOfEquippedItemsInSet)
    {
        foreach (var bonus in ItemBonuses)
        {
            if (bonus.RequiredNumberOfSetItemsForBonus <= numberOfEquippedItemsInSet)
            {
                bonus.ApplyBonus(playerData);
            }
        }
    }

    public List<ItemBonus> GetSetBonusesThatMeetRequirement(int numberOfEquippedItemsInSet)
    {
        return ItemBonuses.Where(x => x.RequiredNumberOfSetItemsForBonus <= numberOfEquippedItemsInSet).ToList();
    }

}
