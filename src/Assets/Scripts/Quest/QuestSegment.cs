/*
 * Groups the parts of one quest stage and applies bulk status changes to all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestSegment
{
	public List<QuestPart> parts = new List<QuestPart> ();

	public QuestSegment ()
	{
	}

	public bool CanOnlyDoOnePart { get; set; }

	string questTextTop { get; set; }

	public int questTopTextId { get; set; }

	public string QuestTextTop {
		get { return LanguageManager.GetText (questTopTextId, questTextTop); }
		set { questTextTop = value; }
	}

	internal void SetActivePartsNotDone ()
	{
		foreach (var part in parts) {
			if (part.Status == QuestStatus.Active) {
				part.SetQuestPartFinished ();
				part.Skipped = true;
			}
		}
	}

	internal void SetAllNonFinishedPartsNotDone ()
	{
		foreach (var part in parts) {
			if (part.Status != QuestStatus.Finished) {
				// SetQuestPartFinished changes only Active parts, so a NotStarted part here gets
				// Skipped set while it keeps its status.
				part.SetQuestPartFinished ();
				part.Skipped = true;
			}
		}
	}

	internal void ResetQuestParts ()
	{
		foreach (var part in parts) {
			// Uses the unguarded setter so that finished parts can go back to NotStarted.
			part.SetQuestStatus (QuestStatus.NotStarted);
			part.Skipped = false;
			part.ResetProgress ();
		}
	}
}
