/*
 * Pairs a world event id, stored as an ObscuredInt, with its status.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class WorldEvent
{
    public WorldEvent(WorldEventId id, WorldEventStatus status)
    {
        Id = (int) id;
        Status = status;
    }

    public ObscuredInt Id { get; set; }
    public WorldEventStatus Status;
}
