/// <summary>
/// Battle display modes: None, or PvPHpIncrease as value one.
/// </summary>
public enum BattleDisplayType
{
    None,
    PvPHpIncrease
}
