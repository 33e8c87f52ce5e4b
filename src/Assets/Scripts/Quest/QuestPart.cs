/*
 * Base class for one step of a quest: it holds status, progress, rewards and texts, while
 * subclasses decide in CheckIfPlayerFinishedAQuest whether a QuestCheck finishes it. Status moves
 * from NotStarted to Active to Finished through the guarded setters, while SetQuestStatus sets any
 * value, as loading and resets do. Gold and XP are scaled by the character's reset count each time
 * they are read.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class QuestPart
{
	private string description { get; set; }

	public string Description {
		get { return LanguageManager.GetText (TranslationId, description); }
		set { description = value; }
	}

	public int TranslationId { get; set; }

	public ObscuredInt Id { get; set; }

	ObscuredInt Progress { get; set; }

	public QuestStatus Status { get; private set; }

	public Quest Parent { get; set; }

	public QuestSegment Segment { get; set; }

	public ObscuredBool HideHudMessage { get; set; }

	public ObscuredBool Skipped;

	ObscuredInt CoinGain { get; set; }

	ObscuredInt XpGain { get; set; }

	public List<WorldObjectId> WorldObjectWillTalkAfterFight { get; set; }

	public List<ObscuredInt> itemGained = new List<ObscuredInt> ();

	public QuestPartType QuestType { get; set; }

	public bool MissingMapMarker { get; set; }

	public QuestPart (int id, string description, bool missingMapMarker)
	{
		Status = QuestStatus.NotStarted;
		Description = description;
		Id = id;
		MissingMapMarker = missingMapMarker;
	}

	public void AddProgress (int newValue)
	{
		Progress = Progress + newValue;
		// Saves after every change, so each check that adds progress also triggers a save.
		PersistenceManager.SaveData ();
	}

	public int GetProgress ()
	{
		return Progress;
	}

	public void ResetProgress ()
	{
		Progress = 0;
	}

	public int GetXpGain ()
	{
		if (XpGain == 0) {
			return 0;
		}
		// For nonzero XP the result is the base times the multiplier plus the static increase,
		// truncated once at the end.
		return (int)((int)XpGain * ResetManager.Instance.GetXpMultiplierQuests ((int)Character.Instance.ResetCount)
		+ ResetManager.Instance.GetXpStaticIncreaseQuests ((int)Character.Instance.ResetCount));
	}

	public int GetGoldGain ()
	{
		if (CoinGain == 0) {
			return 0;
		}
		// Unlike XP, gold truncates the product before adding the static increase; for example, 10
		// gold with a multiplier of 1.5 and an increase of 2 gives 15 + 2 = 17.
		return (int)((int)CoinGain * ResetManager.Instance.GetGoldMultiplierQuests ((int)Character.Instance.ResetCount))
		+ ResetManager.Instance.GetGoldStaticIncreaseQuests ((int)Character.Instance.ResetCount);
	}

	public void SetGoldAndXp (int goldGain, int xpGain)
	{
		CoinGain = goldGain;
		XpGain = xpGain;
	}

	public void SetQuestPartActive ()
	{
		// Only a NotStarted part can be activated; any other status is logged and left unchanged.
		if (Status == QuestStatus.NotStarted) {
			Status = QuestStatus.Active;
		} else {
			H.print ("Trying to activate a questpart with status " + Status);
		}
	}

	public void SetQuestPartFinished ()
	{
		if (Status == QuestStatus.Active) {
			Status = QuestStatus.Finished;
		} else {
			H.print ("Trying to finish a questpart with status " + Status);
		}
	}

	public void SetQuestStatus (QuestStatus qs)
	{
		Status = qs;
	}

	public virtual bool CheckIfPlayerFinishedAQuest (QuestCheck questCheck)
	{
		return false;
	}

	public virtual string GetProgressString ()
	{
		return string.Empty;
	}

	public virtual string GetFinishedText ()
	{
		if (Description == string.Empty) {
			return string.Empty;
		}
		return "-[s]" + Description + "[/s]" + "\n";
	}

	public virtual string GetUnderProgressText ()
	{
		if (Description == string.Empty) {
			return string.Empty;
		}
		return "-" + Description + GetProgressString () + "\n";
	}
}
