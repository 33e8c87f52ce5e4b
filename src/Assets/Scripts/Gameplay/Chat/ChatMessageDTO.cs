using System;

public class ChatMessageDTO
{
    public string messageID;
    public string playerName;
    public string message;
    public DateTime timestamp;
    public int skullIndex;
    public string playerTitle;
    public bool hasPVPCharJsonData;
    public SupportType supporterType;
}
