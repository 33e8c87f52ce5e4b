/// <summary>
/// Six levels, Default through Immune, implicitly numbered 0 to 5 in order.
/// </summary>
public enum ResitanceSetter
{
    Default,
    VeryWeak,
    Weak,
    Strong,
    VeryStrong,
    Immune
}
