// The starting state picked for a new character on the creation screen's (hidden) preset panel.
public static class CharacterPresetHandler
{
	public static CharacterPreset Current { get; private set; }

	public static void SetCurrent(CharacterPreset preset)
	{
		Current = preset;
	}
}
