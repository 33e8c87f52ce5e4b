/*
 * Runs a talker's conversation when the player interacts. It follows the jumps set by
 * Dialog.SetDialogInitialization to choose a starting dialog entry, falls back to a random default
 * line when that gives no text, and can append a post-fight dialog before handing everything to
 * DialogView. It also places a quest-starter marker over the talker when any dialog answer starts
 * a quest, and fades that marker while the quest is active. Faded areas are kept in a static list
 * so CheckAlphaQuestionMarks can refresh them together. ShowInteractionButton checks each dialog's
 * requirements, following jump indexes, to decide whether any dialog could be shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TalkArea : AreaInteractable
{
    /// <summary>
    /// Fallback name passed to LanguageManager.GetTalkerName when the translation id yields
    /// nothing.
    /// </summary>
    public string talkerName;
    public bool isMonologue;
    public List<string> defaultDialog;
    /// <summary>
    /// The first entry also serves as the translation id for the talker name lookup in
    /// GetTranslatedTalkerName.
    /// </summary>
    public List<int> defaultDialogTranslationIds;
    public List<Dialog> dialogs = new List<Dialog>();
    /// <summary>
    /// Added to the dialog list handed to the view whenever IsAfterFightTalk is set at interaction
    /// time.
    /// </summary>
    public Dialog postFightDialog = new Dialog();
    /// <summary>
    /// Static, so one flag is shared by every TalkArea; the next OnInteract on any of them reads it
    /// and clears it.
    /// </summary>
    public static bool IsAfterFightTalk;

    public bool ShowQuestionMarkIfStartDialogIsPresent;
    private Transform questMark;
    /// <summary>
    /// Instantiated marker object; its sprite alpha decides whether GetOverlayType reports Quest.
    /// </summary>
    public GameObject questionMark;
    public bool showOverLayAsFightArea;
    public float overrideIconOffset;
    public bool showHealMark;
    public bool showResetMark;

    /// <summary>
    /// Areas whose marker was faded for an active quest; CheckAlphaQuestionMarks walks this list.
    /// </summary>
    public static List<TalkArea> areasWithAlphaQuestionMarks = new List<TalkArea>();
    public TalkSpeedType talkSpeed;

    public string GetRandomTranslatedDefaultDialogue()
    {
        // One id and one fallback text are each picked from their own list and passed to
        // LanguageManager.GetText.
        return LanguageManager.GetText(defaultDialogTranslationIds.GetRandomFromList(), defaultDialog.GetRandomFromList());
    }

    public string GetTranslatedTalkerName()
    {
        // Id resolution order: the first default-dialog id, or the first dialog's translationId if
        // that is zero or the list is empty; otherwise it stays zero.
        int id = 0;
        if (defaultDialogTranslationIds.Count > 0)
        {
            id = defaultDialogTranslationIds.FirstOrDefault();
        }
        if (id == 0 && dialogs.Count > 0)
        {
            id = dialogs.FirstOrDefault().translationId;
        }
        return LanguageManager.GetTalkerName(id, talkerName);
    }

    protected override void OnAwake()
    {
        // Both flags may be set, in which case both icons are set up.
        if (showHealMark) { SetUpIcon(FloatingIconType.Heal); }
        if (showResetMark) { SetUpIcon(FloatingIconType.Reset); }
    }

    // Use this for initialization
    void Start()
    {
        if (ShowQuestionMarkIfStartDialogIsPresent)
        {            
            // Deferred until ActionEnqueuer reports the animation done; the this == null check
            // uses Unity's destroyed-object comparison so a destroyed area is skipped.
            MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(() =>
            {
                if(this == null)
                {
                    return;
                }
                SetQuestMark();
            });
        }
    }

    /// <summary>
    /// If this is a monologue don't show a name
    /// </summary>
    /// <returns></returns>
    public override string GetOverlayName()
    {
        if (isMonologue)
        {
            return string.Empty;
        }

        string talkname = GetTranslatedTalkerName();
        // Falls back to the GameObject's name when no translated or configured talker name exists.
        return string.IsNullOrEmpty(talkname) ? name : talkname;
    }

    public override OverlayType GetOverlayType()
    {
        if (showOverLayAsFightArea)
        {
            return OverlayType.Fight;
        }

        // A faded marker does not count: SetAlphaQuestMark sets alpha 70/255 ≈ 0.27 for active
        // quests, which is below 0.75, so such a talker reports Talk.
        if (questionMark != null && questionMark.activeInHierarchy)
        {
            if(questionMark.GetComponent<SpriteRenderer>().color.a > 0.75f)
            {
                return OverlayType.Quest;
            }            
        }
        return OverlayType.Talk;
    }

    /// <summary>
    /// Any default dialog shows the button at once; otherwise the requirement checks below decide,
    /// starting from dialogs[0].
    /// </summary>
    public override bool ShowInteractionButton()
    {
        //hide interaction button if no dialog is possible
        if (defaultDialog.Count == 0)
        {
            if(dialogs.Count == 0)
            {
                return false;
            }
            
            var dialog = dialogs[0];

            if (dialog == null)
            {
                return false;
            }

            // Holds a 1-based dialog index, and 0 ends the loop. For example, if dialogs[0] needs
            // an inactive quest and RequiredQuestJump is 3, the next pass checks dialogs[2].
            int jumpToDialogIfNoDialogIsShown = 1;
            while (jumpToDialogIfNoDialogIsShown != 0)
            {
                Dialog dialogIterating = dialogs[jumpToDialogIfNoDialogIsShown - 1];
                jumpToDialogIfNoDialogIsShown = 0;
                // A met active-quest requirement returns true immediately, skipping the remaining
                // checks for that dialog.
                if (dialogIterating.requirement.RequiredActiveQuest != QuestId.None)
                {
                    if (dialogIterating.requirement.IsActiveRequiredQuestActive())
                    {
                        return true;
                    }
                    else if (dialogIterating.requirement.RequiredQuestJump != 0)
                    {
                        jumpToDialogIfNoDialogIsShown = dialogIterating.requirement.RequiredQuestJump;
                    }
                    else
                    {
                        return false;
                    }
                }
                // Disqualifying world information that the player already holds moves on to the
                // jump target, or hides the button if no jump is set.
                if (dialogIterating.requirement.DisqWorldInformation != 0 && dialogIterating.requirement.IsDisqWorldInformationAquired())
                {
                    if (dialogIterating.requirement.disqWorldInformationJump != 0)
                    {
                        jumpToDialogIfNoDialogIsShown = dialogIterating.requirement.disqWorldInformationJump;
                    }
                    else
                    {
                        return false;
                    }
                }
                // A required finished quest that is not finished leads to a jump or hides the
                // button; a later check in the same pass can overwrite the jump chosen here.
                if (dialogIterating.requirement.RequiredFinishedQuest != QuestId.None && !dialogIterating.requirement.IsFinishedRequiredQuestFinsihed())
                {
                    if (dialogIterating.requirement.RequiredFinishedJump != 0)
                    {
                        jumpToDialogIfNoDialogIsShown = dialogIterating.requirement.RequiredFinishedJump;
                    }
                    else
                    {
                        return false;
                    }
                }
                // A disqualifying quest that is already finished leads to a jump or hides the
                // button.
                if (dialogIterating.requirement.DisqFinishedQuest != QuestId.None && dialogIterating.requirement.IsDisqFinishedQuestFinshed())
                {
                    if (dialogIterating.requirement.DisqFinishedQuestQuestJump != 0)
                    {
                        jumpToDialogIfNoDialogIsShown = dialogIterating.requirement.DisqFinishedQuestQuestJump;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Reached when a pass through the loop sets no jump, meaning that dialog's
            // requirements all pass.
            return true;
        }
        return true;
    }

    public override void OnInteract(Action OnInteractionFinished = null)
    {
        // The view is activated before the text is worked out, so it is active even when the
        // interaction falls back to a default line.
        DialogView view = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog) as DialogView;

        var dialogInit = new DialogInitialization();

        Dialog dialog = null;
        // This local list shadows the field. It stays null when only a default line is shown, so
        // the view then receives no dialog list.
        List<Dialog> dialogs = null;
        if (this.dialogs.Count > 0)
        {
            dialog = this.dialogs[0];
            dialogInit.dialogIndex = 0;
            dialogInit.startingText = dialog.GetTranslatedText();
        }

        if (dialog != null)
        {
            // SetDialogInitialization may move dialogIndex. When the new index is nonzero and text
            // is present, that dialog is loaded and evaluated in turn, for example 0 → 2 → 2, and
            // the loop stops once the index no longer changes.
            int preDIndex = 0;
            do
            {
                preDIndex = dialogInit.dialogIndex;
                dialog.SetDialogInitialization(dialogInit);
                if (dialogInit.dialogIndex != 0 && !string.IsNullOrEmpty(dialogInit.startingText))
                {
                    dialog = this.dialogs[dialogInit.dialogIndex];
                    dialogInit.startingText = dialog.GetTranslatedText();
                }
            }
            while (preDIndex != dialogInit.dialogIndex);
        }
        // An empty text after the chain means no dialog applies, so a random default line is used
        // and the dialog list stays null.
        if (string.IsNullOrEmpty(dialogInit.startingText))
        {
            dialogInit.startingText = GetRandomTranslatedDefaultDialogue();
        }
        else
        {
            dialogs = this.dialogs;
        }

        string talkName = GetTranslatedTalkerName();
        if (string.IsNullOrEmpty(talkName))
        {
            talkName = name;
        }

        if (isMonologue)
        {
            // A monologue is voiced by the player character, so the player's name replaces the
            // talker's.
            talkName = Singleton<Character>.Instance.Name;
        }

        if (IsAfterFightTalk)
        {
            // When dialogs refers to this.dialogs, the post-fight dialog is added to the field's
            // own list.
            if(dialogs == null)
            {
                dialogs = new List<Dialog>();
            }

            dialogs.Add(postFightDialog);
            dialogInit.startingText = postFightDialog.GetTranslatedText();
            // IndexOf returns the first occurrence, which is the post-fight dialog's position in
            // the list.
            dialogInit.dialogIndex = dialogs.IndexOf(postFightDialog);
            // Cleared so that only this one interaction gets the post-fight dialog.
            IsAfterFightTalk = false;
        }

        // Resets haveUsedFirst on every dialog passed to the view before it starts.
        dialogs?.ForEach(x => x.haveUsedFirst = false);

        // The inherited id selects an analytics funnel step for specific world objects.
        if(id == WorldObjectId.CaptainAngmar)
        {
            Analytics.Instance.StartFunnelEvent(StartFunnelStep.TalkAngmar);
        }
        else if(id == WorldObjectId.FirstSava)
        {
            Analytics.Instance.StartFunnelEvent(StartFunnelStep.TalkToSava);
        }
        else if(id == WorldObjectId.BecomeVampireWell)
        {
            Analytics.Instance.StartFunnelEvent(StartFunnelStep.DrinkFromWell);
        }
        else if(id == WorldObjectId.FirstBloodBody)
        {
            Analytics.Instance.StartFunnelEvent(StartFunnelStep.DrinkFirstBlood);
        }

        // The completion callback first runs OnInteractionFinished and refreshes the quest mark,
        // then starts tutorials tied to specific world object ids.
        view.SetText(dialogInit.startingText, dialogs, dialogInit.dialogIndex, talkName, false, true, talkSpeed, (answer) =>
        {
            OnInteractionFinished?.Invoke();
            SetQuestMark();

            if(id == WorldObjectId.FirstSava)
            {
                MonoSingleton<TutorialManager>.Instance.DoPotionTutorial();
            }
            else if( id == WorldObjectId.AvanFireEast || id == WorldObjectId.AvanFireWest || id == WorldObjectId.AvanFireSouth ||id == WorldObjectId.AvanFireNorth)
            {
                //if quest for talking with marid pops up and has not been acitvated yet and maird has not yet been defeated make marid angry at player playing with tutorials
                if (Singleton<QuestManager>.Instance.GetQuestPart(118).Status == QuestStatus.Active && Singleton<QuestManager>.Instance.GetQuestPart(5000).Status != QuestStatus.Finished)
                {
                    //play a bit for for animation
                    Invoke("MaridAngry", 0.2f);
                }    
            }
            else if(id == WorldObjectId.TsisanaThePotionMaker)
            {
                // The lure potion tutorial starts only while quest part 132 is active.
                if(Singleton<QuestManager>.Instance.GetQuestPart(132).Status == QuestStatus.Active)
                {
                    MonoSingleton<TutorialManager>.Instance.DoLurePotionTutorial();
                }
            }
        });
    }

    /// <summary>
    /// Called by name through Invoke, so renaming this method breaks the delayed call above it.
    /// </summary>
    void MaridAngry()
    {
        DialogView view = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog) as DialogView;
        // Fixed untranslated text with no dialog list and a hard-coded speaker; the PvP setup runs
        // only when this dialog finishes.
        view.SetText("*VOICE INSIDE HEAD*: Seeker? You still haven't visited me. How unusual, it seems you follow your own path. Let me introduce myself. I am Marid, Connector Of Worlds. Let me show you. Pick up a stone by the fire." +
            "£ ... £ Can you see the runes on the stone? You are now able to battle seekers from other worlds. Just press the stone and get ready for battle.", null, 0, "Marid", false, true, TalkSpeedType.Normal, 
        (answer2) =>
        {
            //enable pvp button
            MonoSingleton<Hud>.Instance.SetPvPButton(true);
            //make markers on pvp stones
            MonoSingleton<TutorialManager>.Instance.DoPvPStoneTutorial();
        });
    }

    /// <summary>
    /// Re-runs SetQuestMark for every registered area. Null entries, including destroyed Unity
    /// objects, are skipped but stay in the list.
    /// </summary>
    public static void CheckAlphaQuestionMarks()
    {
        foreach (var item in areasWithAlphaQuestionMarks)
        {
            if (item != null)
            {
                item.SetQuestMark();
            }
        }
    }

    /// <summary>
    /// Does nothing unless ShowQuestionMarkIfStartDialogIsPresent is set and some answer starts a
    /// quest; a finished quest hides the marker.
    /// </summary>
    public void SetQuestMark()
    {
        QuestId questId = QuestId.None;

        if (!ShowQuestionMarkIfStartDialogIsPresent)
        {
            return;
        }

        // Finds the first StartQuest answer in dialog order. The inner break only leaves the
        // answer loop, so the outer check is what stops the dialog scan.
        foreach (var dialog in dialogs)
        {
            foreach (var answer in dialog.answers)
            {
                if (answer.type == DialogType.StartQuest)
                {
                    questId = answer.questId;
                    break;
                }
            }

            if (questId != QuestId.None)
            {
                break;
            }
        }

        if (questId == QuestId.None)
        {
            return;
        }

        var quest = Singleton<QuestManager>.Instance.GetQuest(questId);

        if (quest.IsFinished())
        {
            if (questionMark != null) { questionMark.SetActive(false); }
            return;
        }

        // An existing child marker is reused and only its alpha is updated, so repeated calls do
        // not create duplicates.
        foreach (Transform child in transform)
        {
            if (child.name == "queststartermark")
            {                
                SetAlphaQuestMark(quest);
                return;
            }
        }

        // Assigning transform.parent keeps world-space values, so the 0.6 scale ends up as world
        // scale and the marker starts at this area's position.
        questionMark = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("queststartermark"));
        questionMark.name = "queststartermark";
        questionMark.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        questionMark.transform.parent = transform;
        questionMark.transform.position = transform.position;
        SetAlphaQuestMark(quest);

        if (overrideIconOffset != 0)
        {
            // The offset is applied only when a marker is first created, and it shifts the marker
            // upward in local space.
            questionMark.transform.localPosition += Vector3.up * overrideIconOffset;
        }
    }

    /// <summary>
    /// Only an active quest changes anything: the marker is faded to alpha 70 and this area is
    /// registered once. A quest that is neither active nor finished leaves the marker fully
    /// visible.
    /// </summary>
    private void SetAlphaQuestMark(Quest quest)
    {
        if (quest.IsActive())
        {
            if (questionMark != null)
            {
                if (!areasWithAlphaQuestionMarks.Contains(this))
                {
                    areasWithAlphaQuestionMarks.Add(this);
                }
                questionMark.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 70);
            }
        }        
    }
}
