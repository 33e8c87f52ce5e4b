/// <summary>
/// Holds a compact summary of a PVP character: identity, level, rank, gear level and win/loss
/// counts. It can be built from a live Character or filled by JSON deserialization in PVPMatch.
/// </summary>
[System.Serializable]
public class PVPCharData
{
    public string _id;

    public int level;

    public string onlineName;

    public string characterName;

    public int pvpRank;

    public int totalGearLevel;

    public int wins;

    public int losses;

    /// <summary>
    /// Copies only the online name, character name, level and equipped item level from the
    /// character; _id, pvpRank, wins and losses stay at their defaults here.
    /// </summary>
    public static PVPCharData fromCharacter(Character character)
    {
        return new PVPCharData
        {
            onlineName = character.MPName,
            characterName = character.Name,
            level = character.Level,
            totalGearLevel = character.characterEquipment.GetEquippedItemLevel()
        };
    }
}
