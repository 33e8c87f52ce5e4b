/*
 * Sets up a newly created character: name, level 1, 25 starting gold and sex, and marks the
 * Vampire world part as its last valid death place. It also adds the three starting items to the
 * inventory and equips them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterStartSettings : MonoBehaviour
{
    public static void SetCharacter(Character character, string name, bool isFemale)
    {
        character.SetName(name);
        character.SetLevel(1);
        // updateUI is false so the UI is not refreshed during creation; the analytics call below
        // must report the same 25.
        character.AddGold(25, updateUI: false);
        Singleton<Analytics>.Instance.trackGold(25, Analytics.TYPE_START);
        character.IsFemale = isFemale;
        character.lastValidDeathPlace = WorldPartId.Vampire;
    }

    /// <summary>
    /// Items 1, 2 and 3 from the repository go into the inventory and are then equipped to the
    /// Body, Legs and Feet slots in that order.
    /// </summary>
    public static void SetStartingItems(CharacterEquipment characterEquipment)
    {
        Item item = Singleton<ItemRepository>.Instance.GetItem(1);
        Item item2 = Singleton<ItemRepository>.Instance.GetItem(2);
        Item item3 = Singleton<ItemRepository>.Instance.GetItem(3);
        Singleton<CharacterInventory>.Instance.TryAddItem(item);
        Singleton<CharacterInventory>.Instance.TryAddItem(item2);
        Singleton<CharacterInventory>.Instance.TryAddItem(item3);
        characterEquipment.EquipItem(item, ItemSlotType.Body);
        characterEquipment.EquipItem(item2, ItemSlotType.Legs);
        characterEquipment.EquipItem(item3, ItemSlotType.Feet);
    }
}
