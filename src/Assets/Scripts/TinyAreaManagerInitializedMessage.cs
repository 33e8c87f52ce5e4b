using TinyMessenger;

// Sent when the area manager has waited for the first world parts around the character to load.
public class TinyAreaManagerInitializedMessage : TinyMessageBase
{
	public TinyAreaManagerInitializedMessage() : base(null)
	{
	}
}
