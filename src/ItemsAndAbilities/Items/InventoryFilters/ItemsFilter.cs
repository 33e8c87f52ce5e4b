/*
 * Search criteria for ItemRepository. A null or empty Name and an ItemType of None are ignored,
 * and InHand only narrows HandHeld searches to that hand or to two-handed items.
 */
using UnityEngine;

public class ItemsFilter {

    public ItemsFilter()
    {
    }


    public ItemsFilter(PrimaryType primaryType)
    {
        this.ItemType = primaryType;
    }

    public ItemsFilter(PrimaryType primaryType, HeldInHand inHand)
    {
        this.ItemType = primaryType;
        this.InHand = inHand;
    }

    public string Name { get; set; }
    public PrimaryType ItemType { get; set; }
    public HeldInHand InHand { get; set; }
}
