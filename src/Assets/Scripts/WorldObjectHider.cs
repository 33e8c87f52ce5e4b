/*
 * Shows or hides a target object, or this object if no target is set, based on world events,
 * quests, world information and achievements. It checks at Start, then checks again when a world
 * event or quest message arrives, waiting until animations are done. Each check overwrites the
 * last one, so the last configured check wins. The exception is an object with more than one
 * requirement: once it has been hidden, it stays hidden.
 */
using System;
using TinyMessenger;
using UnityEngine;

public class WorldObjectHider : MonoBehaviour
{
	public GameObject gameObjectToSet;

	public WorldEventId reqWorldEventId;

	public WorldEventId disWorldEventId;

	public DialogRequirement requirment;

	/// <summary>
	/// The tokens are kept so OnDestroy can unsubscribe from the hub.
	/// </summary>
	private TinyMessageSubscriptionToken worldEventToken;

	private TinyMessageSubscriptionToken newQuestToken;

	/// <summary>
	/// Set once an active object is hidden. It blocks later changes only when more than one
	/// requirement is configured.
	/// </summary>
	private bool isAlreadyRemoved;

	public void Start()
	{
		this.worldEventToken = MessageHub.Subscribe<TinyNewWorldEventMessage>(new Action<TinyNewWorldEventMessage>(this.OnNewWorldEvent));
		this.newQuestToken = MessageHub.Subscribe<TinyNewQuestEventMessage>(new Action<TinyNewQuestEventMessage>(this.OnNewQuestEvent));
		// At start only one event check runs, and the required event takes priority over the
		// disqualifying one.
		if (this.reqWorldEventId != WorldEventId.None)
		{
			this.SetFromEventId(this.reqWorldEventId);
		}
		else if (this.disWorldEventId != WorldEventId.None)
		{
			this.SetFromEventId(this.disWorldEventId);
		}
		// SetFromQuest re-evaluates every quest requirement whatever id it is given, so each of
		// these calls applies the full set of checks.
		if (this.requirment.RequiredFinishedQuest != QuestId.None)
		{
			this.SetFromQuest(this.requirment.RequiredFinishedQuest);
		}
		if (this.requirment.RequiredActiveQuest != QuestId.None)
		{
			this.SetFromQuest(this.requirment.RequiredActiveQuest);
		}
		if (this.requirment.RequiredFinishedQuest != QuestId.None)
		{
			this.SetFromQuest(this.requirment.RequiredFinishedQuest);
		}
		if (this.requirment.DisqFinishedQuest != QuestId.None)
		{
			this.SetFromQuest(this.requirment.DisqFinishedQuest);
		}
		if (this.requirment.DisquActiveOrFinishedeQuest != QuestId.None)
		{
			this.SetFromQuest(this.requirment.DisquActiveOrFinishedeQuest);
		}
		// World information and achievement checks run last, so their result overrides the earlier
		// checks.
		if (this.requirment.ReqWorldInformation != WorldInformationId.None)
		{
			bool hasWorldInformation = Singleton<Character>.Instance.HasWorldInformation(this.requirment.ReqWorldInformation);
			this.SetGameObject(hasWorldInformation);
		}
		if (this.requirment.DisqWorldInformation != WorldInformationId.None)
		{
			bool lacksWorldInformation = !Singleton<Character>.Instance.HasWorldInformation(this.requirment.DisqWorldInformation);
			this.SetGameObject(lacksWorldInformation);
		}
		if (this.requirment.ReqAchivementId.Count > 0)
		{
			bool achievementsUnlocked = Singleton<AchivementsManager>.Instance.AreAchivmentsUnlocked(this.requirment.ReqAchivementId);
			this.SetGameObject(achievementsUnlocked);
		}
	}

	public void OnDestroy()
	{
		// Unsubscribe errors are caught and logged instead of thrown.
		try
		{
			MessageHub.Unsubscribe<TinyNewWorldEventMessage>(this.worldEventToken);
			MessageHub.Unsubscribe<TinyNewQuestEventMessage>(this.newQuestToken);
		}
		catch (Exception)
		{
			H.print("Failed to unsubscribe while quiting game.");
		}
	}

	public void OnNewWorldEvent(TinyNewWorldEventMessage newEvent)
	{
		// The update is deferred until any running animation finishes.
		MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(delegate
		{
			this.SetFromEventId((WorldEventId)(int)newEvent.WorldEvent.Id);
		});
	}

	public void OnNewQuestEvent(TinyNewQuestEventMessage newEvent)
	{
		MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(delegate
		{
			this.SetFromQuest(newEvent.QuestId);
		});
	}

	/// <summary>
	/// Events that match neither the required nor the disqualifying id are ignored.
	/// </summary>
	private void SetFromEventId(WorldEventId eventId)
	{
		if (this.reqWorldEventId != WorldEventId.None && eventId == this.reqWorldEventId)
		{
			bool hasWorldEvent = Singleton<Character>.Instance.HasWorldEvent(this.reqWorldEventId);
			this.SetGameObject(hasWorldEvent);
		}
		else if (this.disWorldEventId != WorldEventId.None && eventId == this.disWorldEventId)
		{
			bool lacksWorldEvent = !Singleton<Character>.Instance.HasWorldEvent(this.disWorldEventId);
			this.SetGameObject(lacksWorldEvent);
		}
	}

	private void SetFromQuest(QuestId questId)
	{
        // The checks run in a fixed order: active quest, finished quest, disqualifying finished
        // quest, disqualifying active-or-finished quest, world information, achievements.
        if (this.requirment.RequiredActiveQuest != QuestId.None)
        {
            if (this.requirment.IsActiveRequiredQuestActive())
            {
                this.SetGameObject(true);
            }
            else
            {
                this.SetGameObject(false);
            }
        }
        if (this.requirment.RequiredFinishedQuest != QuestId.None)
        {
            if (this.requirment.IsFinishedRequiredQuestFinsihed())
            {
                this.SetGameObject(true);
            }
            else
            {
                this.SetGameObject(false);
            }
        }
        if (this.requirment.DisqFinishedQuest != QuestId.None)
        {
            if (this.requirment.IsDisqFinishedQuestFinshed())
            {
                this.SetGameObject(false);
            }
            else
            {
                this.SetGameObject(true);
            }
        }
        if (this.requirment.DisquActiveOrFinishedeQuest != QuestId.None)
        {
            if (this.requirment.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished())
            {
                this.SetGameObject(false);
            }
            else
            {
                this.SetGameObject(true);
            }
        }
        if (this.requirment.ReqWorldInformation != WorldInformationId.None)
		{
			bool hasWorldInformation = Singleton<Character>.Instance.HasWorldInformation(this.requirment.ReqWorldInformation);
			this.SetGameObject(hasWorldInformation);
		}
		if (this.requirment.DisqWorldInformation != WorldInformationId.None)
		{
			bool lacksWorldInformation = !Singleton<Character>.Instance.HasWorldInformation(this.requirment.DisqWorldInformation);
			this.SetGameObject(lacksWorldInformation);
		}
		if (this.requirment.ReqAchivementId.Count > 0)
		{
			bool achievementsUnlocked = Singleton<AchivementsManager>.Instance.AreAchivmentsUnlocked(this.requirment.ReqAchivementId);
			this.SetGameObject(achievementsUnlocked);
		}
	}

	public void SetGameObject(bool IsActive)
	{
		if (this.isAlreadyRemoved && this.requirment.RequirmentCount > 1)
		{
			return;
		}
		if (this.gameObjectToSet != null)
		{
			// The latch is set only on a real change from visible to hidden. activeInHierarchy is
			// false when a parent is inactive, so that case does not set it.
			if (!IsActive && this.gameObjectToSet.activeInHierarchy)
			{
				this.isAlreadyRemoved = true;
			}
			this.gameObjectToSet.SetActive(IsActive);
		}
		else if (base.gameObject != null)
		{
			if (!IsActive && base.gameObject.activeInHierarchy)
			{
				this.isAlreadyRemoved = true;
			}
			base.gameObject.SetActive(IsActive);
		}
		this.ResetActiveInteractableIfThisIsTheActive(IsActive);
	}

	/// <summary>
	/// This always looks on this object's own GameObject, even when a separate target object was
	/// hidden.
	/// </summary>
	private void ResetActiveInteractableIfThisIsTheActive(bool IsActive)
	{
		if (!IsActive)
		{
			AreaInteractable interactable = base.gameObject.GetComponent< AreaInteractable>();
			if (interactable != null)
			{
				// Hiding an object that carries an AreaInteractable asks AreaManager to reset its
				// active interactable for that object.
				MonoSingleton<AreaManager>.Instance.ResetActiveInteractable(interactable);
			}
		}
	}
}
