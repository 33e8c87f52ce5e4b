// mainscene's shop of cosmetics and real-money purchases: the cosmetics view (its preview, the list's item prefab, the
// more-shards panel and the support tab), the support view (IAPView), the message box's purchase button, the redeem view,
// and the Codeless IAP buttons and listener for GameConstants' product ids wired to the game's handlers, as the scene did.
// (scripts added by hand: one added through Host.Child would stand in for every placeholder of its type in the scene)
using UnityEngine;
using UnityEngine.Purchasing;
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void EconomyViews()
	{
		ViewManager vm = Object.FindObjectOfType<ViewManager>();
		CosmeticsView c = vm.CosmeticView;
		IAPView iap = vm.IapView;

		Preview(c.characterAppearanceController);
		c.grid.transform.SetParent(c.scrollView.transform, false);
		// One cosmetic of the list (kept in a hidden holder as the prefab): price, name, picture, the dummies of colour items,
		// the helmet's bonus and the wings' bonus marks; pressing it previews the cosmetic.
		GameObject item = c.cosmeticsPrefab;
		item.transform.SetParent(Host.Inactive(Host.Child(c, "Prefabs")).transform, false);
		item.AddComponent<CosmeticButton>();
		foreach (string n in new[] { "CostLabel", "Name", "helmetbonus" }) Widget<UILabel>(item, n);
		Widget<UITexture>(item, "Sprite");
		foreach (string n in new[] { "dummy_f", "dummy_m" }) Host.Inactive(Host.Child(item, n));
		for (int i = 1; i <= 5; i++) Widget<UILabel>(Widget<UISprite>(item, "bonus" + i), "Label");
		foreach (GameObject b in new[] { c.Bonus1, c.Bonus2, c.Bonus3, c.Bonus4, c.Bonus5 }) Widget<UILabel>(b, "Label");
		c.buyButton.onClick.Add(new EventDelegate(c.BuyItem));
		foreach (GameObject g in new[] { c.notEnoigh, c.purchaseDialog, c.moreShards }) Host.Inactive(g);

		// The more-shards panel: the four shard packs; the support tab: the three tiers (their results go to the support view).
		string[] packs = { GameConstants.IAP_ID_SHARDS1, GameConstants.IAP_ID_SHARDS2, GameConstants.IAP_ID_SHARDS3, GameConstants.IAP_ID_SHARDS4 };
		for (int i = 0; i < packs.Length; i++) IapButton(Host.Child(c.moreShards, "Shards" + (i + 1)), packs[i], c.startPurchase, c.OnPurchaseCompleted, c.OnPurchaseFailed);
		var tiers = new[] { (c.supportButton, iap.supportButton, GameConstants.IAP_ID_SUPPORTER), (c.patronButton, iap.patronButton, GameConstants.IAP_ID_PATRON), (c.guardianButton, iap.guardianButton, GameConstants.IAP_ID_GUARDIAN) };
		foreach (var (inCosmetics, inIap, id) in tiers)
		{
			inCosmetics.transform.SetParent(c.supportObject.transform, false);
			IapButton(inCosmetics, id, c.startPurchase, iap.OnPurchaseCompleted, iap.OnPurchaseFailed);
			IapButton(inIap, id, iap.startPurchase, iap.OnPurchaseCompleted, iap.OnPurchaseFailed);
		}
		c.ThankYouText.transform.SetParent(c.supportObject.transform, false);

		// The listener takes the results no active button takes; the message box's purchase button is the full version's.
		var listener = Host.SceneObject("IAPListener", typeof(IAPListener), typeof(ALNERELIapListener));
		var handler = listener.GetComponent<ALNERELIapListener>();
		listener.GetComponent<IAPListener>().onPurchaseComplete.AddListener(handler.OnPurchaseCompleted);
		listener.GetComponent<IAPListener>().onPurchaseFailed.AddListener(handler.OnPurchaseFailed);
		ConfirmPopUpView popUp = vm.confirmPopUpView;
		IapButton(popUp.IAPButton, GameConstants.IAP_ID_FULLVERSION, handler.startPurchase, handler.OnPurchaseCompleted, handler.OnPurchaseFailed);
		popUp.OkButton.onClick.Add(new EventDelegate(popUp.PressYes));
		popUp.ConfirmButton.onClick.Add(new EventDelegate(popUp.PressYes));
		popUp.DeclineButton.onClick.Add(new EventDelegate(popUp.PressNo));

		vm.RedeemView.sendButton.onClick.Add(new EventDelegate(vm.RedeemView.PressRedeem));

		// The victory view's boost event: its offer (labels, picture) and its buttons: by ad, with shards, skip, support (no ads).
		VictoryView v = vm.victoryView;
		foreach (Component w in new Component[] { v.boostCost, v.boostHeading, v.boostMultiplier, v.boostChestDesc, v.shardsLabelBoostEvent, v.boostTexture, v.bsAmount })
			w.transform.SetParent(v.boostparent.transform, false);
		var boostButtons = new (GameObject, EventDelegate.Callback)[] { (v.adButton, v.AdBooster), (v.buyBoostButton, v.BuyBooster), (v.skipButton, v.SkipBooster), (v.noAdsButton, v.ShowBuySupport) };
		foreach (var (button, press) in boostButtons)
		{
			button.transform.SetParent(v.boostparent.transform, false);
			button.AddComponent<UIButton>().onClick.Add(new EventDelegate(press));
		}
		foreach (UILabel l in new[] { v.adAvailable, v.adNotAvaible, v.freeAd }) l.transform.SetParent(v.adButton.transform, false);
		Host.Inactive(v.boostparent);
	}

	// A Codeless IAP button: a tap starts the game's loading window and asks the store for the product; the results go to the handlers.
	static void IapButton(GameObject go, string productId, EventDelegate.Callback start, System.Action<Product> completed, System.Action<Product, PurchaseFailureReason> failed)
	{
		var b = go.AddComponent<IAPButton>();
		b.productId = productId;
		b.onPurchaseComplete.AddListener(completed);
		b.onPurchaseFailed.AddListener(failed);
		UIButton ui = go.AddComponent<UIButton>();
		ui.onClick.Add(new EventDelegate(start));
		ui.onClick.Add(new EventDelegate(b.PurchaseProduct));
	}
}
