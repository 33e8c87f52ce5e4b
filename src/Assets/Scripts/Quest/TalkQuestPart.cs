/// <summary>
/// Finishes when a QuestCheck names this part's talker; a talker Id of 0 never matches.
/// </summary>
public class TalkQuestPart : QuestPart
{
	public TalkQuestPart (int id, string description, WorldObjectId talkerId, bool missingMapMarker = false) : base(id, description, missingMapMarker)
	{
		TalkerId = talkerId;
		QuestType = QuestPartType.TalkQuest;
	}

	public WorldObjectId TalkerId { get; set; }

	public override bool CheckIfPlayerFinishedAQuest (QuestCheck questCheck)
	{
		if (questCheck.TalkerId != 0 && questCheck.TalkerId == this.TalkerId) {
			return true;
		}
		return false;
	}
}
