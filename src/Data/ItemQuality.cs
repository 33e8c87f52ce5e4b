/// <summary>
/// Item quality tiers; Normal, None, NONE and Unset all alias Basic, zero.
/// </summary>
public enum ItemQuality
{
    Basic,
    Improved,
    Superior,
    Pristine,
    Normal = Basic,
    None = Basic,
    NONE = Basic,
    Unset = Basic
}
