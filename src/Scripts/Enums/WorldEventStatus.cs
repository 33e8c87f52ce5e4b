/// <summary>
/// Event answers; None is 0, the default, and is distinct from an explicit No.
/// </summary>
public enum WorldEventStatus
{
    None,
    No,
    Yes,
    Maybe
}
