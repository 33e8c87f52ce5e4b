/// <summary>
/// Character presets: None, NewGameWithoutIntro and FinishedAvan, zero to two.
/// </summary>
public enum CharacterPreset
{
    None,
    NewGameWithoutIntro,
    FinishedAvan,
}
