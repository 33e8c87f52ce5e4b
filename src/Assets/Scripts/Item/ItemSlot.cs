/*
 * Pairs an equipment slot type with the item equipped in it, which stays null unless one is given.
 */
using UnityEngine;

public class ItemSlot
{

    public ItemSlot(ItemSlotType type)
    {
        Type = type;
    }

    public ItemSlot(Item i, ItemSlotType type)
    {
        EquipedItem = i;
        Type = type;
    }

    public ItemSlotType Type { get; set; }
    public Item EquipedItem { get; set; }
}
