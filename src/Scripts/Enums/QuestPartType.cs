/// <summary>
/// Quest part kinds; None is 0, the default for an unset field.
/// </summary>
public enum QuestPartType
{
    None = 0,
    KillQuest = 1,
    TalkQuest = 2,
    TravelQuest = 3,
    GatherInformationQuest = 4,
    EventQuest = 5,
    PillarQuest = 6
}
