/*
 * Binds one crafting slot's widgets to the character's craft in that slot and updates them as time
 * passes. Init looks up the child objects and, when the slot holds a craft, shows its icon through
 * SetPresentation. SetTimeText is then called repeatedly to count down, price instant finishing
 * and switch to the done or bloodstone pick-up buttons. RemoveCrafting drops the craft from the
 * character and resets the slot to empty.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CraftPresentation 
{
    public int Index;
    public UILabel timeLabel;
    public UILabel CostLabel;
    public UITexture craftSprite;
    public UISprite craftUiSprite;
    public Craft craft;
    /// <summary>
    /// Set once the countdown reaches its end; after that SetTimeText stops updating until
    /// RemoveCrafting clears it.
    /// </summary>
    public ObscuredBool isDone;
    public GameObject doneButtons;
    public GameObject bloodStoneButtons;
    public GameObject InstaFinish;
    public Item Item;
    public ObscuredBool IsBloodStone;
    /// <summary>
    /// While this is true, ShowInstaFinish keeps the instant-finish button hidden.
    /// </summary>
    public ObscuredBool IsWaitingForServerResponse;

    

	public void Init(GameObject craftingObject, int index)
	{
        var craftando = Singleton<Character>.Instance.GetCraft(index);
        Index = index;
        IsWaitingForServerResponse = false;
		timeLabel = craftingObject.transform.Find("TimeLabel").GetComponent<UILabel>();
        doneButtons = craftingObject.transform.Find("DoneButtons").gameObject;
        bloodStoneButtons = craftingObject.transform.Find("BloodstonePickUp").gameObject;
        InstaFinish = craftingObject.transform.Find("InstaFinish").gameObject;
		craftSprite = craftingObject.transform.Find("Sprite").GetComponent<UITexture>();
		craftUiSprite = craftingObject.transform.Find("craftUiSprite").GetComponent<UISprite>();
        CostLabel = InstaFinish.transform.Find("CostLabel").GetComponent<UILabel>();
        craftUiSprite.spriteName = string.Empty;
        craftUiSprite.gameObject.SetActive(false);
        var bsLabel = craftUiSprite.transform.Find ("Label").GetComponent<UILabel>();
        // Shows the bloodstone yield from game settings as xN.
        if (bsLabel != null) bsLabel.text = "x" + GameSettings.get().BloodstonesGainedFromCrafting;
        if (craftando != null) {
            craft = craftando;
            SetPresentation(craft.ItemId);
        }
        doneButtons.SetActive(false);
        InstaFinish.SetActive(false);
        bloodStoneButtons.SetActive(false);
    }
    public DateTime GetTimeLeft(DateTime compareWith)
    {
        // The remaining ticks are wrapped in a DateTime so that its Hour and Minute read as time
        // left. This throws if FinishTime is already behind compareWith, which SetTimeText avoids
        // with its 10-second check.
        return new DateTime(craft.FinishTime - compareWith.Ticks);
        
    }
    public void RemoveCrafting()
	{
        Singleton<Character>.Instance.RemoveCraft(craft);
        craft = null;
        timeLabel.text = string.Empty;
        InstaFinish.SetActive(false);
        doneButtons.SetActive(false);
        bloodStoneButtons.SetActive(false);
        craftSprite.mainTexture = null;
        craftUiSprite.spriteName = string.Empty;
        craftSprite.gameObject.SetActive(false);
        craftUiSprite.gameObject.SetActive(false);
        IsBloodStone = false;
        isDone = false;
        IsWaitingForServerResponse = false;
    }

	public void SetTimeText()
	{
		if(craft == null || isDone)return;
		
		// A craft counts as done from 10 seconds before its finish time; bloodstone crafts get the
		// pick-up buttons instead of the done buttons.
		if(craft.FinishTime - TimeSpan.TicksPerSecond * 10 < DateTime.UtcNow.Ticks) {
            if (craft.IsBloodStone()) {
                doneButtons.SetActive(false);
                bloodStoneButtons.SetActive(true);
            }
            else {
                doneButtons.SetActive(true);
                bloodStoneButtons.SetActive(false);
            }
            InstaFinish.SetActive(false);
            isDone = true;
            timeLabel.text = "Done!";
            return;
        }
		var dateTime = GetTimeLeft(DateTime.UtcNow);
        CostLabel.text = GetCostForCrafting(dateTime).ToString();
        timeLabel.text = TimeHandler.ToTimeString(dateTime);
        ShowInstaFinish();
    }

    public int GetCostForCrafting(DateTime myDate)
    {
       // The cost is 1 plus the per-minute rate times the whole minutes left, and seconds are not
       // charged. For example, 1 h 30 min at rate 2 gives 1 + 30*2 + 60*2 = 181.
       return 1+(int)((float)myDate.Minute * GameSettings.get().FinishCraftCostPerMinute +myDate.Hour * 60 * GameSettings.get().FinishCraftCostPerMinute);
				
    }
    public void ShowInstaFinish()
    {
        if (!IsWaitingForServerResponse) {
            // The instant-finish button appears only after a reset or once Westwood Farm has been
            // visited.
            if (Singleton<Character>.Instance.ResetCount > 0 || Singleton<Character>.Instance.HaveVisitedPlace(WorldPartId.WestwoodFarm))
            {
                InstaFinish.SetActive(true);
            }
        }
    }

    
	public void SetPresentation(ObscuredInt itemid)
    {

        // Bloodstone crafts show a fixed sprite and return before SetTimeText, so their countdown
        // starts with the next SetTimeText call.
        if (itemid == GameConstants.BloodStoneId) {
            craftUiSprite.spriteName = "bloodstone";
            craftUiSprite.gameObject.SetActive(true);
            IsBloodStone = true;
            return;
        }
        var item = Singleton<ItemRepository>.Instance.GetItem(itemid);
        // An unknown item id leaves the slot without an icon.
        if (item == null) return;
        Item = item;
        craftSprite.mainTexture = Item.GetIconTexture(Singleton<Character>.Instance);
        craftSprite.gameObject.SetActive(true);
        IsBloodStone = false;
        SetTimeText();
    }
    
}
