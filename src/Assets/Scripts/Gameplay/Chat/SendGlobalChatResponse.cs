/// <summary>
/// Holds the result of sending a global chat message; the constructor sets only success, leaving
/// the id, timestamp and DTO at their defaults.
/// </summary>
public class SendGlobalChatResponse
{
    public bool success;
    public string messageID;
    public long timestamp;
    public ChatMessageDTO chatMessageDTO;

    public SendGlobalChatResponse(bool success)
    {
        this.success = success;
    }
}
