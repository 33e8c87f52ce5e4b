/// <summary>
/// One shop stock entry: item count, tier range, rarity and item types.
/// </summary>
[System.Serializable]
public struct ShopItemsAmountAndType
{
    public int Amount;

    public int TierMin;

    public int TierMax;

    public ItemRarity Rarity;

    public PrimaryType PrimaryType;

    public WeaponType WeaponType;
}
