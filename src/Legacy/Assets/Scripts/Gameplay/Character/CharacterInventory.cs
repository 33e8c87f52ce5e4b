/*
 * Keeps the character's items in one static list shared by every instance; equipped items stay in
 * that list while CharacterEquipment points at the same objects. Usable items are limited by
 * PotionCapacity and all other items by a fixed 20 unequipped entries. Buying, selling and
 * removing edit this list and call CharacterEquipment to unequip, Character for gold and Analytics
 * for tracking. Saving walks the list in order, and loading rebuilds it from repository lookups,
 * equipping each item before adding it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using C = GameConstants;

public class CharacterInventory : Singleton<CharacterInventory>
{
    /// <summary>
    /// Static, so every instance shares one list; it holds equipped and unequipped items alike.
    /// </summary>
    private static List<Item> items = new List<Item>();

    private static List<Item> OverFlowItems = new List<Item>();

    public CharacterInventory()
    {
    }

    public ObscuredInt Capacity
    {
        get { return 20; }
    }

    public ObscuredInt PotionCapacity
    {
        // Four plus the rounded Backpacker modifier; e.g. a modifier rounding to 2 allows six
        // usable items.
        get { return 4 + Singleton<Character>.Instance.skillManager.GetSkillModiferRounded(SkillId.Backpacker); }
    }

    //Returns false if no room
    public bool TryAddItem(Item i)
    {
        if (i == null)
        {
            return false;
        }

        if (i.PrimaryType == PrimaryType.UsableItem)
        {
            // Counts every usable item in the list, equipped or not; e.g. with capacity 4 and four
            // usable items held, a fifth is refused.
            if (PotionCapacity > items.Where(x => x.PrimaryType == PrimaryType.UsableItem).Count())
            {
                // A usable item not yet equipped goes to the first free usable slot; if all five
                // are full it is still added, only unequipped.
                if (!Character.Instance.characterEquipment.IsEquiped(i))
                {
                    Character.Instance.characterEquipment.EquipUsableItem(i as UsableItem);
                }
                items.Add(i);
                return true;
            }
            return false;
        }
        if (HasRoomInInventory())
        {
            items.Add(i);
            return true;
        }

        return false;
    }

    internal bool HasRoomInInventory()
    {
        // Equipped items and items placed past slot 20 are filtered out below, so they never use
        // up room here.
        return Capacity > GetNonEquippedItemsInInventory().Count();
    }

    public List<Item> GetNonEquippedItemsInInventory()
    {
        return items.Where(x => !Singleton<Character>.Instance.characterEquipment.IsEquiped(x) && x.InventorySlotPlace < Capacity + 1).ToList();
    }

    public void RemoveItem(Item i)
    {
        if (HasItem(i))
        {
            if (Singleton<Character>.Instance.characterEquipment.IsEquiped(i))
            {
                Singleton<Character>.Instance.characterEquipment.DeEquipItem(i);
            }
            items.Remove(i);
        }
    }

    public bool HasItem(Item i)
    {
        return items.Contains(i);
    }

    public bool HasItemWithId(int id)
    {
        return items.Any(x => x.ID == id);
    }

    public bool HasItemType(int id, int count)
    {
        return items.Where(x => x.ID == id).Count() >= count;
    }

    public void RemoveItemOfType(int id, int count)
    {
        // Takes the first count matches in list order, and removes all matches when fewer exist;
        // equipped ones are unequipped first so no slot keeps a removed item.
        List<Item> itemsToRemove = items.Where(x => x.ID == id).Take(count).ToList();
        foreach (Item x in itemsToRemove)
        {
            //Remove from equip slot
            if (Singleton<Character>.Instance.characterEquipment.IsEquiped(x))
            {
                Singleton<Character>.Instance.characterEquipment.DeEquipItem(x);
            }
        }

        //Remove from inventory
        items.RemoveAll(x => itemsToRemove.Contains(x));
    }

    public void RemoveFromUsableItemSlot(int index)
    {
        ItemSlot slot = Singleton<Character>.Instance.characterEquipment.GetUsableItemSlot(index);
        // Index must be 0 to 4, or the slot is null and this throws; the item leaves the list and
        // the slot together.
        items.Remove(slot.EquipedItem);
        slot.EquipedItem = null;
    }

    public List<Item> GetItems()
    {
        // Returns the live list, so changes made by callers alter the inventory directly.
        return items;
    }

    public bool TryBuyItem(Item item)
    {
        // Gold is deducted only after the item fits; an unaffordable item returns false with no
        // popup, while a full inventory shows a popup that hides itself on confirm.
        if (Character.Instance.CanAfford(item.Cost))
        {
            if(TryAddItem(item))
            {
                MasterAudio.PlaySoundAndForget("coin-buy");
                Character.Instance.AddGold(-item.Cost);
                Analytics.Instance.trackGold(-item.Cost, Analytics.TYPE_SHOP, item.ID);
                return true;
            } else {
                ConfirmPopUp tempPopUp = new ConfirmPopUp();
                tempPopUp.text = "Not enough space in inventory!";
                tempPopUp.OnConfirm = () => {
                    ViewManager.Instance.HideView(ViewType.ConfirmPopUp);
                };
                ViewManager.Instance.ActivateView(ViewType.ConfirmPopUp, tempPopUp);
                return false;
            }
        }
        return false;
    }

    public void SellItem(Item item)
    {
        if (items.Contains(item))
        {
            MasterAudio.PlaySoundAndForget("coin-sell");
            items.Remove(item);
            // The sell value is credited to gold and tracked as a positive amount.
            Character.Instance.AddGold(item.GetSellValue());
            Analytics.Instance.trackGold(item.GetSellValue(), Analytics.TYPE_SHOP, item.ID);
        }
        else
        {
            H.print("Trying to sell an item you don't have");
        }
    }

    public float GetAllItemWeight()
    {
        float itemWeight = 0.0f;
        // Includes equipped items, since they stay in the list.
        foreach (Item i in items)
        {
            itemWeight += i.Weight;
        }
        return itemWeight;
    }

    public List<Item> GetNotEquippedItems()
    {
        List<Item> notEquipedItems = new List<Item>();
        foreach (Item i in items)
        {
            if (!Singleton<Character>.Instance.characterEquipment.IsEquiped(i))
            {
                notEquipedItems.Add(i);
            }
        }
        return notEquipedItems;
    }

    public void SetOverFlowItems(List<Item> items)
    {
        // Keeps the caller's list by reference, so ResetOpenWithTooManyItems clears that same
        // list.
        OverFlowItems = items;
    }

    public List<Item> GetOpenWithTooManyItems()
    {
        return OverFlowItems;
    }

    public void ResetOpenWithTooManyItems()
    {
        OverFlowItems.Clear();
    }

    public List<PersistenceItem> GetDataAsPersistenceItems()
    {
        List<PersistenceItem> pItems = new List<PersistenceItem>();
        int slot = 0;
        foreach (Item i in items)
        {
            // Each item is given its list position, counting from 0.
            pItems.Add(new PersistenceItem(i, slot));
            ++slot;
        }
        return pItems;
    }

    internal void LoadItems(List<PersistenceItem> characterItems)
    {
        foreach (PersistenceItem pitem in characterItems)
        {
            Item item = ItemRepository.Instance.GetItem(pitem.Id);
            // A nonzero equipiedSlot is an ItemSlotType number; equipping before TryAddItem keeps
            // a usable item in its saved slot instead of the first free one.
            if (pitem.equipiedSlot != 0)
            {
                Singleton<Character>.Instance.characterEquipment.EquipItem(item, (ItemSlotType)pitem.equipiedSlot);
            }

            // Set before adding, so the capacity filter sees the saved place.
            item.InventorySlotPlace = pitem.InventorySlotPlace;
            TryAddItem(item);
            ItemQuality quality = (ItemQuality)pitem.Quality;
            // Upgrades are applied whether or not TryAddItem accepted the item.
            item.SetItemUpgrades(pitem.bloodStones, quality);
        }
    }
}
