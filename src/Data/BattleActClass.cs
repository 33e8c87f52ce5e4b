/// <summary>
/// Seven battle action classes, numbered zero to six in declared order.
/// </summary>
public enum BattleActClass
{
    Swing,
    Thrust,
    Slam,
    Punch,
    ThrustPoison,
    SwingBleed,
    Throw
}
