using System;

//A quest part's state as saved
[Serializable]
public class PersistenceQuest
{
	public int QuestStatus { get; set; }

	public int QuestPartId { get; set; }

	public bool Skipped { get; set; }

	public int Progress { get; set; }

	public PersistenceQuest()
	{
	}

	public PersistenceQuest(QuestPart questPart)
	{
		QuestStatus = (int)questPart.Status;
		QuestPartId = questPart.Id;
		Skipped = questPart.Skipped;
		Progress = questPart.GetProgress();
	}
}
