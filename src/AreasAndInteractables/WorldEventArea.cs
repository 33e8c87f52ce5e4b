/// <summary>
/// Entering the area gives the Character a world event with the configured id and status, unless
/// one with that id already exists.
/// </summary>
public class WorldEventArea : AreaInteractable
{
    public WorldEventId WorldEventIdToGet;
    public WorldEventStatus WorldEventStatus;

    public override void OnEnter()
    {
        if (!Singleton<Character>.Instance.HasWorldEvent(WorldEventIdToGet))
        {
            Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventIdToGet, WorldEventStatus));
        }
    }
}
