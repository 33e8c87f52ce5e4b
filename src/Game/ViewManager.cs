/*
 * Holds the game's UI views and tracks the open ones in viewStack, in the order they were opened.
 * ActivateView maps a ViewType to its field, initialises the view, shows it and pushes it onto the
 * stack. The HideView overloads deactivate a view and turn the Hud buttons back on once the stack
 * is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewManager : MonoSingleton<ViewManager> {

	public ShopView shopView;
	public DialogView dialogView;
	public MapView mapView;
	public VampireView vampireView;
	public VictoryView victoryView;
	public CompareItemsView compareItemView;
	public ConfirmPopUpView confirmPopUpView;
	public MenuView menuView;
	public PvpResultView pvpResultView;
	public ChestView chestView;
	public TravelView travelView;
	public ChooseConjureDamageTypeView chooseConjureDamageType;
	public EndView endView;
	public RedeemView RedeemView;
	public IAPView IapView;
    public BrutalsView BrutalsView;
    public CosmeticsView CosmeticView;
    public RespeeceView RespeeceView;
    public ForgeView ForgeView;
    public ResetView ResetView;

    /// <summary>
    /// Open views, newest last; HideViewOnTop closes the last entry.
    /// </summary>
    List<View> viewStack = new List<View>();

	public void Awake() {
		vampireView.characterAppearanceController.gameObject.SetActive (false);
		dialogView.questLabel.ResetAndUpdateAnchors ();
	}

	/// <summary>
	/// An open chat window counts as one more view: two stacked views plus chat give 3.
	/// </summary>
	public int ViewCount () {
		int result = viewStack.Count;
		if(MonoSingleton<OnlineManager>.Instance.chatWindowOpen) result++;
		return result;
	}

	/// <summary>
	/// There is no check for an existing entry, so activating an open view pushes it twice, and
	/// List.Remove later drops only the first match.
	/// </summary>
	public View ActivateView(ViewType viewType, object data=null, object secondaryData=null) {
		MonoSingleton<Hud>.Instance.TurnOffButtonsForView(viewType);
		View view = GetViewFromType(viewType);
		view.Init (data, secondaryData);
		view.Show ();
		viewStack.Add (view);
		return view;	
	}

	public View AccessView(ViewType viewType) {
		return GetViewFromType (viewType);
	}

	public bool IsActive(ViewType viewType) {
		return GetViewFromType (viewType).gameObject.activeInHierarchy;
	}

	public void HideAllViews() {
		MonoSingleton<Hud>.Instance.ToogleButtons(true);
		// Passes removeFromStack as false because removing entries inside this foreach would break
		// the enumerator; the list is cleared once after the loop.
		foreach(View view in viewStack) {
			HideView(view, false);
		}
		viewStack.Clear();
	}

	/// <summary>
	/// The view must be on the stack: if no entry matches the mapped field, view stays null and the
	/// overload below throws on it.
	/// </summary>
	public void HideView(ViewType type) {
		View view=null;
		foreach(View v in viewStack) {
			if(v == GetViewFromType(type)) {
				view=v;
			}
		}
		HideView(view, true);
	}

	internal void HideView(View view, bool removeFromStack) {
		// A view whose GameObject is named MapView is never deactivated here; it is only removed
		// from the stack.
		if (!view.gameObject.name.Equals ("MapView")) {
			view.gameObject.SetActive(false);
		}
		if(removeFromStack) viewStack.Remove(view);
		if(viewStack.Count == 0) {
			MonoSingleton<Hud>.Instance.ToogleButtons(true);
		}
		MonoSingleton<Hud>.Instance.UpdateDynamicHud();
	}

	/// <summary>
	/// Any ViewType not listed here throws, so a new view needs both a field and a case in this
	/// switch.
	/// </summary>
	View GetViewFromType(ViewType viewType) {
		switch (viewType) {
			case ViewType.Shop: return shopView;
			case ViewType.Dialog: return dialogView;
            case ViewType.Map: return mapView;
			case ViewType.Vampire: return vampireView;
			case ViewType.Victory: return victoryView;
			case ViewType.CompareItem: return compareItemView;
			case ViewType.ConfirmPopUp: return confirmPopUpView;
			case ViewType.Menu: return menuView;
			case ViewType.PvpResult: return pvpResultView;
			case ViewType.Chest: return chestView;
			case ViewType.Travel: return travelView;
			case ViewType.EndView: return endView;
		    case ViewType.ChooseConjureDamageType: return chooseConjureDamageType;
            case ViewType.RedeemCode: return RedeemView;
            case ViewType.IapView: return IapView;
		    case ViewType.Brutals: return BrutalsView;
            case ViewType.Cosmetics: return CosmeticView;
            case ViewType.ForgeView: return ForgeView;
            case ViewType.RespeeceView: return RespeeceView;
            case ViewType.ShowReset: return ResetView;
		}
		throw new Exception("View not implemented");
	}

    /// <summary>
    /// Closes the most recently activated view; with an empty stack it only logs.
    /// </summary>
    internal void HideViewOnTop()
    {
        if (viewStack.Count == 0)
        {
            H.print("Trying to close view when none is open");
            return;
        }

        View view = viewStack[viewStack.Count - 1];
        HideView(view, true);
    }
}
