/*
 * Lets the player enter a redeem code, sends it upper-cased to the backend, and applies the reward
 * type the backend returns. PressRedeem hides the send button while the request runs. The callback
 * either shows the backend's message for a rejected code, or grants gold, a level, an item,
 * support status, shards, bloodstones or quest progress and then records the code and saves. Each
 * popup's confirm hides both the popup and this view, and Init shows the send button again for the
 * next use.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class RedeemView : View 
{
	public UIInput redeemcode;
	public UIButton sendButton;

	public override void Init(object data, object secondaryData = null)
	{
		sendButton.gameObject.SetActive (true);
		redeemcode.value = "";
	}

	public void PressRedeem()
	{
		var code = redeemcode.value;
		// An empty input sends nothing and leaves the send button visible.
		if (string.IsNullOrEmpty(code))
		{
			return;
		}
		// Upper-casing with the invariant culture means "abc" and "ABC" send the same code.
		code = code.ToUpperInvariant ();

		// Hiding the button stops a second send while the request is pending; it only reappears
		// through Init.
		sendButton.gameObject.SetActive (false);
		Backend.Instance.RedeemCode(delegate(Redeem redeem, string message)
	    {
			// A null redeem means the code was rejected: the backend message is shown, and nothing
			// is granted or recorded.
			if (redeem == null)
			{
                ConfirmPopUp confirmPopup = new ConfirmPopUp();
                confirmPopup.text = message;
                confirmPopup.OnConfirm = () =>
                {
                    MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
                    MonoSingleton<ViewManager>.Instance.HideView(ViewType.RedeemCode);
                };
                MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopup);
				return;
			}

			switch(redeem.redeem)
			{
				case RedeemType.GOLD:
					Singleton<Character>.Instance.AddGold (redeem.amount);
					ShowOkMessage(redeem.amount + " Gold Received!");
					break;
				case RedeemType.XP:
					// The grant is the gap to the target level's XP: if that level needs 5000 XP
					// and the character has 3200, 1800 is added.
					var targetXp = CharacterXpHandler.GetXpRequiredToReachLevel(redeem.amount);
					var currentXp = Singleton<Character>.Instance.Xp;
					var difference = targetXp - (int)currentXp;
					Singleton<Character>.Instance.AddXP (difference);
		            ShowOkMessage("Level " + redeem.amount + " Reached!");
                    break;
			    case RedeemType.ITEM:
			        // amount is tried first as a cosmetic id, and only when no cosmetic matches is
			        // it looked up as an item id.
			        var cosmetic = Singleton<CosmeticManager>.Instance.GetCosmetic(redeem.amount);
			        if (cosmetic != null)
			        {
			            Singleton<Character>.Instance.AddCosmetic(cosmetic.Id);
                        ShowOkMessage(cosmetic.Name + " Received!");
                        break;
			        }

                    Item item = Singleton<ItemRepository>.Instance.GetItem(redeem.amount);
                    // If neither lookup matches, no popup is shown, but the code is still recorded
                    // below.
                    if (item != null)
                    {
                        ShowOkMessage(item.Name + " Received!");
                        Singleton<CharacterInventory>.Instance.TryAddItem(item);
                    }
					break;
				case RedeemType.SUPPORT:
					// amount is cast straight to SupportType; the local character is updated
					// first, and the server call only logs a warning if it reports failure.
					var supportTypeRedeem = (SupportType)redeem.amount;
                    Singleton<Character>.Instance.SetSupporter(supportTypeRedeem);
                    Backend.Instance.SetPlayerSupporter(x =>
                        {
                            if (x == false)
                            {
                                UnityEngine.Debug.LogWarning("Could not set player supporttype on server!");
                            }
                        },
                        supportTypeRedeem);

                    Singleton<Ads>.Instance.SetUnseenBarrelsAsSeen();
                    ShowOkMessage("Support Received!");
					break;
				case RedeemType.DARKSHARDS:
					Singleton<Character>.Instance.AddDarkShards (redeem.amount);
                    ShowOkMessage(redeem.amount + " Shards Received!");
                    break;
			    // FULLVERSION grants nothing and shows no popup, but it is still recorded.
			    case RedeemType.FULLVERSION:
			        break;
			    case RedeemType.BLOODSTONES:
			        Singleton<Character>.Instance.AddBloodStones(redeem.amount);
			        ShowOkMessage(redeem.amount + " Bloodstones received!");
                    break;
			    case RedeemType.MAINSTORY:
			        AdminPanel.SetMainQuestProgress(redeem.amount);
                    // Quest progress is set directly, and confirming the popup quits the
                    // application, in line with the restart request in the message.
                    ShowOkMessage(redeem.amount + " Quest progress received. Please restart game!", () =>{UnityEngine.Application.Quit();});
			        break;
			    case RedeemType.RESETCOUNT:
			        // Sets main quest progress to a fixed value and overwrites ResetCount with
			        // amount, then quits on confirm as MAINSTORY does.
			        AdminPanel.SetMainQuestProgress(571);
			        Singleton<Character>.Instance.ResetCount = redeem.amount;
			        ShowOkMessage(redeem.amount + " Quest progress and Rebirth received. Please restart game!", () => { UnityEngine.Application.Quit(); });
			        break;
			}
			// Each applied code is logged as its type name and amount, for example "GOLD 500", and
			// saved at once.
			Singleton<Character>.Instance.redeemCodes.Add ((ObscuredString)(redeem.redeem + " " + redeem.amount));
            PersistenceManager.SaveData();
	    }, code);
	}

    private void ShowOkMessage(string message, System.Action action = null)
    {
        // The optional action runs after both views are hidden; MAINSTORY and RESETCOUNT pass
        // Application.Quit.
        ConfirmPopUp confirmPopup = new ConfirmPopUp();
        confirmPopup.text = message;
        confirmPopup.OnConfirm = () =>
        {
            MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
            MonoSingleton<ViewManager>.Instance.HideView(ViewType.RedeemCode);
            if (action != null)
            {
                action();
            }
        };
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopup);
    }

    public override void Close()
    {
		base.Close ();
	}
}
