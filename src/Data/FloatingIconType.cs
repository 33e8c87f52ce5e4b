/// <summary>
/// Five floating icon kinds, from Weapon, zero, to Anvil, four.
/// </summary>
public enum FloatingIconType
{
    Weapon,
    Potion,
    Heal,
    Reset,
    Anvil,
}
