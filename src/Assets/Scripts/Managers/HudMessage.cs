using CodeStage.AntiCheat.ObscuredTypes;

// One message for the HUD's message box, with the gold, XP and dark shards it tells of.
public class HudMessage
{
	public string Message = string.Empty;
	public HudMessageType MessageType;
	public ObscuredInt goldData;
	public ObscuredInt xpData;
	public ObscuredInt Darkshards;
}
