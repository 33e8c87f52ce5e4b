/// <summary>
/// Fight outcomes: victory, loss, and a flee that succeeded or failed.
/// </summary>
public enum FightResult
{
    Victory,
    Lose,
    FleeSucceed,
    FleeFailed
}
