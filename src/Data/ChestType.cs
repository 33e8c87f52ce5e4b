/// <summary>
/// Five chest sizes ordered from VerySmall, zero, to Huge, four.
/// </summary>
public enum ChestType
{
    VerySmall,
    Small,
    Medium,
    Big,
    Huge
}
