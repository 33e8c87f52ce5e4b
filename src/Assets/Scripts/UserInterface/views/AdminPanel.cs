using System.Linq;

public static class AdminPanel
{
	// Moves the main quest to the given part: every part before it finished, it active, the rest not started.
	public static void SetMainQuestProgress(int questPartId)
	{
		var parts = Singleton<QuestManager>.Instance.GetQuest(QuestId.MainQuest).GetQuestSegments().SelectMany(x => x.parts).ToList();
		if (!parts.Any(x => (int)x.Id == questPartId))
		{
			return;
		}
		bool reached = false;
		foreach (QuestPart part in parts)
		{
			bool isTarget = (int)part.Id == questPartId;
			reached |= isTarget;
			part.SetQuestStatus(isTarget ? QuestStatus.Active : reached ? QuestStatus.NotStarted : QuestStatus.Finished);
		}
	}
}
