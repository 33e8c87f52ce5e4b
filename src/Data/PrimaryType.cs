/// <summary>
/// Item primary types with explicit values, None at 0 through WingsArmor at 11.
/// </summary>
public enum PrimaryType 
{
    None = 0,
    ChestArmor = 1,
    LegArmor = 2,
    FeetArmor = 3,
    BackArmor = 4,
    HandHeld = 5,
    Ring = 6,
    Necklace= 7,
    HeadArmor = 8,
    GloveArmor = 9,
    UsableItem = 10,
    WingsArmor = 11
}
