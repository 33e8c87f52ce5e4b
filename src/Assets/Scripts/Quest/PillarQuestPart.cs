/*
 * Finishes once the player's ability tied to this pillar has any points.
 */
using System.Linq;

public class PillarQuestPart : QuestPart
{
	WorldObjectId _pillarQuestId;

	public PillarQuestPart (int id, WorldObjectId pillarQuestId, string description, bool missingMapMarker = false) : base (id, description, missingMapMarker)
	{
		_pillarQuestId = pillarQuestId;
		QuestType = QuestPartType.PillarQuest;
	}

	public override bool CheckIfPlayerFinishedAQuest (QuestCheck questCheck)
	{
		// After a reset, only checks whose first killed id is one of these two values go on to the
		// ability test.
		if (Character.Instance.ResetCount > 0) {
			int killedId = questCheck.MonsterKilledId.FirstOrDefault ();
			if (killedId != 1163 && killedId != 1164) {
				return false;
			}
		}

		Ability ab = Character.Instance.abilityManager.GetMightFromPillarId (_pillarQuestId);

		if (ab != null && ab.Points > 0) {
			return true;
		}
		return false;
	}
}
