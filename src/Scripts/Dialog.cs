//Responsibility: I am a bit of text the user has to look at

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so Unity can store each dialog, together with its requirement and answer list, as
/// editable data.
/// </summary>
[System.Serializable]
public class Dialog
{
    [TextArea]
    public string text;
    /// <summary>
    /// Paired with text when asking LanguageManager.GetText for the normal wording.
    /// </summary>
    public int translationId;
    /// <summary>
    /// Used by GetTranslatedSecondTimeText, and by GetTranslatedText in place of text once the
    /// reset rule below applies.
    /// </summary>
    public string secondTimeText;
    public int translationIdSecondTimeText;
    /// <summary>
    /// When this is true and the character's ResetCount is above 0, GetTranslatedText returns the
    /// second-time text instead of text.
    /// </summary>
    public bool alwaysShowSecondTimeTextInReset;
    [HideInInspector]
    public bool haveUsedFirst;


    /// <summary>
    /// Cap on how many answers GetValidAnswers returns. Answers past the fourth valid one are
    /// dropped, so list order decides which ones remain.
    /// </summary>
    const int MaxNumberOfAnswersInDialog = 4;

    public int index;
    /// <summary>
    /// Decides in SetDialogInitialization whether this dialog's text is shown, replaced by a jump,
    /// or blanked.
    /// </summary>
    public DialogRequirement requirement = new DialogRequirement();
    /// <summary>
    /// Candidate answers in display order; GetValidAnswers filters them by each answer's own
    /// requirement.
    /// </summary>
    public List<DialogAnswer> answers = new List<DialogAnswer>();



    /// <summary>
    /// Picks between the two wordings. With alwaysShowSecondTimeTextInReset true and ResetCount 2
    /// it returns the second-time text; with the flag false, or ResetCount 0, it returns text.
    /// </summary>
    public string GetTranslatedText()
    {
        if (alwaysShowSecondTimeTextInReset && Singleton<Character>.Instance.ResetCount > 0)
        {
            return LanguageManager.GetText(translationIdSecondTimeText, secondTimeText);
        }
        else
        {
            return LanguageManager.GetText(translationId, text);
        }
    }

    /// <summary>
    /// Returns the second-time wording regardless of the reset flag or ResetCount.
    /// </summary>
    public string GetTranslatedSecondTimeText()
    {
        return LanguageManager.GetText(translationIdSecondTimeText, secondTimeText);
    }

    /// <summary>
    /// Fills dialogInitialization from this dialog's requirement. It sets startingText first, then
    /// runs the checks in a fixed order: one quest check chosen from the quest fields, then world
    /// information, achievements, required world information, world events and full ads. Each
    /// failing check either sets dialogIndex to its jump minus one or, when the jump is 0, blanks
    /// startingText. Checks that do not fire leave both fields alone, so dialogIndex keeps the
    /// caller's value unless some jump is taken.
    /// </summary>
    public void SetDialogInitialization(DialogInitialization dialogInitialization)
    {
        dialogInitialization.startingText = GetTranslatedText();

        // The quest checks form an else-if chain. Only the first non-None field is tested, in this
        // order: required active, disqualifying active, disqualifying active-or-finished,
        // disqualifying finished, disqualifying skipped, required finished. Any later quest fields
        // are ignored.
        if (requirement.RequiredActiveQuest != QuestId.None)
        {
            if (!requirement.IsActiveRequiredQuestActive())
            {
                if (requirement.RequiredQuestJump != 0)
                {
                    // Jumps are stored one-based so that 0 can mean no jump: RequiredQuestJump 3
                    // gives dialogIndex 2. When a jump is taken, startingText keeps this dialog's
                    // text.
                    dialogInitialization.dialogIndex = requirement.RequiredQuestJump - 1;
                }
                else
                {
                    // With no jump set, the failed check blanks the text instead. The text stays
                    // blank even if a later check sets a jump.
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }
        else
            if (requirement.DisquActiveQuest != QuestId.None)
            {
                // Disqualifying checks fire when their condition holds, unlike the required
                // checks, which fire when it does not.
                if (requirement.IsActiveDisqualifiedQuestActive())
                {
                    if (requirement.DisquActiveJump != 0)
                    {
                        dialogInitialization.dialogIndex = requirement.DisquActiveJump - 1;
                    }
                    else
                    {
                        dialogInitialization.startingText = string.Empty;
                    }
                }
            }
            else
                if (requirement.DisquActiveOrFinishedeQuest != QuestId.None)
                {
                    if (requirement.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished())
                    {
                        if (requirement.DisquActiveOrFinishJump != 0)
                        {
                            dialogInitialization.dialogIndex = requirement.DisquActiveOrFinishJump - 1;
                        }
                        else
                        {
                            dialogInitialization.startingText = string.Empty;
                        }
                    }
                }
                else
                    if (requirement.DisqFinishedQuest != QuestId.None)
                    {
                        if (requirement.IsDisqFinishedQuestFinshed())
                        {
                            if (requirement.DisqFinishedQuestQuestJump != 0)
                            {
                                dialogInitialization.dialogIndex = requirement.DisqFinishedQuestQuestJump - 1;
                            }
                            else
                            {
                                dialogInitialization.startingText = string.Empty;
                            }
                        }
                    }

                    else if (requirement.DisqSkippedQuest != QuestId.None)
                    {
                        if (requirement.IsDisqSkippedQuestSkipped())
                        {
                            if (requirement.DisqSkippedQuestJump != 0)
                            {
                                dialogInitialization.dialogIndex = requirement.DisqSkippedQuestJump - 1;
                            }
                            else
                            {
                                dialogInitialization.startingText = string.Empty;
                            }
                        }
                    }

                    else if (requirement.RequiredFinishedQuest != QuestId.None)
                    {
                        if (!requirement.IsFinishedRequiredQuestFinsihed())
                        {
                            if (requirement.RequiredFinishedJump != 0)
                            {
                                dialogInitialization.dialogIndex = requirement.RequiredFinishedJump - 1;
                            }
                            else
                            {
                                dialogInitialization.startingText = string.Empty;
                            }
                        }
                    }


        // From here on each check is a separate if rather than part of the chain, so several can
        // fire and the last one decides dialogIndex. Example: a quest jump of 3 sets index 2, then
        // a failed required world information check with jump 5 overwrites it with 4.
        if (requirement.DisqWorldInformation != 0)
        {
            if (requirement.IsDisqWorldInformationAquired())
            {
                if (requirement.disqWorldInformationJump != 0)
                {
                    dialogInitialization.dialogIndex = requirement.disqWorldInformationJump - 1;

                }
                else
                {
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }

        // Count is read directly, so ReqAchivementId must not be null here. An empty list skips
        // the check.
        if (requirement.ReqAchivementId.Count > 0)
        {
            if (!Singleton<AchivementsManager>.Instance.AreAchivmentsUnlocked(requirement.ReqAchivementId))
            {
                if (requirement.ReqAchivementIdJump != 0)
                {
                    dialogInitialization.dialogIndex = requirement.ReqAchivementIdJump - 1;

                }
                else
                {
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }


        if (requirement.ReqWorldInformation != 0)
        {
            if (!requirement.IsReqWorldInformationAquired())
            {
                if (requirement.ReqWorldInformationJump != 0)
                {
                    dialogInitialization.dialogIndex = requirement.ReqWorldInformationJump - 1;

                }
                else
                {
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }


        if (requirement.DisqWorldEventIdQuest != WorldEventId.None)
        {
            if (requirement.IsDisqWorldEventAquired())
            {
                if (requirement.disqWorldEventRequiredJump != 0)
                {
                    dialogInitialization.dialogIndex = requirement.disqWorldEventRequiredJump - 1;

                }
                else
                {
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }

        if (requirement.ReqWorldEventIdQuest != WorldEventId.None)
        {
            if (!requirement.IsReqWorldEventAquired())
            {
                if (requirement.reqWorldEventRequiredJump != 0)
                {
                    dialogInitialization.dialogIndex = requirement.reqWorldEventRequiredJump - 1;

                }
                else
                {
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }


        // DisqAdsFull switches this check on; IsDisqAdsFull itself does not read the flag.
        if (requirement.DisqAdsFull)
        {
            if (requirement.IsDisqAdsFull())
            {
                if (requirement.DisqAdsFullJump != 0)
                {
                    dialogInitialization.dialogIndex = requirement.DisqAdsFullJump - 1;

                }
                else
                {
                    dialogInitialization.startingText = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Returns, in list order, the answers whose requirements all pass, at most four of them. Every
    /// check runs for each answer with no early exit. Unset fields never reject an answer, because
    /// required helpers return true and disqualifying helpers return false when their field is
    /// unset. An empty answers list gives an empty result.
    /// </summary>
    internal List<DialogAnswer> GetValidAnswers()
    {
        List<DialogAnswer> validAnswers = new List<DialogAnswer>();

        foreach (var item in answers)
        {
            bool isValid = true;

       

           if (!item.requirement.IsActiveRequiredQuestActive())
            {
                isValid = false;
            }


            if (item.requirement.IsActiveDisqualifiedQuestActive())
            {
                isValid = false;
            }

            if (item.requirement.IsDisqFinishedQuestFinshed())
            {
                isValid = false;
            }


            if (item.requirement.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished())
            {
                isValid = false;
            }

            if (item.requirement.IsDisqWorldInformationAquired())
            {
                isValid = false;
            }

            if (!item.requirement.IsReqWorldInformationAquired())
            {
                isValid = false;
            }

            if (!item.requirement.IsFinishedRequiredQuestFinsihed())
            {
                isValid = false;
            }


            if (!item.requirement.IsRequiredActiveOrFinishActiveOrFinished())
            {
                isValid = false;
            }

            if (!item.requirement.IsReqWorldEventAquired())
            {
                isValid = false;
            }

            // A null achievement list skips this check; a non-null list, even an empty one, is
            // passed to AreAchivmentsUnlocked.
            if (item.requirement.ReqAchivementId != null)
            {
                if(!Singleton<AchivementsManager>.Instance.AreAchivmentsUnlocked(item.requirement.ReqAchivementId))
                {
                    isValid = false;
                }
            }

            // Three reset checks follow. Readiness for the next reset must hold when
            // RequireResetReady is set. Any past reset rejects the answer when DisqInReset is set.
            // At least one reset is needed when ReqReset is set.
            if (!item.requirement.IsResetReadyRequired())
            {
                isValid = false;
            }

            if (item.requirement.IsDisqResetFullfilled())
            {
                isValid = false;
            }


            if (!item.requirement.IsReqResetFullfilled())
            {
                isValid = false;
            }


            if (isValid)
            {
                validAnswers.Add(item);
            }


            // Checked after each add, so the result never exceeds four. With six answers where
            // only the third fails, answers one, two, four and five are returned and the sixth is
            // never checked.
            if (validAnswers.Count == MaxNumberOfAnswersInDialog)
            {
                break;
            }
        }


        return validAnswers;
    }

   

}
