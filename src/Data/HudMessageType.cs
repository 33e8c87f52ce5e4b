/// <summary>
/// HUD message kinds, None as zero, followed by twelve message types.
/// </summary>
public enum HudMessageType
{
    None,
    Quest,
    EnterCity,
    LevelUp,
    NewAbility,
    MapUpdated,
    Death,
    Chest,
    Achievment,
    Treasure,
    GainedItem,
    DailyBrutal,
    GodOfBrutal
}
