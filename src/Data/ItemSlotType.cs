/// <summary>
/// Equipment slot kinds numbered in declared order; BodyArmor aliases Body, so both equal 2.
/// </summary>
public enum ItemSlotType
{
    None,
    Neck,
    Body,
    Legs,
    Feet,
    HandLeft,
    HandRight,
    FingerLeft,
    FingerRight,
    Back,
    Head,
    Delete,
    Glove,
    UsableItem1,
    UsableItem2,
    UsableItem3,
    UsableItem4,
    UsableItem5,
    UsableItem,
    BodyArmor = Body
}
