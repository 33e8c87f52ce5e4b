//What the title screen shows of a saved character, read from its save
public class ProfileBasicData
{
    public string profileID;
    public string playerName;
    public int lvl;
    public LineageEnum lineage;
    public bool finishedGame;
    public int ResetCount;
    public int SaveCount;
}
