/*
 * Keeps every quest of the game in one list and answers lookups by walking each quest's segments
 * and their parts. Game events arrive as a QuestCheck through QuestFinsihedCheckOne or
 * QuestFinsihedCheckMany, which test it against the active quests. For each part that finishes,
 * CheckQuest activates the next part, skips dependent quests, grants items, gold and XP, queues
 * HUD messages and publishes a quest event, and then the data is saved. InitQuests has to run
 * first, since every lookup only sees the quests it added; LoadQuests then lays saved status and
 * progress over those parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Api.Messages;
using UnityEngine;

#pragma warning disable 649
public class QuestManager : Singleton<QuestManager>
{
	/// <summary>
	/// Filled only by InitQuests; lookups, saves and resets all walk it in insertion order.
	/// </summary>
	private readonly List<Quest> questList = new List<Quest> ();

	public Quest GetQuest (QuestId id)
	{
		// Single throws if no quest or more than one quest has this Id, so Ids must be unique and
		// InitQuests must already have run.
		return questList.Where (x => x.Id == id).Single ();
	}

	/// <summary>
	/// Collects matching parts from every quest whatever their status, in quest, segment, part
	/// order.
	/// </summary>
	public List<QuestPart> GetQuestOfType (QuestPartType type)
	{
		List<QuestPart> questParts = new List<QuestPart> ();

		foreach (Quest quest in questList) {
			foreach (QuestSegment questsegment in quest.GetQuestSegments()) {
				foreach (QuestPart questPart in questsegment.parts) {
					if (questPart.QuestType == type) {
						questParts.Add (questPart);
					}
				}
			}
		}
		return questParts;
	}

	/// <summary>
	/// Returns the first part with this Id in quest, segment, part order, or null when none
	/// matches.
	/// </summary>
	public QuestPart GetQuestPart (int id)
	{
		foreach (Quest quest in questList) {
			foreach (QuestSegment questsegment in quest.GetQuestSegments()) {
				foreach (QuestPart questPart in questsegment.parts) {
					if (questPart.Id == id) {
						return questPart;
					}
				}
			}
		}
		return null;
	}

	public void InitQuests ()
	{
		var quests = QuestFactory.CreateQuests ();
		// Appends rather than replaces, so a second call duplicates every quest and makes GetQuest
		// throw.
		questList.AddRange (quests);
	}

	public void ResetQuestProgress ()
	{
		foreach (Quest quest in questList) {
			//Ignore event quest from resetting
			if (quest.Id == QuestId.WorldEvents) {
				continue;
			}

			foreach (QuestSegment questsegment in quest.GetQuestSegments()) {
				questsegment.ResetQuestParts ();
			}
		}
	}

	public List<Quest> GetActiveQuests ()
	{
		// ToList takes a snapshot, so quests that become active later are not in the returned
		// list.
		return questList.Where (x => x.IsActive () == true).ToList ();
	}

	public List<Quest> GetFinishedQuests ()
	{
		return questList.Where (x => x.IsFinished () == true).ToList ();
	}

	public List<Quest> GetAllQuests ()
	{
		// Returns the live list, not a copy, so changes made by the caller change the manager's
		// quests.
		return questList;
	}

	public bool IsQuestPartFinished (int id)
	{
		QuestPart q = GetQuestPart (id);
		// An unknown part Id counts as not finished.
		if (q == null) {
			return false;
		}
		return q.Status == QuestStatus.Finished;
	}

	internal bool IsMainQuestFinished ()
	{
		if (questList.Any (x => x.Id == QuestId.MainQuest && x.IsFinished () == true)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Emits one entry per part of every quest, the world events quest included, and LoadQuests
	/// matches them back by part Id.
	/// </summary>
	public List<PersistenceQuest> GetAllQuestsAsPersistanceData ()
	{
		List<PersistenceQuest> quests = new List<PersistenceQuest> ();

		foreach (Quest quest in questList) {
			foreach (QuestSegment questsegment in quest.GetQuestSegments()) {
				foreach (QuestPart questPart in questsegment.parts) {
					quests.Add (new PersistenceQuest (questPart));
				}
			}
		}
		return quests;
	}

	public QuestPart GetQuestPartThatWantsToTalkAfterFight (WorldObjectId id)
	{
		// An Id of 0 never matches; otherwise the first active part that lists this object wins,
		// even if later parts list it too.
		if (id == 0)
			return null;

		foreach (Quest quest in questList) {
			foreach (QuestSegment questsegment in quest.GetQuestSegments()) {
				foreach (QuestPart questPart in questsegment.parts) {
					if (questPart.Status == QuestStatus.Active
						&& questPart.WorldObjectWillTalkAfterFight != null
						&& questPart.WorldObjectWillTalkAfterFight.Any (x => x == id)) {
						return questPart;
					}
				}
			}
		}
		return null;
	}

	public void LoadQuests (List<PersistenceQuest> quests)
	{
		//Load status
		Dictionary<int, QuestPart> questPartDictionary = new Dictionary<int, QuestPart> ();

		foreach (Quest quest in questList) {
			foreach (QuestSegment questsegment in quest.questsegments) {
				foreach (QuestPart questPart in questsegment.parts) {
					// Add throws on a repeated part Id, so part Ids must be unique across all
					// quests.
					questPartDictionary.Add (questPart.Id, questPart);
				}
			}
		}

		foreach (PersistenceQuest loadedQuestPart in quests) {
			// Saved entries whose part Id no longer exists are ignored.
			if (questPartDictionary.ContainsKey (loadedQuestPart.QuestPartId)) {
				questPartDictionary [loadedQuestPart.QuestPartId].SetQuestStatus ((QuestStatus)loadedQuestPart.QuestStatus);
				questPartDictionary [loadedQuestPart.QuestPartId].Skipped = loadedQuestPart.Skipped;
				// AddProgress adds to the current value and saves each time, so loading expects
				// progress to start at zero; for example, a part already at 2 that loads a saved 3
				// ends at 5.
				questPartDictionary [loadedQuestPart.QuestPartId].AddProgress (loadedQuestPart.Progress);
			}
		}
	}

	public List<QuestPart> QuestFinsihedCheckMany (QuestCheck questCheck, bool hideQueueMessage = false)
	{
		// The snapshot is taken once, so a quest that becomes active during this loop is not
		// checked until the next call.
		List<Quest> allQuests = GetActiveQuests ();

		List<QuestPart> questPartList = new List<QuestPart> ();

		foreach (Quest quest in allQuests) {
			QuestPart finishedQuestPart = CheckQuest (quest, questCheck, hideQueueMessage);
			if (finishedQuestPart != null) {
				questPartList.Add (finishedQuestPart);
			}
		}

		// Saves once for the whole batch, and only when some part finished.
		if (questPartList.Count > 0) {
			PersistenceManager.SaveData ();
		}
		return questPartList;
	}

	public QuestPart QuestFinsihedCheckOne (QuestCheck questCheck, bool hideQueueMessage = false)
	{
		List<Quest> allQuests = GetActiveQuests ();

		// Stops at the first quest with a finished part, so later quests never see this
		// QuestCheck.
		foreach (Quest quest in allQuests) {
			QuestPart finishedQuestPart = CheckQuest (quest, questCheck, hideQueueMessage);
			if (finishedQuestPart != null) {
				PersistenceManager.SaveData ();
				return finishedQuestPart;
			}
		}
		return null;
	}

	private QuestPart CheckQuest (Quest q, QuestCheck questCheck, bool hideQueueMessage = false)
	{
		// Null means no part of this quest finished; nothing below runs and null is returned.
		QuestPart finishedQuestPart = q.CheckForFinishedQuestParts (questCheck);

		if (finishedQuestPart != null) {
			q.TryActivateNextQuestPart ();

			CheckForDepententQuests ((int)finishedQuestPart.Id);

			if (q.IsFinished () == true) {
				// The completed message ignores HideInQuestMenu and HideHudMessage; only
				// hideQueueMessage suppresses it.
				if (hideQueueMessage == false)
					MonoSingleton<HUDMessageQueue>.Instance.AddMessage (new HudMessage () {
						Message = "Quest Completed!\n" + q.GetRawName (),
						MessageType = HudMessageType.Quest,
						goldData = finishedQuestPart.GetGoldGain (),
						xpData = finishedQuestPart.GetXpGain ()
					});

				//init gold & xp
				CheckItemsGained (finishedQuestPart);
				Singleton<Character>.Instance.AddGold (finishedQuestPart.GetGoldGain ());
				Singleton<Character>.Instance.AddXP (finishedQuestPart.GetXpGain ());
				Analytics.Instance.trackGold (finishedQuestPart.GetGoldGain (), Analytics.TYPE_QUEST, (int)finishedQuestPart.Id);

				// Only a completed quest calls CheckAlphaQuestionMarks and finishQuest; both
				// branches grant rewards and publish the event.
				TalkArea.CheckAlphaQuestionMarks ();

				var ev = new TinyNewQuestEventMessage ((QuestId)q.Id, new List<QuestPart> { finishedQuestPart });
				MessageHub.Publish (ev);

				Analytics.Instance.finishQuest (q.GetRawName ());
			} else {
				// The update message needs all three flags to be false; rewards are granted either
				// way.
				if (hideQueueMessage == false && q.HideInQuestMenu == false && finishedQuestPart.HideHudMessage == false)
					MonoSingleton<HUDMessageQueue>.Instance.AddMessage (new HudMessage () {
						Message = q.GetRawName () + "\nQuest Updated!",
						MessageType = HudMessageType.Quest,
						goldData = finishedQuestPart.GetGoldGain (),
						xpData = finishedQuestPart.GetXpGain ()
					});

				//init gold & xp
				CheckItemsGained (finishedQuestPart);
				Singleton<Character>.Instance.AddGold (finishedQuestPart.GetGoldGain ());
				Singleton<Character>.Instance.AddXP (finishedQuestPart.GetXpGain ());
				Analytics.Instance.trackGold (finishedQuestPart.GetGoldGain (), Analytics.TYPE_QUEST, (int)finishedQuestPart.Id);

				var ev2 = new TinyNewQuestEventMessage ((QuestId)q.Id, new List<QuestPart> { finishedQuestPart });
				MessageHub.Publish (ev2);
			}
		}
		return finishedQuestPart;
	}

	private void CheckItemsGained (QuestPart finishedQuestPart)
	{
		// An id repeats when an item is granted more than once; for example, [5, 5, 7] adds three
		// items and shows two messages, 2 X for item 5 and 1 X for item 7.
		List<ObscuredInt> itemsGained = finishedQuestPart.itemGained;

		List<Item> overflowItems = new List<Item> ();

		foreach (ObscuredInt itemId in itemsGained) {
			Item item = ItemRepository.Instance.GetItem (itemId);
			bool couldAddItem = false;
			if (item != null) {
				// Ids with no item in the repository are skipped, and items the inventory refuses
				// are collected for overflow.
				couldAddItem = CharacterInventory.Instance.TryAddItem (item);
				if (couldAddItem == false) {
					overflowItems.Add (item);
				}
			}
		}

		if (itemsGained.Count > 0) {
			// A message is shown for every granted id, including items that went to overflow.
			foreach (ObscuredInt item1 in itemsGained.Distinct()) {

				Item item = ItemRepository.Instance.GetItem (item1);

				int numberGained = itemsGained.Where (x => x == item.ID).Count ();

				MonoSingleton<HUDMessageQueue>.Instance.AddMessage (new HudMessage () {
					Message = "Item Gained!\n" + numberGained + " X " + item.Name,
					MessageType = HudMessageType.GainedItem
				});
			}
		}
		//After we tried adding the items. It can become overflow 
		if (overflowItems.Count > 0) {
			CharacterInventory.Instance.SetOverFlowItems (overflowItems);
		}
	}

	/// <summary>
	/// Counts finished parts, not segments, across all quests, the world events quest included.
	/// </summary>
	public int GetNumberOfFinishedQuestsSegments ()
	{
		int count = 0;
		foreach (Quest quest in questList) {
			foreach (QuestSegment questsegment in quest.GetQuestSegments()) {
				foreach (QuestPart questPart in questsegment.parts) {

					if (questPart.Status == QuestStatus.Finished) {
						count++;
					}
				}
			}
		}
		return count;
	}

	void CheckForDepententQuests (int questPartId)
	{
		// When part 105 finishes, the unfinished parts of these three quests are marked as
		// skipped.
		if (questPartId == 105) {
			RemoveQuest (QuestId.FindTheBooze);
			RemoveQuest (QuestId.KillingSolidersOutsideVampireVillage);
			RemoveQuest (QuestId.PackageForGrandma);

		}
	}

	void RemoveQuest (QuestId questPartId)
	{
		var quest = GetQuest (questPartId);
		foreach (var questSegment in quest.GetQuestSegments()) {
			questSegment.SetAllNonFinishedPartsNotDone ();
		}

	}

}
