/// <summary>
/// Ability categories, where Mind and Ability both alias Control, value zero.
/// </summary>
public enum AbilityType
{
    Control,
    Instinct,
    Might,
    Mind = Control,
    Ability = Control
}
