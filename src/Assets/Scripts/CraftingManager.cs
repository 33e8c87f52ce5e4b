/*
 * Runs the crafting panel, which has three slots. Each slot is a CraftPresentation bound to a
 * button object, and the player can start, cancel, insta-finish, pick up or drink the craft in it,
 * with the crafts themselves stored on Character. Start records the panel's hidden position,
 * starts a once-per-second UpdateCrafting loop, builds the three presentations, and either
 * restores still-running crafts to the Hud or drops expired ones. Bloodstone crafts check time
 * against Backend server time, and the slot's IsWaitingForServerResponse flag stops a second
 * request while one is pending. Other crafts use the local UTC clock, and most state changes end
 * with PersistenceManager.SaveData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CraftingManager : MonoSingleton<CraftingManager> {
	/// <summary>
	/// Slot whose recipe buttons are currently fanned out, or null when none is. AddCraft reads its
	/// craftButtonId, so this must be set before a recipe is chosen.
	/// </summary>
	public CraftButton activeCraftingObject;
	/// <summary>
	/// Third slot's object. It is active only when the ExtraPocket skill modifier is above zero,
	/// and UpdateCrafting skips the third presentation while it is inactive.
	/// </summary>
	public GameObject UnlockableCraftingObject;
	/// <summary>
	/// Indexed by craftButtonId cast to int in every public action. The three elements start null
	/// and are created in Start.
	/// </summary>
	public CraftPresentation[] craftPresentations = new CraftPresentation[3];
	public GameObject crafting;
	public List<GameObject> craftingObjects = new List<GameObject>();
	public GameObject craftingParent;
	public List<GameObject> craftingRecepies = new List<GameObject>();
	/// <summary>
	/// Flipped at the very end of ToggleCrafting. UpdateCrafting refreshes time text only while
	/// this is true.
	/// </summary>
	public bool isShowingCrafting;

	Vector3 showing;
	Vector3 notShowing;

	public UITexture potionTexture;
	public UISprite exlamationSprite;
	public UILabel notAvaibleLabel;

	public GameObject craftPrefab;

	public GameObject craftPrefabTravelPotion;

	public GameObject craftPrefabEncounter;

	public GameObject bloodStonecraftPrefab;

	void Awake() {
		// Collapses and disables all recipe buttons before any input arrives. craftingObjects must
		// not be empty here, or First throws.
		ResetReceptButtons (craftingObjects.First());
	}

	// Use this for initialization
	void Start () {
		notShowing = craftingParent.transform.localPosition;
		// For example, a hidden position of (500, 0, 0) gives a shown position of (300, 0, 0), and
		// ToggleCrafting moves it a further 100 left to (200, 0, 0) when ExtraPocket is owned.
		showing = new Vector3 (notShowing.x - 200f, notShowing.y, notShowing.z);

		notAvaibleLabel.gameObject.SetActive(false);
		// Cancelling first keeps just one repeating UpdateCrafting timer on this component.
		CancelInvoke ("UpdateCrafting");
		InvokeRepeating ("UpdateCrafting", 0f, 1f);

		ActivateThirdPotionSlot ();

		craftPresentations[0] = new CraftPresentation();
		craftPresentations[1] = new CraftPresentation();
		craftPresentations[2] = new CraftPresentation();
		// Binds slots 0 to 2 to craftingObjects 0 to 2, so craftingObjects needs at least three
		// entries.
		craftPresentations[0].Init(craftingObjects[0], 0);
		craftPresentations[1].Init(craftingObjects[1], 1);
		craftPresentations[2].Init(craftingObjects[2], 2);

		// Looping over a separate list lets RemoveCraft change the character's list without
		// breaking the foreach.
		List<Craft> crafts = Character.Instance.GetCrafts().ToList();
		foreach(var craft in crafts)
		{
			// Only crafts in effect are checked: those still running are handed to the Hud, and
			// those past FinishTime are dropped from the character.
			if (craft.IsInEffect ()) 
			{
				if (craft.FinishTime > DateTime.UtcNow.Ticks)
				{
                    MonoSingleton<Hud>.Instance.AddActiveCraft(craft);
				} 
				else 
				{
					Character.Instance.RemoveCraft (craft);
				}
			}
		}
	}

	public void ActivateThirdPotionSlot()
	{
		// Any positive modifier unlocks the third slot.
		if (Character.Instance.skillManager.GetSkillModifer (SkillId.ExtraPocket) > 0f) {
			UnlockableCraftingObject.SetActive (true);
		} else {
			UnlockableCraftingObject.SetActive (false);
		}
	}

	public void InstaFinish(CraftButton craftButton)
	{
		CraftPresentation presentation = craftPresentations[(int)craftButton.craftButtonId];
	
		DateTime timeLeft = presentation.GetTimeLeft(DateTime.UtcNow);
		// The first cost uses the local clock. If the player cannot afford it, the cosmetics view
		// opens as a shard shop tagged "InstaFinish" and nothing else happens.
		int shardsCost = presentation.GetCostForCrafting(timeLeft);
		if (!Character.Instance.CanAffordDarkShards(shardsCost))
		{
   		    MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Cosmetics, new OpenCosmeticView() {
		       openAsBuyShards = true,
               PurchaseSource = "InstaFinish"
            });
			return;
		}

		// For bloodstone crafts, the cost is recomputed against server time before any shards are
		// charged.
		if (presentation.IsBloodStone)
		{
            if (H.OfflineMode)
            {
                ShowErrorPopUp();
                return;
            }

			// The button is hidden before the check, so repeated taps while a request is pending
			// only hide it again.
			presentation.InstaFinish.SetActive(false);
            if (presentation.IsWaitingForServerResponse)
			    return;
			    
		    presentation.IsWaitingForServerResponse = true;

            Backend.Instance.GetCurrentTime(delegate(long time)
		    {
			    DateTime currentTime = H.MillisToDateTime(time);
			    presentation.IsWaitingForServerResponse = false;
                // The slot may have been picked up, cancelled or finished while the request was
                // out, so it is rechecked. If the player can no longer afford the server-time
                // cost, nothing is charged.
                if (presentation != null && presentation.craft != null && !presentation.isDone) {

				    DateTime timeLeft2 = presentation.GetTimeLeft(currentTime);
				    int shardsCost2 = presentation.GetCostForCrafting(timeLeft2);
				    if (Character.Instance.CanAffordDarkShards(shardsCost2))
				    {
					    CompleteInstaFinish(presentation, shardsCost2);
				    }
                }
		    }, delegate
		    {
			    // ShowErrorPopUp clears the waiting flag, so the slot can be tried again.
			    ShowErrorPopUp(presentation);
		    });
		} 
		else 
		{
			CompleteInstaFinish(presentation, shardsCost);
		}
	}

	void CompleteInstaFinish(CraftPresentation presentation, int cost)
	{
		// FinishTime becomes now and BsFinishTime becomes zero, so the server-time comparison in
		// PickUpBloodstone passes for any positive server time.
		Character.Instance.RemoveDarkShards(cost);
		presentation.craft.FinishTime = DateTime.UtcNow.Ticks;
		presentation.craft.BsFinishTime = 0;
		// Refreshes the panel at once instead of waiting up to a second for the timer.
		UpdateCrafting ();
		if (presentation != null && presentation.Item != null) {
			Analytics.Instance.InstaFinishCrafting(presentation.Item.Name, cost);
		} else {
			Analytics.Instance.InstaFinishCrafting(string.Empty, cost);
		}
		PersistenceManager.SaveData ();
	}

	public void PickUp(CraftButton craftButton)
	{
		CraftPresentation presentation = craftPresentations[(int)craftButton.craftButtonId];
		
		// The item must fit in the inventory before the slot is cleared. If it does not, the craft
		// stays in place and a popup explains why.
		if (CharacterInventory.Instance.TryAddItem(presentation.Item))
		{
			// The animation reads presentation.craft, so it has to run before RemoveCrafting.
			PickUpAnimation (craftButton.gameObject, presentation);
			presentation.RemoveCrafting ();
			PersistenceManager.SaveData ();
		} 
		else 
		{
			var popUp = new ConfirmPopUp ();
			popUp.text = "No avaible item slot!";
			popUp.OnConfirm = delegate {
				MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
			};
			MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.ConfirmPopUp, popUp);
		}
	}

	public void PickUpBloodstone(CraftButton craftButton)
	{
		CraftPresentation presentation = craftPresentations[(int) craftButton.craftButtonId];

        if (H.OfflineMode)
        {
            ShowErrorPopUp();
            return;
        }

		// Only bloodstone slots are handled. Other slots are left unchanged apart from the offline
		// check.
		if (presentation.IsBloodStone)
		{
			presentation.bloodStoneButtons.SetActive(false);
			if (presentation.IsWaitingForServerResponse)
				return;
			
			presentation.IsWaitingForServerResponse = true;

		    Backend.Instance.GetCurrentTime(delegate(long time)
		    {
			    var currentTime = H.MillisToDateTime(time);
                if (presentation != null && presentation.craft != null) {
				    presentation.IsWaitingForServerResponse = false;

				    // Passes only once server time has gone past BsFinishTime, and only then are
				    // bloodstones awarded. Otherwise the craft is removed with no reward.
				    if (presentation.craft.BsFinishTime < currentTime.Ticks) {
					    var willBeFinished = new DateTime(presentation.craft.BsFinishTime);
					    H.print("WILL BE FINISHED TIME " + willBeFinished.Hour + ":" + willBeFinished.Minute + ":" +
					            willBeFinished.Second);
					    H.print("SERVER TIME IS " + currentTime.Hour + ":" + currentTime.Minute + ":" +
					            currentTime.Second);
					    PickUpAnimation(craftButton.gameObject, presentation);
					    presentation.RemoveCrafting();
					    // The bloodstone reward amount comes from GameSettings and is cast to int.
					    Character.Instance.AddBloodStones((int)GameSettings.get().BloodstonesGainedFromCrafting);
					    PersistenceManager.SaveData();
				    } 
				    else 
				    {
					    presentation.RemoveCrafting();
				    }
                }
		    }, delegate
		    {
			    ShowErrorPopUp(presentation);
		    });
		}
	}

	void ShowErrorPopUp(CraftPresentation presentation = null)
	{
		// The waiting flag is cleared even when no popup is shown, so the slot can retry later.
		if (presentation != null)
		{
			presentation.IsWaitingForServerResponse = false;
		}
		// The popup appears only in the scene named "mainscene".
		if (SceneManager.GetActiveScene().name != "mainscene")
		{
			return;
		}

		ConfirmPopUp popUp = new ConfirmPopUp();
		popUp.text = "No internet connection!";
		popUp.OnConfirm = delegate
		{
            MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
		};
		MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, popUp);
	}

	void PickUpAnimation(GameObject craftButton, CraftPresentation presentation)
	{
		GameObject temp;
		// The effect prefab is chosen by item: travel potion, then encounter potion, then
		// bloodstone, then the default.
		if (presentation.craft.ItemId == GameConstants.TravelPotionId)
		{
			temp = NGUITools.AddChild (this.gameObject, craftPrefabTravelPotion);
		} 
		else if (presentation.craft.ItemId == GameConstants.IncreaseEncounterPotionId)
		{
			temp = NGUITools.AddChild (this.gameObject, craftPrefabEncounter);
		} 
		else if (presentation.craft.IsBloodStone())
		{
			temp = NGUITools.AddChild (this.gameObject, bloodStonecraftPrefab);
		} 
		else 
		{
			temp = NGUITools.AddChild (this.gameObject, craftPrefab);
		}
		temp.transform.position = craftButton.transform.position;
		// The clone moves for 0.6 seconds toward a point 0.2 left of the Hud VampireMenu while
		// shrinking to 0.4 scale. It is destroyed at 0.7 seconds, just after both tweens end.
		TweenPosition.Begin(temp, 0.6f, (MonoSingleton<Hud>.Instance.VampireMenu.transform.localPosition - Vector3.right * 0.2f));
		TweenScale.Begin(temp, 0.6f, new Vector3 (0.4f,0.4f,0.4f));
		Destroy (temp, 0.7f);
	}

	public void DrinkNow(CraftButton craftButton)
	{
		CraftPresentation presentation = craftPresentations[(int)craftButton.craftButtonId];

		UsableItem item = presentation.Item as UsableItem;
		Character.Instance.DrinkPotion (item, presentation);
		// A travel potion keeps its slot, and the HP label is not refreshed. Every other potion
		// clears the slot and refreshes the HP label.
		if (item.ID != GameConstants.TravelPotionId) {
			presentation.RemoveCrafting ();
            MonoSingleton<Hud>.Instance.SetHPLabel();
		}
		PersistenceManager.SaveData ();
	}

	void UpdateCrafting()
	{
		bool hasEmptyCraftSlot = false;
		bool showPotion = false;
		// index counts slots from 1, so 3 means the third slot, which is skipped while it is
		// locked.
		int index = 1;
		foreach (CraftPresentation presentation in craftPresentations) {
			if (!UnlockableCraftingObject.activeInHierarchy && index == 3)
				continue;

			if (presentation != null && presentation.craft != null) {
				if (isShowingCrafting)
				{
					presentation.SetTimeText();
				}
				if(presentation.isDone)
				{
					showPotion = true;
				}
			} 
			else 
			{
				hasEmptyCraftSlot = true;
			}
			index++;
		}

		// Example: if slot 2 is empty, the exclamation mark shows and the potion icon is dimmed at
		// x 8.3. If every counted slot is full and one is done, the exclamation mark hides and the
		// icon shows at full alpha at x 0.
		if (hasEmptyCraftSlot) {
			exlamationSprite.gameObject.SetActive(true);
			potionTexture.alpha = 0.25f;
			potionTexture.gameObject.transform.localPosition = new Vector3 (8.3f, -1.1f, 0f);
		} 
		else 
		{
			exlamationSprite.gameObject.SetActive(false);
			if(showPotion)
			{
				potionTexture.alpha = 1f;
			}
			else 
			{
				potionTexture.alpha = 0.25f;
			}
			potionTexture.gameObject.transform.localPosition = new Vector3 (0f, -1.1f, 0f);
		}

		// Second pass: any craft in effect whose FinishTime has passed is removed from both the
		// Hud and the character.
		List<Craft> crafts = Character.Instance.GetCrafts();
		long time = DateTime.UtcNow.Ticks;
		for(int i = 0; i < crafts.Count; i++)
		{
			if (crafts[i].FinishTime < time && crafts [i].IsInEffect ()) 
			{
                MonoSingleton<Hud>.Instance.RemoveActiveCraft((int)crafts[i].ItemId);
				Character.Instance.RemoveCraft (crafts[i]);
			}
		}
	}

	public void PressCraftButton(CraftButton craftButton)
	{
        MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();

		CraftPresentation presentation = craftPresentations [(int)craftButton.craftButtonId];
		// Presses are ignored while a server request for this slot is pending.
		if(presentation.IsWaitingForServerResponse)
		{
			return;
		}
		if (presentation.craft != null)
		{
			if (presentation.isDone)
				return;
			var popUp = new ConfirmPopUp ();
			popUp.text = "Cancel crafting?";
			popUp.HideHud = false;
			popUp.OnDecline = delegate {
                MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
			};
			popUp.OnConfirm = delegate {
				// Rechecked because the craft can finish while the popup is open, and a finished
				// craft is not cancelled.
				if (!presentation.isDone) 
				{
					presentation.RemoveCrafting ();
					PersistenceManager.SaveData ();
				}
                MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
			};
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, popUp);
		} 
		else 
		{
			ResetReceptButtons (craftButton.gameObject);
			// Pressing the active empty slot again only collapses its recipes. Pressing a
			// different empty slot fans the recipes out around it.
			if (activeCraftingObject == craftButton) {
				activeCraftingObject = null;
			} else {
				ActivateReceptButtons ();

				// Positions run 95, 190 and 285 units below the button, then the same distances
				// above. Recipes are placed in that order.
				Vector3[] targetPositions = new Vector3[6];
				targetPositions [0] = new Vector3 (craftButton.transform.localPosition.x, craftButton.transform.localPosition.y - 95f, 0f);
				targetPositions [1] = new Vector3 (craftButton.transform.localPosition.x, craftButton.transform.localPosition.y - 190f, 0f);
				targetPositions [2] = new Vector3 (craftButton.transform.localPosition.x, craftButton.transform.localPosition.y - 285f, 0f);
				targetPositions [3] = new Vector3 (craftButton.transform.localPosition.x, craftButton.transform.localPosition.y + 95f, 0f);
				targetPositions [4] = new Vector3 (craftButton.transform.localPosition.x, craftButton.transform.localPosition.y + 190f, 0f);
				targetPositions [5] = new Vector3 (craftButton.transform.localPosition.x, craftButton.transform.localPosition.y + 285f, 0f);
				int i = 0;
				activeCraftingObject = craftButton;
				foreach (GameObject receptObject in craftingRecepies) 
				{

					ChooseRecepitButton recept = receptObject.GetComponent<ChooseRecepitButton> ();
					if (recept.itemId == GameConstants.TravelPotionId) 
					{

						// The travel potion unlocks through quest part 121 or a visit to the swamp
						// village, and the encounter potion through quest part 131. Bloodstone
						// appears when the Hud forge button is shown.
						if (Singleton<QuestManager>.Instance.GetQuestPart(121).Status == QuestStatus.Finished || HaveVisitedNonCityPlaceThatEnablesTraveling())
						{
							receptObject.gameObject.SetActive(true);
						} 
						else 
						{
							receptObject.gameObject.SetActive(false);
							continue;
						}
					} 
					else if (recept.itemId == GameConstants.IncreaseEncounterPotionId) 
					{
						if (Singleton<QuestManager>.Instance.GetQuestPart(131).Status == QuestStatus.Finished)
						{
							receptObject.gameObject.SetActive(true);
						} 
						else 
						{
							receptObject.gameObject.SetActive(false);
							continue;
						}
					}
					else if (recept.itemId == GameConstants.BloodStoneId) 
					{
						if (MonoSingleton<Hud>.Instance.ShowForgeButton())
						{
							receptObject.gameObject.SetActive(true);
						} 
						else 
						{
							receptObject.gameObject.SetActive(false);
							continue;
						}
					}

					// A hidden recipe hits continue before i is incremented, so visible recipes
					// fill positions without gaps. For example, if the travel recipe is hidden,
					// the next recipe takes the first position below.
					TweenPosition.Begin (receptObject, 0.15f, targetPositions [i++]);
				}
			}
		}	
	}

	public bool HaveVisitedNonCityPlaceThatEnablesTraveling ()
	{

		// This is the only place checked.
		if (Character.Instance.HaveVisitedPlace(WorldPartId.NiwokeeSwampVillage))
		{
			return true;
		}

		return false;
	}
		
	public void AddCraft (ChooseRecepitButton craftButton)
	{
		Craft craft = new Craft ();
		DateTime time = DateTime.UtcNow;
		// The target slot is activeCraftingObject. Nothing happens if that slot already holds a
		// craft or is waiting on the server.
		CraftPresentation presentation = craftPresentations [(int)activeCraftingObject.craftButtonId];
		if (presentation.craft != null)
		{
			return;
		}
		if(presentation.IsWaitingForServerResponse)
		{
			return;
		}
		
		if(craftButton.itemId == GameConstants.BloodStoneId)
		{
            if (H.OfflineMode)
            {
                ShowErrorPopUp();
                return;
            }
			presentation.doneButtons.SetActive(false);
			presentation.IsWaitingForServerResponse = true;
			// Recipes are collapsed right away, so StartCraft is later called with hideRecept
			// false.
			ResetReceptButtons (craftingObjects.First());
			Backend.Instance.GetCurrentTime(delegate(long time2)
			{
                // If the slot was filled while the request was out, the result is ignored.
                if (craft != null && presentation.craft == null)
                {
				    presentation.IsWaitingForServerResponse = false;
				    var serverTime = H.MillisToDateTime(time2);
				    H.print("SERVER TIME AT START "+serverTime.Hour+":"+serverTime.Minute+":"+serverTime.Second);
				    // Example: with secondsToCraft 60, BsFinishTime is 55 seconds after server
				    // time, while StartCraft sets the local FinishTime 59 seconds after local now.
				    craft.BsFinishTime = serverTime.Ticks + (craftButton.secondsToCraft - 5) * TimeSpan.TicksPerSecond;
				    var willBeFinished = new DateTime(craft.BsFinishTime);
				    H.print("WILL BE FINISHED "+willBeFinished.Hour+":"+willBeFinished.Minute+":"+willBeFinished.Second);
				    StartCraft(craft, craftButton, presentation, false);
                }
			}, delegate {
				ShowErrorPopUp(presentation);
			});
		}
		else 
		{
			StartCraft(craft, craftButton, presentation);
		}
	}

	private void StartCraft(Craft craft, ChooseRecepitButton craftButton, CraftPresentation presentation, bool hideRecept = true)
	{
		// The local finish time is one second short of secondsToCraft. The craft is then linked to
		// the slot, given its item id, shown, added to the character and saved.
		craft.FinishTime = DateTime.UtcNow.AddSeconds (craftButton.secondsToCraft - 1).Ticks;
		craft.Index = presentation.Index;
		presentation.craft = craft;
		// The id is kept in the anti-cheat ObscuredInt type.
		ObscuredInt id = craftButton.GetComponent<ChooseRecepitButton> ().itemId;
		craft.ItemId = id;
		presentation.SetPresentation( id);
		Character.Instance.AddCraft (craft);
		if(hideRecept)
		{
			ResetReceptButtons (craftingObjects.First());
		}
		PersistenceManager.SaveData ();
	}
		
	void ResetReceptButtons(GameObject craftingObject)
	{
		foreach (GameObject receptObject in craftingRecepies) {
			// Every recipe is stacked on the given object's local position and disabled.
			// ActivateReceptButtons only re-enables them, leaving positions to PressCraftButton's
			// tweens.
			receptObject.transform.localPosition = new Vector3 (craftingObject.transform.localPosition.x, craftingObject.transform.localPosition.y, craftingObject.transform.localPosition.z);
			receptObject.GetComponent<UIButton> ().isEnabled = false;
		}
	}

	void ActivateReceptButtons()
	{
		foreach (GameObject receptObject in craftingRecepies) 
		{
			receptObject.GetComponent<UIButton> ().isEnabled = true;
		}
	}

	void TurnOffAvailbleLabel()
	{
		// Called by name three seconds after ToggleCrafting shows the label. Each new press
		// cancels the pending call and restarts that delay.
		notAvaibleLabel.gameObject.SetActive (false);
	}

	public void TurnOffCraftingIfItsShowing()
	{
		if (isShowingCrafting) {
			ToggleCrafting ();
		}
	}

	public void ToggleCrafting()
	{
		// Opening needs the current world part to be a crafting area. Closing is always allowed.
		if (!isShowingCrafting && !BrewToggleButton.craftingAreas.ContainsKey(CharacterMovement.Instance.GetCurrenWorldPartId())) 
		{
			notAvaibleLabel.gameObject.SetActive (true);
			CancelInvoke ("TurnOffAvailbleLabel");
			Invoke ("TurnOffAvailbleLabel", 3f);
			return;
		}

		MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();

		if(!isShowingCrafting)
		{
			foreach(CraftPresentation presentation in craftPresentations)
			{
				// On open, a done bloodstone slot shows its bloodstone buttons, another done slot
				// shows its done buttons, and a running slot shows insta-finish.
				if(presentation.isDone)
				{
					if(presentation.IsBloodStone)
					{
						presentation.doneButtons.SetActive(false);
						presentation.InstaFinish.SetActive(false);
						presentation.bloodStoneButtons.SetActive(true);
					} 
					else 
					{
						presentation.doneButtons.SetActive(true);
						presentation.InstaFinish.SetActive(false);
						presentation.bloodStoneButtons.SetActive(false);
					}
				} 
				else if( presentation.craft != null )
				{
					presentation.ShowInstaFinish();
				}
			}
			Vector3 showingLeft = showing;
			if (Character.Instance.skillManager.GetSkillModifer (SkillId.ExtraPocket) > 0f) 
			{
				showingLeft += Vector3.left * 100f;
			}
			TweenPosition.Begin(craftingParent, 0.3f, showingLeft);
		} 
		else 
		{
			// On close, the recipes collapse, the active slot is cleared and every slot's buttons
			// are hidden before the panel slides back.
			ResetReceptButtons (craftingObjects.First());
			activeCraftingObject = null;
			foreach(CraftPresentation presentation in craftPresentations)
			{
				presentation.doneButtons.SetActive(false);
				presentation.InstaFinish.SetActive(false);
				presentation.bloodStoneButtons.SetActive(false);
			}
			TweenPosition.Begin(craftingParent, 0.3f, notShowing);
		}

		foreach(CraftPresentation presentation in craftPresentations)
		{
			presentation.SetTimeText();
		}	

		// Flipped last, so the branches above see the state from before the toggle.
		isShowingCrafting = !isShowingCrafting;
	}
}
