/*
 * Builds the quest log panel: one prefab row per quest in a grid, two tabs for active and finished
 * quests, and a description pane for the selected quest. PressActivate and PressDone each reset
 * the labels and mark their tab by disabling its button. Each then rebuilds the rows through
 * SetQuests, which destroys the rows tracked in questGameObjects and creates new ones with
 * SetQuestPrefab. SetActiveQuest takes a quest and its row button, moves the selection highlight,
 * and fills the header, description and missing-map-marker indicator from the quest's first active
 * segment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestPartView : PartialView
{
	public UIGrid questGrid;
	public UIScrollView scrollView;
    public GameObject questPrefab;
    public UILabel descriptionLabel;
    public UILabel headerLabel;
    public UILabel completedQuestsLabel;
    public GameObject missingMapMarker;

    public UIButton activeButton;
    public UIButton doneButton;
    public UIButton activeQuestButton;

    public List<string> WorldParts = new List<string>();
    public List<GameObject> questGameObjects = new List<GameObject>();

    public override void Init()
	{
		// Hiding the marker after PressActivate overrides anything the tutorial selection inside
		// PressActivate may have shown.
		PressActivate();
		missingMapMarker.SetActive(false);
	}

	public override void Activate()
	{
	}

    private void InitQuestGUI()
    {
        // Quests flagged HideInQuestMenu are left out of the list.
        var activeQuests = Singleton<QuestManager>.Instance.GetActiveQuests().Where(x => x.HideInQuestMenu == false).ToList();

        // OrderByDescending on a bool puts true first, so a quest whose Id is 10 moves to the top
        // while the rest keep their order, since LINQ ordering is stable.
        List<Quest> orderedActiveQuest = activeQuests.OrderByDescending(x => (int)x.Id == 10).ToList();


        SetQuests(orderedActiveQuest.ToList());

        var view = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        // During the tutorial the Thirst quest is selected at once, using the button under the
        // grid's first child.
        if (view.IsTutorial == true)
        {
            var tutQuest = Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst);
            SetActiveQuest(tutQuest, questGrid.GetChild(0).GetComponentInChildren<UIButton>());
        }
    }

    private void SetQuests(List<Quest> quests)
    {
        RemoveQuests();
        foreach (var quest in quests)
        {
            SetQuestPrefab(quest);
        }
        questGrid.Reposition();
        // The rebuilt rows carry no selection, so the description is emptied; callers clear the
        // header through ResetLabels.
        descriptionLabel.text = string.Empty;
    }

    //Use in UI
    public void PressActivate()
    {
        ResetLabels();
        // A disabled tab button marks the tab being shown, and the other tab button is re-enabled
        // so the player can switch back.
        activeButton.isEnabled = false;
        doneButton.isEnabled = true;
        // The scroll position is reset both before and after the rebuild, so the list starts at
        // its top with the new content size.
        scrollView.ResetPosition();
        InitQuestGUI();
        scrollView.ResetPosition();
        // The completed count appears only on the finished tab.
        completedQuestsLabel.text = string.Empty;
    }

    //Use in UI
    public void PressDone()
    {
        ResetLabels();
        activeButton.isEnabled = true;
        doneButton.isEnabled = false;
        var quests = Singleton<QuestManager>.Instance.GetFinishedQuests();
        scrollView.ResetPosition();
        SetQuests(quests);
        scrollView.ResetPosition();
        // The count comes from a fresh GetFinishedQuests call; for example, five finished quests
        // give "Completed quests: 5".
        completedQuestsLabel.text = "Completed quests: " + Singleton<QuestManager>.Instance.GetFinishedQuests().Count;
    }

    private void RemoveQuests()
    {
        // Only objects recorded in questGameObjects are destroyed; Close also clears that list.
        foreach (var v in questGameObjects)
        {
            NGUITools.Destroy(v);
        }
    }

    public void Close()
    {
        // An analytics funnel step is sent before the rows are torn down.
        Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.CloseQuestIntroView);
        RemoveQuests();
        // Clearing after destroying drops the references to the destroyed rows.
        questGameObjects.Clear();
    }

    public void SetActiveQuest(Quest q, UIButton button)
	{
		// The previously selected row, if any, returns to the inactive sprite and hides its Things
		// child.
		if(activeQuestButton != null)
		{
			activeQuestButton.normalSprite = "quest inactive";
			activeQuestButton.transform.parent.Find("Things").gameObject.SetActive(false);
		}


		// The row's first child, a sibling of the button, is expected to hold a UILabel, and its
		// alpha is raised to full.
		button.transform.parent.GetChild(0).GetComponent<UILabel>().alpha = 1;
	    activeQuestButton = button;
        activeQuestButton.normalSprite = "quest selected";
        activeQuestButton.transform.parent.Find("Things").gameObject.SetActive(true);
        var activeQuestSegment = q.GetActiveQuestSegment();
        if (activeQuestSegment != null)
        {
            // The marker shows when any part of the active segment has MissingMapMarker set; with
            // no active segment the marker keeps its previous state.
            missingMapMarker.SetActive(activeQuestSegment.parts.Any(x => x.MissingMapMarker));
        }
		var i = 0;
        var text = string.Empty;

        var firstSegment = q.GetFirstActiveQuestSegment();
        // Without a first active segment the method stops here, and the header and description
        // keep their old text.
        if (firstSegment == null)
        {
	        return;
        }

	    var segmentParts = firstSegment.parts;

		headerLabel.text = "=" + q.Name + "=";


	    if (string.IsNullOrEmpty(firstSegment.QuestTextTop) == false)
	    {
		    text = text + firstSegment.QuestTextTop + "\n";
	    }
	    // Each part adds its finished text, or its in-progress text when it has a description; an
	    // unfinished part with no description adds nothing.
	    foreach (var questPart in segmentParts) 
	    {
		    i++;
	        if (questPart.Status == QuestStatus.Finished)
	        {
	            text += questPart.GetFinishedText();
	        }
	        else if (string.IsNullOrEmpty(questPart.Description) == false)
	        {
				text += questPart.GetUnderProgressText();
			}

            // i is already incremented, so segmentParts[i] is the next part: with parts A, B and
            // C, after A i is 1 and B is checked. --OR-- goes between parts only in a
            // one-part-only segment and only when the following part has a description.
            if (questPart.Segment.CanOnlyDoOnePart 
                    && i < q.GetFirstActiveQuestSegment().parts.Count
                    && string.IsNullOrEmpty(segmentParts[i].Description) == false)
            {
                text += "      --OR--\n";
			}
		}
		descriptionLabel.text = text;
	}

    private void ResetLabels()
    {
        descriptionLabel.text = string.Empty;
        headerLabel.text = string.Empty;
        missingMapMarker.SetActive(false);
    }

    private void SetQuestPrefab(Quest quest)
    {
        var questObject = Instantiate(questPrefab);

        // Setting parent keeps the world transform, so localScale is set back to 1 afterwards.
        questObject.transform.parent = questGrid.transform;
        questObject.transform.localScale = new Vector3(1, 1, 1);

        // The row's Button child carries the quest in its QuestButton component.
        questObject
            .transform
            .Find("Button")
            .GetComponent<QuestButton>()
            .q = quest;

        var activeQuestSegment = quest.GetActiveQuestSegment();
        var partHasMapMarker = false;

        if (activeQuestSegment != null)
        {
            partHasMapMarker = activeQuestSegment.parts.Any(x => x.MissingMapMarker);
        }

	    // A trailing * on the title flags a quest whose active segment has a part with a missing
	    // map marker.
	    if (partHasMapMarker == false)
	    {
            questObject
                .transform
                .Find("Title")
                .GetComponent<UILabel>()
                .text = quest.Name;
        }
	    else
	    {
            questObject
                .transform
                .Find("Title")
                .GetComponent<UILabel>()
                .text = quest.Name + "*";
        }
		questGameObjects.Add(questObject);

		// The quest with Id 10, which InitQuestGUI also sorts first, gets a red title.
		if ((int)quest.Id == 10)
        {
			questObject
				.transform
				.Find("Title")
				.GetComponent<UILabel>()
				.color = new Color32(217, 53, 53, 255);
		}

    }
}
