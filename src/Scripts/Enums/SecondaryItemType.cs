/// <summary>
/// Secondary item slots; None is 0 and therefore the default value.
/// </summary>
public enum SecondaryItemType
{
    None = 0,
    Wings = 1,
    Cape = 2
}
