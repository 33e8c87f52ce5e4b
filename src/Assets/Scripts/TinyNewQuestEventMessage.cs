using System.Collections.Generic;
using TinyMessenger;

// Sent when a quest starts or parts of it are finished.
public class TinyNewQuestEventMessage : TinyMessageBase
{
	public TinyNewQuestEventMessage(QuestId questId, List<QuestPart> finishedParts) : base(null)
	{
		QuestId = questId;
	}

	public QuestId QuestId { get; private set; }
}
