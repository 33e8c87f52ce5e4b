/// <summary>
/// Progress identifiers with explicit values starting at 1, so the default value 0 names no member.
/// </summary>
public enum WorldProgressId
{
    AbyssReincarnate = 1,
    BrutalReset = 2
}
