/// <summary>
/// Four shop categories, implicitly numbered 0 to 3; weapon is the default.
/// </summary>
public enum ShopCategory
{
    weapon,
    armor,
    potion,
    jewlery
}
