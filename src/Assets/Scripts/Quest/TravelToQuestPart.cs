/// <summary>
/// Finishes when a QuestCheck names the target world part, or when the check's talker is
/// WorldObjectToTravelTo, which the constructor leaves unset; a value of 0 in the check never
/// matches either field.
/// </summary>
public class TravelToQuestPart : QuestPart
{
	public TravelToQuestPart (int id, string description, WorldPartId worldPartToTravelTo, bool missingMapMarker = false): base (id, description, missingMapMarker)
	{
		WorldPartToTravelTo = worldPartToTravelTo;
		QuestType = QuestPartType.TravelQuest;
	}

	public WorldPartId WorldPartToTravelTo { get; set; }

	public WorldObjectId WorldObjectToTravelTo { get; set; }

	public override bool CheckIfPlayerFinishedAQuest (QuestCheck questCheck)
	{
		if (questCheck.worldPartId != 0 && questCheck.worldPartId == WorldPartToTravelTo) {
			return true;
		}
		if (questCheck.TalkerId != 0 && this.WorldObjectToTravelTo == questCheck.TalkerId) {
			return true;
		}
		return false;
	}
}
