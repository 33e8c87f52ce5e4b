/// <summary>
/// Damage types numbered zero to nine, with None set apart at 999.
/// </summary>
public enum DamageType
{
    Blunt,
    Piercing,
    Slashing,
    Magic,
    Dark,
    Fire,
    Lightning,
    Poison,
    Bleed,
    Special,
    None=999
}
