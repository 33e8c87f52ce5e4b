/*
 * Finishes when a QuestCheck names this part's world event, either with any status when the
 * required status is None, or only with the required status.
 */
using UnityEngine;

public class EventQuestPart : QuestPart
{
	WorldEventId EventId;
	WorldEventStatus ReqEventStatus;

	public EventQuestPart (int id, string description, WorldEventId eventId, WorldEventStatus requiredStatus = WorldEventStatus.None, bool missingMapMarker = false) : base (id, description, missingMapMarker)
	{
		ReqEventStatus = requiredStatus;
		EventId = eventId;
		QuestType = QuestPartType.EventQuest;
	}

	public override bool CheckIfPlayerFinishedAQuest (QuestCheck questCheck)
	{
		// An event Id of 0 means the check carries no event.
		if (questCheck.eventId == 0) {
			return false;
		}
		if (EventId == questCheck.eventId) {
			// if requires no specific status
			if (ReqEventStatus == WorldEventStatus.None) {
				return true;
			} else if (ReqEventStatus == questCheck.evensStatus) {
				return true;
			}
		}
		return false;
	}
}
