using System.Collections.Generic;
using TinyMessenger;

// Sent when parts of a quest were finished.
public class TinyNewQuestEventMessage : TinyMessageBase
{
	public TinyNewQuestEventMessage(QuestId questId, List<QuestPart> finishedParts) : base(null)
	{
		QuestId = questId;
		FinishedParts = finishedParts;
	}

	public QuestId QuestId { get; private set; }

	public List<QuestPart> FinishedParts { get; private set; }
}
