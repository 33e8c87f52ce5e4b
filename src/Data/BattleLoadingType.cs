/// <summary>
/// Battle loading kinds: None, Normal or Brutal, numbered zero to two.
/// </summary>
public enum BattleLoadingType
{
    None,
    Normal,
    Brutal
}
