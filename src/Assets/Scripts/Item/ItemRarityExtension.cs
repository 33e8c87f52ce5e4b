/*
 * Maps each item rarity to a bracketed hex color tag string and to a matching Unity Color, and
 * builds an item's colored rarity caption from its quality text, rarity and type description. The
 * string table and the Color32 table hold the same RGB values for each rarity, so the two must be
 * edited together.
 */
using UnityEngine;

public static class ItemRarityExtension {



    /// <summary>
    /// None, Common and any unlisted value share one tag. GetRarityName appends "[-]" after the
    /// text that follows the tag.
    /// </summary>
    public static string GetColorString(this ItemRarity itemRarity)
    {
        switch (itemRarity)
        {
            case ItemRarity.None:
                return "[E5E5E5]";
            case ItemRarity.Common:
                return "[E5E5E5]";
            case ItemRarity.Rare:
                return "[356A4C]";
            case ItemRarity.Unique:
                return "[A22E3C]";
            case ItemRarity.Legendary:
                return "[3B6592]";
            case ItemRarity.Mythic:
                return "[E9811F]";
            case ItemRarity.Set:
                return "[0c0c0c]";
            default:
                return "[E5E5E5]";


        }
    }

    /// <summary>
    /// Each Color32 repeats the hex digits returned by GetColorString, with full alpha. The Set
    /// entry is written in decimal, and 12 equals 0x0c.
    /// </summary>
    public static Color GetColor(this ItemRarity itemRarity)
    {

        switch (itemRarity)
        {
            case ItemRarity.None:
                return new Color32(0xE5, 0xE5, 0xE5, 0xff);
            case ItemRarity.Common:
                return new Color32(0xE5, 0xE5, 0xE5, 0xff);
            case ItemRarity.Rare:
                return new Color32(0x35, 0x6A, 0x4C, 0xff);
            case ItemRarity.Unique:
                return new Color32(0xA2, 0x2E, 0x3C, 0xff);
            case ItemRarity.Legendary:
                return new Color32(0x3B, 0x65, 0x92, 0xff);
            case ItemRarity.Mythic:
                return new Color32(0xE9, 0x81, 0x1F, 0xff);
            case ItemRarity.Set:
                return new Color32(12, 12, 12, 0xff);
            default:
                return new Color32(0xE5, 0xE5, 0xE5, 0xff);
        }
    }

    /// <summary>
    /// Builds quality text, then a space, then either the type description alone for Common items,
    /// or the rarity tag, rarity enum name, type description and "[-]". A Basic-quality Rare item
    /// gives " [356A4C]Rare " plus the type description plus "[-]". The leading space stays even
    /// when no quality text is added.
    /// </summary>
    public static string GetRarityName(this Item item)
    {
        string name = string.Empty;
        if (item.Quality != ItemQuality.Basic)
        {
            name = item.Quality.GetColor();
        }
        if (item.Rarity == ItemRarity.Common)
        {
            return name + " " + item.GetTypeDescrition();
        }
        return name + " " + item.Rarity.GetColorString() + item.Rarity + " " + item.GetTypeDescrition() + "[-]";
    }
}
