using System.Collections.Generic;
using System.Linq;

//A quest: segments done one after another, each segment's parts active together
public class Quest
{
    string name;

    int translationId;

    public List<QuestSegment> questsegments = new List<QuestSegment>();

    public QuestId Id { get; set; }

    public bool HideQuestionMark { get; set; }

    public bool HideInQuestMenu { get; set; }

    public string Name
    {
        get { return LanguageManager.GetText(translationId, name); }
    }

    public Quest(QuestId id, string name, int translationId)
    {
        Id = id;
        this.name = name;
        this.translationId = translationId;
    }

    public string GetRawName()
    {
        return name;
    }

    public void AddQuestSegment(QuestSegment segment)
    {
        foreach (QuestPart part in segment.parts)
        {
            part.Parent = this;
            part.Segment = segment;
        }
        questsegments.Add(segment);
    }

    public List<QuestSegment> GetQuestSegments()
    {
        return questsegments;
    }

    IEnumerable<QuestPart> AllParts()
    {
        return questsegments.SelectMany(x => x.parts);
    }

    QuestPart GetPart(int id)
    {
        return AllParts().FirstOrDefault(x => x.Id == id);
    }

    public void StartQuest()
    {
        if (IsActive() || IsFinished())
        {
            return;
        }
        List<QuestPart> started = ActivateNextSegment();
        if (started.Count == 0)
        {
            return;
        }
        if (!HideInQuestMenu)
        {
            MonoSingleton<HUDMessageQueue>.Instance.AddMessage("New Quest!\n" + GetRawName(), HudMessageType.Quest);
        }
        Analytics.Instance.startQuest(GetRawName());
        MessageHub.Publish(new TinyNewQuestEventMessage(Id, started));
        PersistenceManager.SaveData();
    }

    //Activates the not started parts of the first segment that still has some
    List<QuestPart> ActivateNextSegment()
    {
        QuestSegment next = questsegments.FirstOrDefault(x => x.parts.Any(p => p.Status == QuestStatus.NotStarted));
        if (next == null)
        {
            return new List<QuestPart>();
        }
        List<QuestPart> parts = next.parts.Where(p => p.Status == QuestStatus.NotStarted).ToList();
        parts.ForEach(p => p.SetQuestPartActive());
        return parts;
    }

    public QuestPart CheckForFinishedQuestParts(QuestCheck questCheck)
    {
        QuestSegment segment = GetActiveQuestSegment();
        if (segment == null)
        {
            return null;
        }
        foreach (QuestPart part in segment.parts.ToList())
        {
            if (part.Status == QuestStatus.Active && part.CheckIfPlayerFinishedAQuest(questCheck))
            {
                part.SetQuestPartFinished();
                if (segment.CanOnlyDoOnePart)
                {
                    segment.SetActivePartsNotDone();
                }
                return part;
            }
        }
        return null;
    }

    //When no part is active any more, the next segment becomes active
    public bool TryActivateNextQuestPart()
    {
        if (IsActive() || !AllParts().Any(x => x.Status == QuestStatus.Finished))
        {
            return false;
        }
        return ActivateNextSegment().Count > 0;
    }

    public QuestSegment GetActiveQuestSegment()
    {
        return questsegments.FirstOrDefault(x => x.parts.Any(p => p.Status == QuestStatus.Active));
    }

    //The segment the quest log shows: the active one, or the last one of a finished quest
    public QuestSegment GetFirstActiveQuestSegment()
    {
        QuestSegment active = GetActiveQuestSegment();
        if (active == null && IsFinished())
        {
            return questsegments.LastOrDefault(x => x.parts.Count > 0);
        }
        return active;
    }

    public bool IsActive()
    {
        return AllParts().Any(x => x.Status == QuestStatus.Active);
    }

    public bool IsFinished()
    {
        return AllParts().Any() && AllParts().All(x => x.Status == QuestStatus.Finished);
    }

    public bool IsActiveOrFinished()
    {
        return IsActive() || IsFinished();
    }

    public bool IsQuestPartActive(int id)
    {
        QuestPart part = GetPart(id);
        return part != null && part.Status == QuestStatus.Active;
    }

    public bool IsQuestPartFinished(int id)
    {
        QuestPart part = GetPart(id);
        return part != null && part.Status == QuestStatus.Finished;
    }

    public bool IsQuestPartSkipped(int id)
    {
        QuestPart part = GetPart(id);
        return part != null && part.Skipped;
    }
}
