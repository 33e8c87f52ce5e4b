/*
 * Keeps one shared DialogAction per DialogType and runs those actions when an answer is chosen.
 * The static constructor registers each supported type with its default label: GetDialogFromType
 * builds the action and AddDialogOption stores it, so the table is full before any member is used.
 * DoDialog runs an answer's type action and its optional type2 action. GetDialogOption returns the
 * registered action for a type.
 */
using System;
using System.Collections.Generic;

public static class DialogManager
{

    /// <summary>
    /// Filled only by AddDialogOption. A type missing here makes DoDialog and GetDialogOption throw
    /// KeyNotFoundException.
    /// </summary>
    static Dictionary<DialogType, DialogAction> dialogActions = new Dictionary<DialogType, DialogAction>();

    /// <summary>
    /// The labels are the default button texts. Registering a type twice throws, and an exception
    /// here surfaces as a TypeInitializationException on first use of DialogManager.
    /// </summary>
    static DialogManager()
    {
        AddDialogOption(DialogType.None, "I see");
        AddDialogOption(DialogType.Heal, "Heal");
        AddDialogOption(DialogType.EnterShop, "See wares");
        AddDialogOption(DialogType.WorldEventAccept, "Yes");
        AddDialogOption(DialogType.WorldEventDecline, "No");
        AddDialogOption(DialogType.ExitDialog, "Let me think about it ...");
        AddDialogOption(DialogType.Fight, "Let's fight");
        AddDialogOption(DialogType.SimpleYes, "Yes");
        AddDialogOption(DialogType.SimpleNo, "No");
        AddDialogOption(DialogType.StartQuest, "I accept");
        AddDialogOption(DialogType.StartAnimation, "Ok");
        AddDialogOption(DialogType.TalkInteraction, "Ok");
        AddDialogOption(DialogType.AddWorldInformation, "Ok");
        AddDialogOption(DialogType.OpenInventory, "Ok");
        AddDialogOption(DialogType.OpenQuestLog, "Ok");
        AddDialogOption(DialogType.RequireItem, "Ok");
        AddDialogOption(DialogType.WorldEventMaybe, "Ok");
        AddDialogOption(DialogType.RemoveWorldInformation, "Ok");
        AddDialogOption(DialogType.EndGame, "Ok");
        AddDialogOption(DialogType.Respecce, "Ok");
        AddDialogOption(DialogType.ShowAds, "Ok");
        AddDialogOption(DialogType.ShowSupport, "Ok");
        AddDialogOption(DialogType.ShowCosmetics, "Ok");
        AddDialogOption(DialogType.ShowPW, "Ok");
        AddDialogOption(DialogType.ShowReset, "Ok");
    }

    /// <summary>
    /// Builds a new action for the type; an unlisted type returns null. None, SimpleYes and
    /// SimpleNo all map to SimpleDialogAction, which has no effect.
    /// </summary>
    private static DialogAction GetDialogFromType(DialogType dialogType)
    {
        switch (dialogType)
        {
            case DialogType.None:
                return new SimpleDialogAction();
            case DialogType.EnterShop:
                return new EnterShopAction();
            case DialogType.Heal:
                return new HealAction();
            case DialogType.WorldEventAccept:
                return new WorldEventAccept();
            case DialogType.WorldEventDecline:
                return new WorldEventDecline();
            case DialogType.ExitDialog:
                return new ExitDialogAction();
            case DialogType.Fight:
                return new StartFightAction();
            case DialogType.SimpleYes:
                return new SimpleDialogAction();
            case DialogType.SimpleNo:
                return new SimpleDialogAction();
            case DialogType.StartQuest:
                return new DialogStartQuest();
            case DialogType.StartAnimation:
                return new StartAnimationAction();
            case DialogType.TalkInteraction:
                return new TalkQuestInteraction();
            case DialogType.AddWorldInformation:
                return new AddWorldInformationAction();
            case DialogType.RemoveWorldInformation:
                return new RemoveWorldInformationAction();
            case DialogType.OpenInventory:
                return new OpenInventoryAction();
            case DialogType.OpenQuestLog:
                return new OpenQuestLogAction();
            case DialogType.RequireItem:
                return new RequireItemAction();
            case DialogType.WorldEventMaybe:
                return new WorldEventMaybeAction();
            case DialogType.EndGame:
                return new FinishGameAction();
            case DialogType.Respecce:
                return new RespeccAction();
            case DialogType.ShowAds:
                return new ShowAdAction();
            case DialogType.ShowSupport:
                return new ShowSupport();
            case DialogType.ShowCosmetics:
                return new ShowCosmetics();
            case DialogType.ShowPW:
                return new ShowPwAction();
            case DialogType.ShowReset:
                return new ShowResetAction();
            default:
                    return null;
        }
    }

    /// <summary>
    /// A type with no case in GetDialogFromType gets null, so Init throws a NullReferenceException
    /// before the duplicate check. A repeated type throws only after a fresh action has been built.
    /// The key stored is the one Init just set, which equals dialogType.
    /// </summary>
    public static void AddDialogOption(DialogType dialogType, string optionString)
    {
        var dialog = GetDialogFromType(dialogType);
        dialog.Init(dialogType, optionString);
        if (dialogActions.ContainsKey(dialogType))
        {
            throw new Exception("Duplicate dialog option");
        }

        dialogActions.Add(dialog.DialogType, dialog);
    }


    /// <summary>
    /// Both lookups happen first, so type2 must be registered even when it is None. With a second
    /// type, the first action runs and its result is discarded; only the second action's bool is
    /// returned. Example: type StartQuest with type2 ExitDialog starts the quest, closes the dialog
    /// view and returns false.
    /// </summary>
    public static bool DoDialog(DialogAnswer dialog)
    {
        DialogAction outcome = dialogActions[dialog.type];
        DialogAction outcome2 = dialogActions[dialog.type2];
        if (dialog.type2 != DialogType.None)
        {
            outcome.DoDialog(dialog);
            return outcome2.DoDialog(dialog);
        }
        else
        {
            return outcome.DoDialog(dialog);
        }

    }

    public static DialogAction GetDialogOption(DialogType type)
    {
        // Throws KeyNotFoundException for a type that was never registered.
        return dialogActions[type];
    }
}
