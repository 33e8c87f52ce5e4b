/// <summary>
/// Item rarities numbered zero to five, with None set apart at 10.
/// </summary>
public enum ItemRarity
{
    Common,
    Rare,
    Unique,
    Legendary,
    Set,
    Mythic,
	None=10
}
