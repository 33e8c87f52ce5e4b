/// <summary>
/// Carries out what happens when the player picks a dialog answer. Each class overrides
/// DoDialog(DialogAnswer) and acts on game singletons using the answer's data, data2, stringdata,
/// enemy, shopArea, questId or TalkerId fields. The base DialogAction holds the default button
/// label and type set by Init. False is returned by the exit, fight, animation, respec, cosmetics,
/// PW, reset and support actions, by EnterShopAction when data is nonzero, and by ShowAdAction when
/// an ad is shown; every other action returns true. DialogManager builds one instance per type and
/// shares it, so each action keeps no per-call state.
/// </summary>
public class AddWorldInformationAction : DialogAction
{
    public AddWorldInformationAction()
    {

    }

    /// <summary>
    /// Looks up the world information whose id is in data. An unknown id is logged and skipped, and
    /// the action returns true either way.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        var info = Singleton<WorldInformationManager>.Instance.GetWorldInformation(dialog.data);
        if (info == null)
        {
            H.print("Worldinformation does not exist");
            return true;
        }

        Singleton<Character>.Instance.AddWorldInformation(info);
        return true;
    }
}
public class DialogAction
{
    public string DefaultOptionString;
    public DialogType DialogType;
    public DialogAction()
    {

    }

    /// <summary>
    /// Stores the default button label and the type the action is registered under; DialogManager
    /// calls this once per instance.
    /// </summary>
    public void Init(DialogType dialogType, string optionString)
    {
        DefaultOptionString = optionString;
        DialogType = dialogType;
    }
    /// <summary>
    /// Default behaviour: no side effect, returns true.
    /// </summary>
    public  virtual bool DoDialog(DialogAnswer dialogAnswer)
    {
        return true;
    }

}

public class DialogStartQuest : DialogAction
{
    public DialogStartQuest()
    {

    }

    /// <summary>
    /// Starts the answer's quest only if it is neither active nor finished, so choosing the answer
    /// again never restarts it.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
       var quest = Singleton<QuestManager>.Instance.GetQuest(dialog.questId);

        if (quest.IsActive() || quest.IsFinished())
        {
            return true;
        }
        quest.StartQuest();
        return true;
    }
}
public class EnterShopAction : DialogAction
{
    public EnterShopAction()
    {

    }

    /// <summary>
    /// Opens the answer's shop area. A nonzero data makes the action return false, and 0 makes it
    /// return true.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        MonoSingleton<AreaManager>.Instance.InteractWithInteractable(dialog.shopArea);

        if (dialog.data != 0)
            return false;
        return true;
    }
}
public class ExitDialogAction : DialogAction
{
    public ExitDialogAction()
    {

    }

    public override bool DoDialog(DialogAnswer dialog)
    {
         MonoSingleton<ViewManager>.Instance.dialogView.Close();
        return false;
    }
}
public class FinishGameAction : DialogAction
{


    public FinishGameAction()
    {

    }

    public override bool DoDialog(DialogAnswer dialog)
    {
        // data 1 picks the KillWm ending and any other value picks the LeadWmsArmy one. The cape
        // and event are granted only while neither event exists, so a second call of either kind
        // adds nothing, but the end view opens every time with data.
        if (dialog.data == 1)
        {
            if (!Singleton<Character>.Instance.HasWorldEvent(WorldEventId.KillWm) && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.LeadWmsArmy))
            {
                AddCape(497);
                Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventId.KillWm, WorldEventStatus.Yes));
            }
        }
        else
        {
            if (!Singleton<Character>.Instance.HasWorldEvent(WorldEventId.KillWm) && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.LeadWmsArmy))
            {
                AddCape(495);
                Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventId.LeadWmsArmy, WorldEventStatus.Yes));
            }
        }
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.EndView, dialog.data);
        return true;
    }

    /// <summary>
    /// Fetches the item by id, calls SetItemUpgrades with 0 and the store quality for the current
    /// ResetCount, then tries to add the item to the inventory.
    /// </summary>
    private void AddCape(int id)
    {
        var item = Singleton<ItemRepository>.Instance.GetItem(id);
        ItemQuality quality = MonoSingleton<ResetManager>.Instance.GetItemQualityForStore(Singleton<Character>.Instance.ResetCount);
       
        item.SetItemUpgrades(0, quality);

        Singleton<CharacterInventory>.Instance.TryAddItem(item);

    }

}
public class HealAction : DialogAction
{
    public HealAction()
    {

    }

    /// <summary>
    /// data 0 heals to MaxHealth and a nonzero data multiplies MaxHealth. Health is only raised,
    /// never lowered: with MaxHealth 100 and data 2 the target is 200, so Health 150 becomes 200,
    /// while with data 0 Health 120 stays unchanged.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        var health = 0;
        if (dialog.data == 0)
        {
            health = Singleton<Character>.Instance.MaxHealth;
        }
        else
        {
            health = Singleton<Character>.Instance.MaxHealth * dialog.data;
        }

        if (Singleton<Character>.Instance.Health < health)
        {
            Singleton<Character>.Instance.SetHealthTo(health);
        }

        return true;
    }
}

public class OpenInventoryAction : DialogAction
{
    public OpenInventoryAction()
    {

    }

    public override bool DoDialog(DialogAnswer dialog)
    {
       
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, null, true);
     
        return true;
    }
}

public class OpenQuestLogAction : DialogAction
{
    public OpenQuestLogAction() { }

    /// <summary>
    /// Opens the quest part of the view only before the first reset. After a reset it does nothing
    /// but still returns true.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        if (Singleton<Character>.Instance.ResetCount == 0)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.QuestPartView, true);
        }  
        return true;
    }
}
public class RemoveWorldInformationAction : DialogAction
{
    public RemoveWorldInformationAction()
    {

    }

    /// <summary>
    /// Same lookup as AddWorldInformationAction, removing the information instead of adding it.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        var info = Singleton<WorldInformationManager>.Instance.GetWorldInformation(dialog.data);
        if (info == null)
        {
            H.print("Worldinformation does not exist");
            return true;
        }

        Singleton<Character>.Instance.RemoveWorldInformation(info);
        return true;
    }
}

public class RequireItemAction : DialogAction
{
    public RequireItemAction()
    {

    }

    /// <summary>
    /// Takes the (data, data2) item from the inventory when it is present. Either value being 0
    /// skips this. The result is true whether or not the item was found, so this action never
    /// blocks the dialog.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        if (dialog.data == 0 || dialog.data2 == 0)
            return true;

        if (Singleton<CharacterInventory>.Instance.HasItemType(dialog.data, dialog.data2))
        {
            Singleton<CharacterInventory>.Instance.RemoveItemOfType(dialog.data, dialog.data2);
            return true;
        }

        return true;
    }
}



public class RespeccAction : DialogAction
{
        public RespeccAction () {

         }
     public override bool DoDialog(DialogAnswer dialogAnswer)
     {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.RespeeceView, null);
    
        return false;
     }
}

public class ShowAdAction : DialogAction
{
    public ShowAdAction()
    {

    }

    public override bool DoDialog(DialogAnswer dialog)
    {
        return ShowAd(dialog);
    }

    /// <summary>
    /// Returns false when tryToShowAd reports that an ad was shown for the talker, and true when it
    /// was not.
    /// </summary>
    bool ShowAd(DialogAnswer dialog)
    {
        if (Singleton<Ads>.Instance.tryToShowAd(dialog.TalkerId))
        {
            return false;
        }
        else
        {
            return true;
        }

    }

}
public class ShowCosmetics : DialogAction
{
    public ShowCosmetics () {

    }
    /// <summary>
    /// Records the stored VisitedNecro flag through ObscuredPrefs before opening the cosmetics
    /// view.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("VisitedNecro", true);
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Cosmetics, null);

        return false;
    }

}

public class ShowPwAction : DialogAction
{
    public ShowPwAction()
    {

    }
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.PWView, null);

        return false;
    }
}
public class ShowResetAction : DialogAction
{
    public ShowResetAction()
    {

    }
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ShowReset, null);

        return false;
    }

}
public class ShowSupport : DialogAction
{
    public ShowSupport()
    {

    }
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        // Opens the purchase view with doDelay set and a source label attached.
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.IapView, new IAPInit() { doDelay = true, openSource = "Farseer" });

        return false;
    }
}
public class SimpleDialogAction : DialogAction
{
    public SimpleDialogAction()
    {

    }
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        return true;
    }
}
public class StartAnimationAction : DialogAction
{
    public StartAnimationAction () {

    }

    /// <summary>
    /// Plays the animation sequence named by stringdata.
    /// </summary>
    public override bool DoDialog (DialogAnswer dialog) {
        MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(dialog.stringdata);
        return false;
    }
}
public class StartFightAction : DialogAction
{
    public StartFightAction () {

    }

    /// <summary>
    /// Starts a fight against the answer's enemy at the currently active interactable.
    /// </summary>
    public override bool DoDialog (DialogAnswer dialog) {
        FightInitializer.StartFight(dialog.enemy, MonoSingleton<AreaManager>.Instance.GetActiveInteractable());
        return false;
    }
}



public class TalkQuestInteraction : DialogAction
{
    public TalkQuestInteraction()
    {

    }

    /// <summary>
    /// Sends QuestManager a quest check that carries only the talker id; the action returns true
    /// whatever part comes back.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        var questCheck = new QuestCheck();
        questCheck.TalkerId = dialogAnswer.TalkerId;
        
        QuestPart part = Singleton<QuestManager>.Instance.QuestFinsihedCheckOne(questCheck);


        
        return true;
    }
}


public class WorldEventAccept : DialogAction
{

    public WorldEventAccept()
    {

    }

    /// <summary>
    /// data is cast to a WorldEventId and recorded with status Yes. Decline and Maybe below do the
    /// same with No and Maybe.
    /// </summary>
    public override bool DoDialog(DialogAnswer dialog)
    {
        var worldEvent = new WorldEvent((WorldEventId)(dialog.data), WorldEventStatus.Yes);
        
        Singleton<Character>.Instance.AddEvent(worldEvent);
        return true;
    }
}


public class WorldEventDecline : DialogAction
{
    public WorldEventDecline()
    {

    }

    public override bool DoDialog(DialogAnswer dialog)
    {
       var worldEvent = new WorldEvent((WorldEventId)(dialog.data), WorldEventStatus.No);

        Singleton<Character>.Instance.AddEvent(worldEvent);
        return true;
    }
}

public class WorldEventMaybeAction : DialogAction
{
    public WorldEventMaybeAction()
    {

    }

    public override bool DoDialog(DialogAnswer dialog)
    {
        var worldEvent = new WorldEvent((WorldEventId)(dialog.data), WorldEventStatus.Maybe);
        
        Singleton<Character>.Instance.AddEvent(worldEvent);
        return true;
    }
}
