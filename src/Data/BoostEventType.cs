/// <summary>
/// Boost event kinds, with None as zero followed by six boosts.
/// </summary>
public enum BoostEventType
{
    None,
    Xp,
    Gold,
    ChestSmall,
    ChestMedium,
    ChestBig,
    BloodStones,
}
