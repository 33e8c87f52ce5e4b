/// <summary>
/// Barrel ad progress: not seen, seen, then reward received.
/// </summary>
public enum BarrelAdState
{
    NotSeen,
    Seen,
    RewardReceived
}
