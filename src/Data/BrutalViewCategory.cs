/// <summary>
/// Brutal view categories: None, Daily, Guard and Reset, zero to three.
/// </summary>
public enum BrutalViewCategory
{
    None,
    Daily,
    Guard,
    Reset
}
