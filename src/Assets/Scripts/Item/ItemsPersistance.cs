/*
 * Loads every item definition from the encrypted text asset held by GameInitilizer. The text is
 * decrypted with a fixed key and parsed as JSON. Each entry becomes an Item subclass chosen by its
 * ItemType string, then fills itself through LoadFromJson. Entries that fail are logged and
 * skipped, so the returned list can be shorter than the JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemsPersistance
{

    public ItemsPersistance()
    {

    }

    public static List<Item> LoadItems()
    {
        List<Item> list = new List<Item>();
        string s = ObscuredString.EncryptDecrypt(MonoSingleton<GameInitilizer>.Instance.asset.text, "ITEMS_ASSET_KEY_PLACEHOLDER");
        JSONObject itemsJson = new JSONObject(s, -2, false, false);
        int failNum = 0;
        foreach (JSONObject jMon in itemsJson.list)
        {
            Item item = null;
            try
            {
                item = GetItemFromEnum(H.ParseEnum<PrimaryType>(jMon["ItemType"].str));
                item.LoadFromJson(jMon, false);
                list.Add(item);
            }
            catch (System.Exception)
            {
                // failNum counts every entry, not only failures, so the logged number is the
                // failing entry's zero-based position.
                H.print("Failed to set up item " + failNum);
            }
            failNum++;
        }
        return list;
    }


    /// <summary>
    /// Maps a primary type to a new, empty instance. Back armor is always created as a cape, and
    /// types without a branch return null.
    /// </summary>
    private static Item GetItemFromEnum(PrimaryType itemType)
    {
        if (itemType == PrimaryType.ChestArmor)
        {
            return new ChestArmor();
        }
        if (itemType == PrimaryType.BackArmor)
        {
            return new BackArmor(SecondaryItemType.Cape);
        }
        if (itemType == PrimaryType.FeetArmor)
        {
            return new FeetArmor();
        }
        if (itemType == PrimaryType.LegArmor)
        {
            return new LegArmor();
        }
        if (itemType == PrimaryType.Necklace)
        {
            return new Necklace();
        }
        if (itemType == PrimaryType.Ring)
        {
            return new Ring();
        }
        if (itemType == PrimaryType.HandHeld)
        {
            return new HandHeld();
        }
        if (itemType == PrimaryType.HeadArmor)
        {
            return new HeadArmor();
        }
        if (itemType == PrimaryType.GloveArmor)
        {
            return new GloveArmor();
        }
        if (itemType == PrimaryType.UsableItem)
        {
            return new UsableItem();
        }
        return null;
    }
}
