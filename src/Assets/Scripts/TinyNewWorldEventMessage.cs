using TinyMessenger;

// Sent when the character gains a world event.
public class TinyNewWorldEventMessage : TinyMessageBase
{
	public TinyNewWorldEventMessage(WorldEvent worldEvent) : base(null)
	{
		WorldEvent = worldEvent;
	}

	public WorldEvent WorldEvent { get; private set; }
}
