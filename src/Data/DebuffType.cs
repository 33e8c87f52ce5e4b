/// <summary>
/// Five debuff targets, from Armor, zero, to Dodge, four.
/// </summary>
public enum DebuffType
{
    Armor,
    MaxHealth,
    MaxFocus,
    FocusRegen,
    Dodge
}
