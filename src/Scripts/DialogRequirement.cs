//Responsibility: I am a requirement for showing a bit of text
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each condition is a group of fields: an id to test, sometimes a part id that narrows it, and a
/// jump used by Dialog.SetDialogInitialization. An id of None or 0, or a false flag, switches the
/// condition off. The Is helpers return true when a required condition is met or a disqualifying
/// one is triggered. So unset required checks return true and unset disqualifying checks return
/// false.
/// </summary>
[System.Serializable]
public class DialogRequirement
{
    public QuestId RequiredActiveQuest;
    public int ReqActivePartId;
    /// <summary>
    /// Jumps are one-based dialog indexes. 0 means no jump, so a failing check blanks the text
    /// instead.
    /// </summary>
    public int RequiredQuestJump;
    public QuestId DisquActiveQuest;
    public int DisquActiveJump;
    public QuestId DisquActiveOrFinishedeQuest;
    public int DisquActiveOrFinishQuestPart;
    public int DisquActiveOrFinishJump;
    public QuestId DisqFinishedQuest;
    public int DisqFinishedQuestQuestPartId;
    public int DisqFinishedQuestQuestJump;
    public QuestId DisqSkippedQuest;
    public int DisqSkippedQuestPartId;
    public int DisqSkippedQuestJump;
    public QuestId RequiredFinishedQuest;
    public int ReqFinishedPartId;
    public int RequiredFinishedJump;
    public QuestId ReqActiveOrFinished;
    public int ReqActiveOrFinishedFinishedPartId;
    public WorldEventId DisqWorldEventIdQuest;
    public int disqWorldEventRequiredJump;
    /// <summary>
    /// None means any recorded status of the event disqualifies; any other value must match
    /// exactly.
    /// </summary>
    public WorldEventStatus disqWorldEventStatus;
    public WorldEventId ReqWorldEventIdQuest;
    public int reqWorldEventRequiredJump;
    public WorldEventStatus reqWorldEventStatus;
    public int DisqWorldInformation;
    public int disqWorldInformationJump;
    public int ReqWorldInformation;
    public int ReqWorldInformationJump;
    /// <summary>
    /// Dialog reads Count on this list directly for the dialog itself, while the answer filter
    /// skips a null list.
    /// </summary>
    public List<int> ReqAchivementId;
    public int ReqAchivementIdJump;
    public bool DisqAdsFull;
    public int DisqAdsFullJump;
    /// <summary>
    /// These three flags have no jump; only Dialog.GetValidAnswers reads them.
    /// </summary>
    public bool RequireResetReady;
    public bool DisqInReset;
    public bool ReqReset;

    /// <summary>
    /// Counts only the seven quest fields that are not None; world information, events,
    /// achievements, ads and reset flags are not counted. With RequiredActiveQuest and
    /// DisqFinishedQuest set, it returns 2.
    /// </summary>
    public int RequirmentCount
    {
        get
        {
            int count = 0;
            IsNotQuestIdNone(RequiredActiveQuest, ref count);
            IsNotQuestIdNone(DisquActiveQuest, ref count);
            IsNotQuestIdNone(DisquActiveOrFinishedeQuest, ref count);
            IsNotQuestIdNone(DisqFinishedQuest, ref count);
            IsNotQuestIdNone(DisqSkippedQuest, ref count);
            IsNotQuestIdNone(RequiredFinishedQuest, ref count);
            IsNotQuestIdNone(ReqActiveOrFinished, ref count);
            return count;
        }
    }

    /// <summary>
    /// Adds one to count when id is set. It returns nothing; the result comes back through the ref
    /// argument.
    /// </summary>
    void IsNotQuestIdNone(QuestId id, ref int count)
    {
        if (id != QuestId.None)
        {
            count++;
        }
    }

    /// <summary>
    /// The quest must be active, and if a part id is set, that part must be active too. An inactive
    /// quest returns false without looking at the part.
    /// </summary>
    internal bool IsActiveRequiredQuestActive()
    {
        if (RequiredActiveQuest == QuestId.None)
        {
            return true;
        }

        var quest = Singleton<QuestManager>.Instance.GetQuest(RequiredActiveQuest);

        bool isActive = quest.IsActive();

        if (isActive)
        {
            if (ReqActivePartId != 0)
            {
                return quest.IsQuestPartActive(ReqActivePartId);
            }
        }
        return isActive;
    }

    /// <summary>
    /// A set part id replaces the whole-quest test: only that part's finished state counts, even if
    /// the quest itself is not finished. With no part id, the quest must be finished.
    /// </summary>
    internal bool IsFinishedRequiredQuestFinsihed()
    {
        if (RequiredFinishedQuest == QuestId.None)
        {
            return true;
        }

        var quest = Singleton<QuestManager>.Instance.GetQuest(RequiredFinishedQuest);
        bool isFinished = quest.IsFinished();

        if (ReqFinishedPartId != 0)
        {
            return quest.IsQuestPartFinished(ReqFinishedPartId);
        }

        return isFinished;

    }

    /// <summary>
    /// Tests only the whole quest; this condition has no part field.
    /// </summary>
    internal bool IsActiveDisqualifiedQuestActive()
    {
        if (DisquActiveQuest == QuestId.None)
        {
            return false;
        }

        return Singleton<QuestManager>.Instance.GetQuest(DisquActiveQuest).IsActive();
    }

    /// <summary>
    /// With a part id, that part being active or finished disqualifies. Without one, the whole
    /// quest being active or finished does.
    /// </summary>
    internal bool IsActiveOrFinishedDisqualifiedQuestActiveOrFinished()
    {
        if (DisquActiveOrFinishedeQuest == QuestId.None)
        {
            return false;
        }

        if (DisquActiveOrFinishQuestPart != 0)
        {
            var quest = Singleton<QuestManager>.Instance.GetQuest(DisquActiveOrFinishedeQuest);

            return quest.IsQuestPartActive(DisquActiveOrFinishQuestPart) || quest.IsQuestPartFinished(DisquActiveOrFinishQuestPart);
        }
        return Singleton<QuestManager>.Instance.GetQuest(DisquActiveOrFinishedeQuest).IsActiveOrFinished();
    }

    /// <summary>
    /// The required form of the check above, so an unset field returns true.
    /// </summary>
    internal bool IsRequiredActiveOrFinishActiveOrFinished()
    {
        if (ReqActiveOrFinished == QuestId.None)
        {
            return true;
        }

        if (ReqActiveOrFinishedFinishedPartId != 0)
        {
            var quest = Singleton<QuestManager>.Instance.GetQuest(ReqActiveOrFinished);

            return quest.IsQuestPartActive(ReqActiveOrFinishedFinishedPartId) || quest.IsQuestPartFinished(ReqActiveOrFinishedFinishedPartId);
        }
        return Singleton<QuestManager>.Instance.GetQuest(ReqActiveOrFinished).IsActiveOrFinished();
    }

    /// <summary>
    /// Same part-over-quest rule as IsFinishedRequiredQuestFinsihed, with the opposite default: an
    /// unset field returns false.
    /// </summary>
    internal bool IsDisqFinishedQuestFinshed()
    {
        if (DisqFinishedQuest == QuestId.None)
        {
            return false;
        }

        var quest = Singleton<QuestManager>.Instance.GetQuest(DisqFinishedQuest);
        bool isFinished = quest.IsFinished();


        if (DisqFinishedQuestQuestPartId != 0)
        {
            return quest.IsQuestPartFinished(DisqFinishedQuestQuestPartId);

        }

        return isFinished;
    }

    /// <summary>
    /// Needs both the quest and a part id; if either is missing, the check cannot fire.
    /// </summary>
    internal bool IsDisqSkippedQuestSkipped()
    {
        if (DisqSkippedQuest == QuestId.None || DisqSkippedQuestPartId == 0)
        {
            return false;
        }
        return Singleton<QuestManager>.Instance.GetQuest(DisqSkippedQuest).IsQuestPartSkipped(DisqSkippedQuestPartId);
    }

    public bool IsDisqWorldInformationAquired()
    {
        if (DisqWorldInformation == 0)
            return false;

        return Singleton<Character>.Instance.HasWorldInformation(DisqWorldInformation);
    }

    /// <summary>
    /// 0 switches the requirement off, so the check passes.
    /// </summary>
    public bool IsReqWorldInformationAquired()
    {
        if (ReqWorldInformation == 0)
            return true;

        return Singleton<Character>.Instance.HasWorldInformation(ReqWorldInformation);
    }

    /// <summary>
    /// With disqWorldEventStatus None, any recorded status fires. Otherwise the recorded status
    /// must equal it. Example: with status No set, a character holding the event as Yes does not
    /// fire the check.
    /// </summary>
    public bool IsDisqWorldEventAquired()
    {
        if (DisqWorldEventIdQuest == WorldEventId.None)
            return false;

        if (disqWorldEventStatus != WorldEventStatus.None)
        {
            return Singleton<Character>.Instance.HasWorldEvent(DisqWorldEventIdQuest)
                && Singleton<Character>.Instance.GetWorldEventStatus(DisqWorldEventIdQuest) == disqWorldEventStatus;
        }
        return Singleton<Character>.Instance.HasWorldEvent(DisqWorldEventIdQuest);

    }

    /// <summary>
    /// Same status rule as above, used as a requirement.
    /// </summary>
    public bool IsReqWorldEventAquired()
    {
        if (ReqWorldEventIdQuest == WorldEventId.None)
            return true;

        if (reqWorldEventStatus != WorldEventStatus.None)
        {
            return Singleton<Character>.Instance.HasWorldEvent(ReqWorldEventIdQuest)
                && Singleton<Character>.Instance.GetWorldEventStatus(ReqWorldEventIdQuest) == reqWorldEventStatus;
        }
        return Singleton<Character>.Instance.HasWorldEvent(ReqWorldEventIdQuest);

    }


    /// <summary>
    /// Does not read DisqAdsFull; Dialog checks that flag before calling this.
    /// </summary>
    public bool IsDisqAdsFull()
    {
        return Singleton<Ads>.Instance.AllAdsSeen();
    }

    /// <summary>
    /// Asks whether the next reset can be done: with ResetCount 2 it checks reset 3.
    /// </summary>
    public bool IsResetReadyRequired()
    {
        if (!RequireResetReady)
        {
            return true;
        }

        return MonoSingleton<ResetManager>.Instance.CanDoReset(Singleton<Character>.Instance.ResetCount + 1);
    }

    /// <summary>
    /// Fires only when DisqInReset is set and at least one reset has happened.
    /// </summary>
    public bool IsDisqResetFullfilled()
    {
        if (!DisqInReset)
        {
            return false;
        }

        if (Singleton<Character>.Instance.ResetCount > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Passes when ReqReset is off or at least one reset has happened.
    /// </summary>
    public bool IsReqResetFullfilled()
    {
        if (!ReqReset)
        {
            return true;
        }

        if (Singleton<Character>.Instance.ResetCount > 0)
        {
            return true;
        }

        return false;
    }

}
