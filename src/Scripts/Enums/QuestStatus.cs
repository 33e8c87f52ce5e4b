/// <summary>
/// Quest progress states numbered 0 to 2, with NotStarted as the default.
/// </summary>
public enum QuestStatus
{
    NotStarted = 0,
    Active = 1,
    Finished = 2
}
