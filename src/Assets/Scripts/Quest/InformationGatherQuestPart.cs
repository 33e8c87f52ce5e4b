/*
 * Finishes when the player has gathered enough world information of one category, measured either
 * by count or by total item weight. With no weight set, each matching check adds one to progress,
 * and the part finishes once the player holds the required count or, without a count, holds every
 * entry the world has in that category. With a weight set, the sum of ItemWeight over the player's
 * entries must reach it.
 */
using System.Linq;
using UnityEngine;

public class InformationGatherQuestPart : QuestPart
{
    public WorldInformationCategory RequiredWorldInformation;

    int _requiredInformationWeight;

    int _requiredCount;

    public bool HideProgressInUI;

    public InformationGatherQuestPart(int id, string description, WorldInformationCategory requiredCategory, int requiredInformationWeight = 0, int requiredCount = 0, bool hideProgressInUI = false, bool missingMapMarker = false) : base(id, description, missingMapMarker)
    {
        RequiredWorldInformation = requiredCategory;
        _requiredInformationWeight = requiredInformationWeight;
        _requiredCount = requiredCount;
        QuestType = QuestPartType.GatherInformationQuest;
        HideProgressInUI = hideProgressInUI;
    }

    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        if (RequiredWorldInformation != questCheck.Category || questCheck.Category == WorldInformationCategory.None)
        {
            return false;
        }
        var playerInformation = Character.Instance.GetWorldInformation(RequiredWorldInformation);
        var worldInformation = WorldInformationManager.Instance.GetWorldInformation(RequiredWorldInformation);

        if (_requiredInformationWeight == 0)
        {
            // Progress grows by one for each matching check, even when the part does not finish,
            // so it counts checks rather than the entries the player holds.
            AddProgress(1);

            var playerCount = Character.Instance.GetWorldInformation(RequiredWorldInformation).Count;
            var totalCount = WorldInformationManager.Instance.GetWorldInformation(RequiredWorldInformation).Count;

            // if required count exists, just check the player's count against it
            if (_requiredCount > 0 && playerCount >= _requiredCount)
            {
                return true;
            }
            else
            {
                // Reached when no count is set or the player holds too few; for example, a count
                // of 3 with 2 held comes here and finishes only if the player holds every world
                // entry.
                foreach (var req in worldInformation)
                {
                    if (!playerInformation.Any(x => x.Id == req.Id))
                    {
                        return false;
                    }
                }
            }
            return true;
        } else
        {
            var sumWeight = playerInformation.Sum(x => x.ItemWeight);
            if (sumWeight >= _requiredInformationWeight)
            {
                return true;
            }
        }
        return false;
    }

    public override string GetProgressString()
    {
        if (_requiredInformationWeight == 0)
        {
            if (HideProgressInUI == true)
            {
                return string.Empty;
            }

            var worldInformations = WorldInformationManager.Instance.GetWorldInformation(RequiredWorldInformation).Count;

            if(_requiredCount != 0)
            {
                // A required count replaces the world's total as the denominator; for example, 4
                // world entries with a count of 2 shows (progress/2).
                worldInformations = _requiredCount;
            }
            return " (" + GetProgress() + "/" + worldInformations + ")";
        } else
        {
            var playerInformation = Character.Instance.GetWorldInformation(RequiredWorldInformation);
            return "\nMin. Info Required:\n" + _requiredInformationWeight + "\nCurrent Info:\n" + playerInformation.Sum(x => x.ItemWeight) + "\n";
        }
    }

    public override string GetFinishedText()
    {
        // Without a required count, the part keeps showing its in-progress text instead of the
        // struck-through finished text.
        if (_requiredCount > 0)
        {
            return base.GetFinishedText();
        }
        else
        {
            return GetUnderProgressText();
        }
    }
}
