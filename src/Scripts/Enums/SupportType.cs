/// <summary>
/// Support tiers numbered 0 to 3; BASIC is an alias sharing None's value 0.
/// </summary>
public enum SupportType
{
    None,
    Supporter,
    Patron,
    Guardian,
    BASIC = None,
}
