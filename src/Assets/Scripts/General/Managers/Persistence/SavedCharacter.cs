/// <summary>
/// Stores one saved character as a save counter plus its raw serialized bytes.
/// </summary>
[System.Serializable]
public class SavedCharacter
{
    public int SaveCount;
    public byte[] data;
}
