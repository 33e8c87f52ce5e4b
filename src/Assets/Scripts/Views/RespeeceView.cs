/*
 * Offers a respec paid in gold or in dark shards and shows both prices when opened. A paid respec
 * calls Repecce, deducts the cost, forces a store reset, saves and hides the view. Lacking gold
 * shows a notice, while lacking shards opens the cosmetics view in buy-shards mode.
 */
using UnityEngine;

public class RespeeceView  : View 
{
	public UILabel goldCost;
    public UILabel shardsCost;

    public override void Init(object data, object secondaryData = null)
	{
		goldCost.text = GameConstants.GetRespecceCost().ToString();
	    shardsCost.text = GameConstants.GetRespecceCostShards().ToString();
	}

	public void CloseView()
	{
		Close();
	}

	public void RespecceGold()
	{
		var cost = GameConstants.GetRespecceCost();
		// Affordability is checked before Repecce, so a failed check changes nothing.
		if (Singleton<Character>.Instance.CanAfford(cost))
		{
			Singleton<Character>.Instance.Repecce();
			Singleton<Character>.Instance.RemoveGold(cost);
			Singleton<ShopManager>.Instance.ForceResetStore();
			PersistenceManager.SaveData();
			MonoSingleton<ViewManager>.Instance.HideView(ViewType.RespeeceView);
			return;
		}

		// Not having enough gold only shows a notice, and the respec view stays open.
		var confirmPopup = new ConfirmPopUp();
		confirmPopup.text = "Not enough gold!";
		confirmPopup.OnConfirm = () => 
		{	
			MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
		};

		MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopup);
	}

    public void RespecceShards()
    {
		var cost = GameConstants.GetRespecceCostShards();
        if (Singleton<Character>.Instance.CanAffordDarkShards(cost))
        {
            Singleton<Character>.Instance.Repecce();
			// The shard spend is reported to analytics before the shards are removed.
			Singleton<Analytics>.Instance.ShardSpend("respec", "respec", cost);
			Singleton<Character>.Instance.RemoveDarkShards(cost);
            Singleton<ShopManager>.Instance.ForceResetStore();
            PersistenceManager.SaveData();
            MonoSingleton<ViewManager>.Instance.HideView(ViewType.RespeeceView);
            return;
        }

	    // A player short on shards goes to the shard purchase screen tagged with source Respec, as
	    // GetMoreShards does.
	    MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Cosmetics, new OpenCosmeticView
	    {
	        openAsBuyShards = true,
	        PurchaseSource = "Respec"
	    });
    }

    public void GetMoreShards()
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Cosmetics, new OpenCosmeticView
        {
            openAsBuyShards = true,
            PurchaseSource = "Respec"
        });
    }
}
