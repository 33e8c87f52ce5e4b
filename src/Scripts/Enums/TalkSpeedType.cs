/// <summary>
/// Talk speeds with Normal as 0 and the default; the rest run slowest to fastest from 1 to 4.
/// </summary>
public enum TalkSpeedType
{
    Normal,
    VerySlow,
    Slow,
    Fast,
    VeryFast
}
