/*
 * Holds a character's worn gear as sixteen item slots and five cosmetic slots, all created in the
 * constructor, and finds a slot by its type for most lookups. Items are equipped by reference and
 * found again by equality, so one Item object ties a slot here to an entry in CharacterInventory.
 * Totals such as armor, resistance, weight, item level and bonuses are recomputed on each call by
 * walking the slots. Cosmetic slots store only an id and are resolved through CosmeticManager on
 * demand. Several methods flatten slots into int-keyed dictionaries for saving and loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterEquipment
{
    /// <summary>
    /// Lookups take the first slot of a matching type, so a type added twice would leave its second
    /// slot unreachable by type.
    /// </summary>
    private List<ItemSlot> slots = new List<ItemSlot>();
    /// <summary>
    /// Each cosmetic slot stores only an id, and 0 marks it empty, as DeEquipCosmetic and
    /// GetEquipedCosmeticItem both rely on.
    /// </summary>
    private List<CosmeticSlot> cosmeticSlots = new List<CosmeticSlot>();

    public ChestArmor skinChest;
    public FeetArmor skinFeet;
    public LegArmor skinLegs;

    public CharacterEquipment()
    {
        slots.Add(new ItemSlot(ItemSlotType.Neck));
        slots.Add(new ItemSlot(ItemSlotType.Body));
        slots.Add(new ItemSlot(ItemSlotType.Feet));
        slots.Add(new ItemSlot(ItemSlotType.Legs));
        slots.Add(new ItemSlot(ItemSlotType.FingerLeft));
        slots.Add(new ItemSlot(ItemSlotType.FingerRight));
        slots.Add(new ItemSlot(ItemSlotType.HandLeft));
        slots.Add(new ItemSlot(ItemSlotType.HandRight));
        slots.Add(new ItemSlot(ItemSlotType.Back));
        slots.Add(new ItemSlot(ItemSlotType.Head));
        slots.Add(new ItemSlot(ItemSlotType.Glove));
        slots.Add(new ItemSlot(ItemSlotType.UsableItem1));
        slots.Add(new ItemSlot(ItemSlotType.UsableItem2));
        slots.Add(new ItemSlot(ItemSlotType.UsableItem3));
        slots.Add(new ItemSlot(ItemSlotType.UsableItem4));
        slots.Add(new ItemSlot(ItemSlotType.UsableItem5));

        cosmeticSlots.Add(new CosmeticSlot(CosmeticType.HairStyle));
        cosmeticSlots.Add(new CosmeticSlot(CosmeticType.Helmet));
        cosmeticSlots.Add(new CosmeticSlot(CosmeticType.Wings));
        cosmeticSlots.Add(new CosmeticSlot(CosmeticType.FaceTattoos));
        cosmeticSlots.Add(new CosmeticSlot(CosmeticType.Beard));
    }

    /// <summary>
    /// For each entry, the item is fetched from ItemRepository by name, equipped to the given slot
    /// and then offered to the inventory.
    /// </summary>
    public void initFakeEquipment(FakeEquipment[] fakes)
    {
        foreach (FakeEquipment fakeEquipment in fakes)
        {
            AddFakeEquipment(ItemRepository.Instance.GetItem(fakeEquipment.equipmentName), fakeEquipment.itemSlotType);
        }
    }

    private void AddFakeEquipment(Item item, ItemSlotType type)
    {
        // Equipping first makes TryAddItem see a usable item as already equipped, so it stays in
        // this slot instead of taking the first free usable slot; if TryAddItem refuses the item,
        // it stays equipped anyway.
        EquipItem(item, type);
        CharacterInventory.Instance.TryAddItem(item);
    }

    internal void DeEquipCosmetic(CosmeticType currentItem)
    {
        // Unequips by writing the empty id 0; a cosmetic type without a slot makes the lookup null
        // and this throws.
        GetCosmeticSlotFromItemSlotType(currentItem).EquipedId = 0;
    }

    public Item GetEquipedItem(ItemSlotType itemSlot)
    {
        // GetSlotFromItemSlotType returns null for a type with no slot, such as ItemSlotType.None,
        // so this throws instead of returning null.
        return (GetSlotFromItemSlotType(itemSlot).EquipedItem);
    }
    public int GetEquipedCosmeticItemId(CosmeticType cosmeticSlot)
    {
        return GetCosmeticSlotFromItemSlotType(cosmeticSlot).EquipedId;
    }
    public bool HasEquipedCosmeticItemType(CosmeticType cosmeticSlot)
    {
        return GetEquipedCosmeticItem(cosmeticSlot) != null;
    }

    /// <summary>
    /// Only the Wings slot is consulted, so bonuses on other cosmetic types never make this true.
    /// </summary>
    public bool HasCosmeticWithBonus(AbilityId id)
    {
        foreach (CosmeticSlot cs in cosmeticSlots)
        {
            if (cs.Type != CosmeticType.Wings) continue;
            CosmeticItem c = CosmeticManager.Instance.GetCosmetic(cs.EquipedId);
            if (c != null && c.HasBonus(id))
            {
                return true;
            }
        }
        return false;
    }
    public CosmeticItem GetEquipedCosmeticItem(CosmeticType cosmeticSlot)
    {
        int id = GetEquipedCosmeticItemId(cosmeticSlot);
        // Id 0 is the empty marker, so it returns null before any CosmeticManager lookup.
        if (id == 0)
        {
            return null;
        }
        return CosmeticManager.Instance.GetCosmetic(id);
    }

    public bool HasEquipedItemInSlot(ItemSlotType itemSlot)
    {
        return GetEquipedItem(itemSlot) != null;
    }

    public Item GetEquipedItem(PrimaryType primaryType)
    {
        // Goes through ConvertTypeToSlot, so hand-held items read only the right hand and rings
        // only the right finger; unmapped types become None and the slot lookup then fails.
        return (GetSlotFromItemSlotType(ConvertTypeToSlot(primaryType)).EquipedItem);
    }

    public int GetEquippedItemLevel()
    {
        // Sums ItemLevel over every occupied slot, usable slots included; e.g. items of levels 10,
        // 12 and 5 give 27.
        List<Item> equiped = GetAllEquippedItems();
        int equipedGearLevel = 0;
        foreach (Item i in equiped)
        {
            equipedGearLevel += i.ItemLevel;
        }
        return equipedGearLevel;
    }
    public List<Item> GetAllEquippedItems()
    {
        List<Item> equipedItems = new List<Item>();
        foreach (ItemSlot s in slots)
        {
            if (s.EquipedItem != null)
            {
                equipedItems.Add(s.EquipedItem);
            }
        }
        return equipedItems;
    }
    /// <summary>
    /// Maps slot number to item ID; the upgrade and quality methods below use the same keys, so the
    /// three saved maps line up by slot.
    /// </summary>
    public Dictionary<int, int> GetAllEquippedItemsForPersistence()
    {
        List<Item> equipedItems = GetAllEquippedItems();
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (Item i in equipedItems)
        {
            // GetSlotEquipedTo returns the first slot holding this item, so one item object placed
            // in two slots yields the same key twice and Dictionary.Add throws.
            dict.Add((int)GetSlotEquipedTo(i), i.ID);
        }

        return dict;
    }

    public Dictionary<int, int> GetAllUpgradedItemsForPersistence()
    {
        List<Item> equipedItems = GetAllEquippedItems();
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (Item i in equipedItems)
        {
            int slot = (int)GetSlotEquipedTo(i);
            // BloodStones per slot, keyed exactly like the ID map.
            dict.Add(slot, i.BloodStones);
        }

        return dict;
    }

    public Dictionary<int, int> GetAllItemQualityItemsForPersistence()
    {
        List<Item> equipedItems = GetAllEquippedItems();
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (Item i in equipedItems)
        {
            int slot = (int)GetSlotEquipedTo(i);
            dict.Add(slot, (int)i.Quality);
        }

        return dict;
    }
    public Dictionary<int, int> GetAllEquippedCosmeticItemsForPersistence()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (CosmeticSlot cosmeticSlot in cosmeticSlots)
        {
            // Every cosmetic slot is written, empty ones with id 0, so the dictionary always has a
            // key for each of the five slots.
            dict.Add((int)cosmeticSlot.Type, cosmeticSlot.EquipedId);
        }
        return dict;
    }

    /// <summary>
    /// Only slots whose type key is present are overwritten; missing keys keep the current id and
    /// keys with no matching slot are ignored.
    /// </summary>
    public void LoadEquippedCosmetics(Dictionary<int, int> equippedCosmetics)
    {
        foreach (CosmeticSlot cosmeticSlot in cosmeticSlots)
        {
            if (equippedCosmetics.ContainsKey((int)cosmeticSlot.Type))
            {
                cosmeticSlot.EquipedId = equippedCosmetics[(int)cosmeticSlot.Type];
            }
        }
    }

    public List<ItemBonus> GetAllEquippedItemBonuses()
    {
        List<ItemBonus> bonuses = new List<ItemBonus>();
        foreach (ItemSlot equipedSlot in slots.Where(s => s.Type != ItemSlotType.UsableItem1 && s.Type != ItemSlotType.UsableItem2 && s.Type != ItemSlotType.UsableItem3 && s.Type != ItemSlotType.UsableItem4 && s.Type != ItemSlotType.UsableItem5)) // Never use the usable items, they give 0 bonus
        {
            if (equipedSlot.EquipedItem != null)
            {
                // Bonuses from each occupied slot are appended in slot order without merging.
                bonuses.AddRange(equipedSlot.EquipedItem.Bonuses);
            }
        }

        // Set counting uses every equipped item, usable slots included, adding one entry per
        // Set-rarity item holding its decrypted set ID.
        List<int> allEquippedUniqueSetItems = GetAllEquippedItems().Where(x => x.Rarity == ItemRarity.Set).Select(x => x.ItemSetID.GetDecrypted()).ToList();

        List<int> uniqueSetItemIDs = allEquippedUniqueSetItems.Distinct().ToList();
        foreach (int uniqueSetItemID in uniqueSetItemIDs)
        {
            ItemSet itemSet = ItemSetRepository.Instance.GetItemSetByID(uniqueSetItemID);
            // Each distinct set is asked for the bonuses its piece count unlocks; e.g. set IDs [7,
            // 7, 3] call GetSetBonusesThatMeetRequirement(2) for set 7 and (1) for set 3.
            bonuses.AddRange(itemSet.GetSetBonusesThatMeetRequirement(allEquippedUniqueSetItems.Where(x => x == uniqueSetItemID).Count()));
        }

        return bonuses;
    }

    public ItemSlotType GetSlotEquipedTo(Item item)
    {
        // Searches slots in constructor order and returns None when the item is not equipped.
        ItemSlot s = slots.FirstOrDefault(x => x.EquipedItem == item);
        if (s == null) { return ItemSlotType.None; }
        return s.Type;
    }

    public int GetAmountOfEquippedQuality(ItemQuality quality)
    {
        int amount = 0;
        foreach (ItemSlot s in slots)
        {
            if (s.Type.IsUsuableItemSlot() || s.Type == ItemSlotType.Head) continue;
            // Usable slots and the head are skipped; an empty slot counts as quality 0, so asking
            // for quality 0 with nothing worn counts every remaining slot.
            if (s.EquipedItem == null && quality == 0) { amount++; }
            else if (s.EquipedItem != null && s.EquipedItem.Quality == quality) { amount++; }
        }
        return amount;
    }

    public ItemQuality GetLowestQuality()
    {
        // Starts from Pristine and lowers it by enum order, skipping usable slots and the head.
        ItemQuality lowestQuality = ItemQuality.Pristine;
        foreach (ItemSlot s in slots)
        {
            if (s.Type.IsUsuableItemSlot() || s.Type == ItemSlotType.Head) continue;
            // Any empty slot or quality-0 item returns Basic at once, without looking at the
            // remaining slots.
            if (s.EquipedItem == null || s.EquipedItem.Quality == 0) { return ItemQuality.Basic; }
            if (s.EquipedItem.Quality < lowestQuality)
            {
                lowestQuality = s.EquipedItem.Quality;
            }
        }

        return lowestQuality;
    }

    private HandHeld GetWeaponRightHand()
    {
        // Direct cast: an empty hand gives null, but a non-HandHeld item there throws
        // InvalidCastException.
        return (HandHeld)GetEquipedItem(ItemSlotType.HandRight);
    }

    private HandHeld GetWeaponLeftHand()
    {
        return (HandHeld)GetEquipedItem(ItemSlotType.HandLeft);
    }

    public bool HasAnythingEquipped(ItemSlotType where)
    {
        return GetEquipedItem(where) != null;
    }

    public bool HasAnythingEquipped(PrimaryType where)
    {
        // Hands and rings each have two slots, so either side counts; every other type goes
        // through ConvertTypeToSlot.
        if (where == PrimaryType.HandHeld)
        {
            return GetEquipedItem(ItemSlotType.HandLeft) != null || GetEquipedItem(ItemSlotType.HandRight) != null;
        }
        if (where == PrimaryType.Ring)
        {
            return GetEquipedItem(ItemSlotType.FingerLeft) != null || GetEquipedItem(ItemSlotType.FingerRight) != null;
        }
        return GetEquipedItem(where) != null;
    }

    public float GetTotalArmorPercentage()
    {
        // Points divided by 100, e.g. 250 armor points give 2.5.
        return ((float)GetTotalArmorPoints()) / 100f;
    }

    public int GetTotalArmorPoints()
    {
        int result = 0;
        foreach (ItemSlot s in slots)
        {
            Item i = s.EquipedItem;
            if (i != null)
            {
                // Each item's Armor is converted to int before it is added.
                result += Convert.ToInt32(i.Armor);
            }
        }
        return result;
    }

    public float GetTotalResistancePercentage(Character character, DamageType damageType)
    {
        // The character's own ArmorPoints are added to gear resistance for this damage type;
        // poison and bleed scale that sum by their GameConstants scalar before
        // H.getResistanceFraction, and the result is multiplied by 100.
        int combinedResistances = character.ArmorPoints + GetTotalResistancePoints(damageType);
        if (damageType.Equals(DamageType.Poison))
        {
            return H.getResistanceFraction(combinedResistances * GameConstants.PoisonResistanceScalar) * 100f;
        }
        else if (damageType.Equals(DamageType.Bleed))
        {
            return H.getResistanceFraction(combinedResistances * GameConstants.BleedResistanceScalar) * 100f;
        }
        return H.getResistanceFraction(combinedResistances) * 100f;
    }

    public int GetTotalResistancePoints(DamageType damageType)
    {
        int result = 0;
        foreach (ItemSlot s in slots)
        {
            Item i = s.EquipedItem;
            if (i != null)
            {
                // Only the first Resistance entry of this damage type counts per item, and its
                // Amount is cast to int before summing.
                Resistance r = i.Resistances.FirstOrDefault(x => x.DamageType == damageType);
                if (r != null)
                {
                    result += (int)r.Amount;
                }
            }
        }
        return result;
    }

    public float GetEquippedGearWeight()
    {
        float gearWeight = 0.0f;
        foreach (ItemSlot s in slots)
        {
            Item i = s.EquipedItem;
            if (i != null)
            {
                // Weight of every occupied slot, usable items included.
                gearWeight += i.Weight;
            }
        }
        return gearWeight;
    }

    public void EquipItem(Item item, ItemSlotType itemSlot)
    {
        // Overwrites whatever the slot held without telling the inventory; a type with no slot
        // makes the lookup null and this throws.
        GetSlotFromItemSlotType(itemSlot).EquipedItem = item;
    }

    internal void EquipCosmetic(CosmeticItem currentItem)
    {
        // The slot is chosen by the cosmetic's own Type, so this replaces any id already in that
        // slot.
        GetCosmeticSlotFromItemSlotType(currentItem.Type).EquipedId = currentItem.Id;
    }

    public void EquipUsableItem(UsableItem item)
    {
        // Usable items fill the first free slot from UsableItem1 to UsableItem5; when all five are
        // taken a warning is printed and the item stays unequipped.
        ItemSlotType slot = GetFirstAvailableUsableSlot();
        if (slot == ItemSlotType.None)
        {
            H.print("WARNING, CANT EQUIP POTION!");
            return;
        }
        EquipItem(item, slot);
    }

    private ItemSlotType GetFirstAvailableUsableSlot()
    {

        if (!HasEquipedItemInSlot(ItemSlotType.UsableItem1))
        {
            return ItemSlotType.UsableItem1;
        }
        if (!HasEquipedItemInSlot(ItemSlotType.UsableItem2))
        {
            return ItemSlotType.UsableItem2;
        }
        if (!HasEquipedItemInSlot(ItemSlotType.UsableItem3))
        {
            return ItemSlotType.UsableItem3;
        }
        if (!HasEquipedItemInSlot(ItemSlotType.UsableItem4))
        {
            return ItemSlotType.UsableItem4;
        }
        if (!HasEquipedItemInSlot(ItemSlotType.UsableItem5))
        {
            return ItemSlotType.UsableItem5;
        }

        return ItemSlotType.None;
    }

    /// <summary>
    /// Returns 0 through 4 by usable slot, or null; a null argument matches the first empty usable
    /// slot, because empty slots hold null.
    /// </summary>
    public int? GetUsableItemSlotIndex(Item i)
    {
        if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem1).EquipedItem) return 0;
        if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem2).EquipedItem) return 1;
        if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem3).EquipedItem) return 2;
        if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem4).EquipedItem) return 3;
        if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem5).EquipedItem) return 4;

        return null;
    }

    public void DeEquipItem(Item item)
    {
        // Clears only the first slot holding this item and does nothing when it is not equipped.
        ItemSlot s = slots.Where(x => x.EquipedItem == item).FirstOrDefault();
        if (s != null)
        {
            s.EquipedItem = null;
        }
    }

    /// <summary>
    /// Index 0 through 4 maps to UsableItem1 through UsableItem5; any other index gives null.
    /// </summary>
    public ItemSlot GetUsableItemSlot(int index)
    {
        if (index == 0) { return GetSlotFromItemSlotType(ItemSlotType.UsableItem1); }
        if (index == 1) { return GetSlotFromItemSlotType(ItemSlotType.UsableItem2); }
        if (index == 2) { return GetSlotFromItemSlotType(ItemSlotType.UsableItem3); }
        if (index == 3) { return GetSlotFromItemSlotType(ItemSlotType.UsableItem4); }
        if (index == 4) { return GetSlotFromItemSlotType(ItemSlotType.UsableItem5); }
        return null;
    }

    public bool IsEquiped(Item i)
    {
        if (slots.Any(x => x.EquipedItem == i))
        {
            return true;
        }
        return false;
    }

    private ItemSlot GetSlotFromItemSlotType(ItemSlotType itemSlot)
    {
        return slots.FirstOrDefault(x => x.Type == itemSlot);
    }

    private CosmeticSlot GetCosmeticSlotFromItemSlotType(CosmeticType itemSlot)
    {
        return cosmeticSlots.FirstOrDefault(x => x.Type == itemSlot);
    }

    /// <summary>
    /// HandHeld and Ring map only to the right-side slot, and types not listed give None.
    /// </summary>
    public ItemSlotType ConvertTypeToSlot(PrimaryType primaryType)
    {
        switch (primaryType)
        {
            case PrimaryType.BackArmor:
                return ItemSlotType.Back;

            case PrimaryType.ChestArmor:
                return ItemSlotType.Body;

            case PrimaryType.FeetArmor:
                return ItemSlotType.Feet;

            case PrimaryType.HeadArmor:
                return ItemSlotType.Head;

            case PrimaryType.LegArmor:
                return ItemSlotType.Legs;

            case PrimaryType.HandHeld:
                return ItemSlotType.HandRight;

            case PrimaryType.Necklace:
                return ItemSlotType.Neck;

            case PrimaryType.Ring:
                return ItemSlotType.FingerRight;

            case PrimaryType.GloveArmor:
                return ItemSlotType.Glove;

            case PrimaryType.UsableItem:
                return ItemSlotType.UsableItem1;
        }
        return ItemSlotType.None;
    }

    public string GetRightHandHeldActionsInfo(Character character)
    {
        // Returns the weapon's attack summary, or the fixed text "Hand is empty" when the right
        // hand holds nothing.
        if (HasAnythingEquipped(ItemSlotType.HandRight))
        {
            return ((HandHeld)GetEquipedItem(ItemSlotType.HandRight)).getAttacksSummary(character);
        }
        return "Hand is empty";
    }
    public string GetLeftHandHeldActionsInfo(Character character)
    {
        if (HasAnythingEquipped(ItemSlotType.HandLeft))
        {
            return ((HandHeld)GetEquipedItem(ItemSlotType.HandLeft)).getAttacksSummary(character);
        }
        return "Hand is empty";
    }
}
