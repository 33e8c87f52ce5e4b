/*
 * Runs a shop screen: a scrolling grid of item rows built from a prefab, a detail panel for the
 * selected item, and buy and sell modes. Init takes a ShopArea, gets its stock from ShopManager,
 * sets each item's quality from the character's reset count, and picks the first category that has
 * stock. Buy mode lists storeItems filtered by category through FilterItems and SetItemList; sell
 * mode lists the character's unequipped inventory without filters. SetActiveItem fills the detail
 * panel and stores activeItem, which Buy, Sell and CompareItems act on. The tutorial shop hides
 * the tab and close buttons and closes itself after a purchase attempt.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopView : View 
{
    public UIGrid grid;
    public UIScrollView scrollview;
    public GameObject shopItemPrefab;

    /// <summary>
    /// Item shown in the detail panel; SetItemList sets it to null whenever the grid is rebuilt.
    /// </summary>
    private Item activeItem;
    public GameObject BuyButton;
    public GameObject SellButton;
    public GameObject CloseButton;
    public GameObject SellCategoryButton;
    public GameObject BuyCategoryButton;
	public GameObject ActiveItem;
    public UILabel coinLabel;
    public UILabel dpsLabel;
	public GameObject costLabel;

	public UIButton weaponFilter;
	public UIButton armorFilter;
	public UIButton potionFilter;
	public UIButton jewleryFilter;
    public UILabel buyLabel;
    public UILabel sellLabel;
    public UILabel weight;
    public UILabel itemRarity;
    public UIButton compareButton;
    public UILabel quality;
    public UISprite qualitySprite;

    /// <summary>
    /// Current stock of this shop; bought items leave it, and usable items are replaced.
    /// </summary>
    private  List<Item> storeItems = new List<Item>();
	private ObscuredBool isBuying = false;
	private WorldObjectId shopAreaId;
	/// <summary>
	/// Store whose id turns on the tutorial behaviour in Init and Buy.
	/// </summary>
	private WorldObjectId tutorialShopId = WorldObjectId.CaptainAngmarStore;
	/// <summary>
	/// Last category picked by FilterItems; SetBuyList reuses it when returning to buy mode.
	/// </summary>
	private ShopCategory currentCategory;

	public GameObject leftHandOnly;
	public GameObject rightHandOnly;
	
    public override void Init(object data, object secondaryData = null)
	{
		var shopArea = (ShopArea)data;
		shopAreaId = shopArea.id;
		storeItems = Singleton<ShopManager>.Instance.SetUpItems(shopArea);
	    foreach (var item in storeItems)
	    {
	        // Every stocked item gets upgrade level 0 and a quality that depends on ResetCount.
	        item.SetItemUpgrades(0,MonoSingleton<ResetManager>.Instance.GetItemQualityForStore(Singleton<Character>.Instance.ResetCount));
	    }
        costLabel.SetActive (false);
        quality.gameObject.SetActive(false);
		SetStartItems();
		dpsLabel.text = string.Empty;
		compareButton.gameObject.SetActive(false);

		// In the tutorial shop the buy and sell tabs and the close button stay hidden, so the
		// player can only buy from the starting list.
		if (shopAreaId == tutorialShopId)
		{
			SellCategoryButton.SetActive(false);
			BuyCategoryButton.SetActive(false);
			CloseButton.SetActive(false);
		}
		else
		{
			SellCategoryButton.SetActive(true);
			BuyCategoryButton.SetActive(true);
			BuyCategoryButton.GetComponent<UIButton>().isEnabled = false;
			// SetBuyList rebuilds the category SetStartItems settled on and marks the buy tab as
			// current.
			SetBuyList ();
		}
		grid.Reposition ();
		scrollview.ResetPosition ();
	}

	/// <summary>
	/// Shows the first category with stock, in the order weapon, armor, jewelry, potion; if all are
	/// empty it falls back to weapons, so one filter is still shown as selected.
	/// </summary>
	private void SetStartItems()
	{
		var itemsInStock = 0;
		itemsInStock = FilterItems (ShopCategory.weapon);
		if (itemsInStock != 0)
		{
			return;
		}
		itemsInStock = FilterItems (ShopCategory.armor);
		if (itemsInStock != 0)
		{
			return;
		}
		itemsInStock = FilterItems (ShopCategory.jewlery);
		if (itemsInStock != 0)
		{
			return;
		}
		itemsInStock = FilterItems (ShopCategory.potion);
		if(itemsInStock != 0)
		{
			return;
		}
		itemsInStock = FilterItems (ShopCategory.weapon);
	}

	/// <summary>
	/// Enables every filter button, then disables the chosen one to mark it selected, and returns
	/// how many rows were built. Handheld items appear only under weapons, because the armor filter
	/// excludes PrimaryType.HandHeld. A category outside the four cases leaves all filters enabled,
	/// skips the rebuild and returns 0.
	/// </summary>
	public int FilterItems (ShopCategory category)
	{
		currentCategory = category;
		weaponFilter.isEnabled = true;
		armorFilter.isEnabled = true;
		potionFilter.isEnabled = true;
		jewleryFilter.isEnabled = true;

		// The cost label stays hidden until an item is selected again.
		costLabel.SetActive (false);
		var itemsInStock = 0;

		switch (category)
		{
			case ShopCategory.armor:
				armorFilter.isEnabled = false;
                itemsInStock = SetItems (storeItems.Where(x=>x.IsArmor() && x.PrimaryType != PrimaryType.HandHeld).ToList());
				break;
			case ShopCategory.jewlery:
				jewleryFilter.isEnabled = false;
                itemsInStock = SetItems (storeItems.Where (X => X.PrimaryType == PrimaryType.Ring || X.PrimaryType == PrimaryType.Necklace).ToList());
				break;
			case ShopCategory.potion:
				potionFilter.isEnabled = false;
                itemsInStock = SetItems (storeItems.Where (X => X.PrimaryType == PrimaryType.UsableItem).ToList());
				break;
			case ShopCategory.weapon:
				weaponFilter.isEnabled = false;
                itemsInStock = SetItems (storeItems.Where(x=>x.PrimaryType == PrimaryType.HandHeld).ToList());
				break;
		}
		return itemsInStock;
	}

	private int SetItems(List<Item> items)
	{
		scrollview.ResetPosition ();
		// Filtered lists are always shown with buy prices.
		var itemsInStock = SetItemList (items, true);
		scrollview.ResetPosition ();
		return itemsInStock;
	}

	//Använd i UI
	public void SetFilterWeapon()
	{
		FilterItems (ShopCategory.weapon);
	}

	public void SetFilterArmor()
	{
		FilterItems (ShopCategory.armor);
	}

	public void SetFilterPotions()
	{
		FilterItems (ShopCategory.potion);
	}

	public void SetFilterJewlery()
	{
		FilterItems (ShopCategory.jewlery);
	}

    //Används i UI
    public void SetBuyList()
    {
        isBuying = true;
        SellCategoryButton.GetComponent<UIButton>().isEnabled = true;
        BuyCategoryButton.GetComponent<UIButton>().isEnabled = false;
		FilterItems (currentCategory);

        // Shows the filter buttons again after SetSellList hid them.
        weaponFilter.gameObject.SetActive(true);
        armorFilter.gameObject.SetActive(true);
        potionFilter.gameObject.SetActive(true);
        jewleryFilter.gameObject.SetActive(true);
    }

    public void ResetActiveItem()
    {
        // Empties the detail panel and hides its picture, weight, hand markers and quality.
        ActiveItem.transform.Find("Info").GetComponent<UILabel>().text = string.Empty;
        ActiveItem.transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
        ActiveItem.transform.Find("Name/PicObject").gameObject.SetActive(false);
        dpsLabel.text = string.Empty;
        weight.text = string.Empty;
		weight.transform.parent.gameObject.SetActive(false);
        itemRarity.text = string.Empty;
		setRightOrLeftHandOnly(HeldInHand.Both);
		quality.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows at most one hand-restriction marker; Both, or any value other than Left or Right,
	/// hides both.
	/// </summary>
	private void setRightOrLeftHandOnly(HeldInHand heldInHand)
	{
		rightHandOnly.SetActive(false);
		leftHandOnly.SetActive(false);

		if (heldInHand.Equals(HeldInHand.Left))
		{
			leftHandOnly.SetActive(true);
		}
		else if (heldInHand.Equals(HeldInHand.Right))
		{
			rightHandOnly.SetActive(true);
		}
	}

	public void CompareItems()
	{
		// With no selection the compare view is not opened.
		if (activeItem == null)
		{
			return;
		}
		MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.CompareItem, activeItem);
	}

    public void SetActiveItem(Item item, bool isBuying)
    {
        activeItem = item;
        
		ItemPresentation presentation = new ItemPresentation(item, null);

		ActiveItem.transform.Find("Info").GetComponent<UILabel>().text = presentation.GetItemPresentation();
		ActiveItem.transform.Find("Name").GetComponent<UILabel>().text = presentation.GetName();
        ActiveItem.transform.Find("Name/PicObject").gameObject.SetActive(true);
        item.RenderItemInGui(ActiveItem.transform.Find("Name/PicObject"));
        costLabel.gameObject.SetActive(true);
		dpsLabel.text  = presentation.getDefaultDmg ();
        weight.text = presentation.GetWeightString();
		weight.transform.parent.gameObject.SetActive (true);

        // The quality label appears only for qualities above Unset, but the quality sprite is set
        // for every item, Unset included.
        if (item.Quality > ItemQuality.Unset)
        {
            quality.gameObject.SetActive(true);
            quality.text = item.GetQualityString();
        }
		else
        {
            quality.gameObject.SetActive(false);
        }

        item.Quality.SetItemQualitySprite(qualitySprite);

        // An item whose PrimaryType is HandHeld is cast to HandHeld to read which hand holds it.
        if (item.PrimaryType.Equals(PrimaryType.HandHeld))
		{
			var handHeld = (HandHeld)item;
			setRightOrLeftHandOnly (handHeld.heldInHand);
		}
		else
		{
			setRightOrLeftHandOnly (HeldInHand.Both);
		}

	    itemRarity.text = ItemRarityExtension.GetRarityName(item);

        // Compare is offered only when something is equipped in the item's PrimaryType slot and
        // the item is not a usable item.
        if (Singleton<Character>.Instance.characterEquipment.HasAnythingEquipped(item.PrimaryType) 
			&& item.PrimaryType != PrimaryType.UsableItem)
        {
            compareButton.gameObject.SetActive(true);
        }
        else
        {
            compareButton.gameObject.SetActive(false);
        }

        // The isBuying parameter chooses between the buy price with the Buy button and the sell
        // value with the Sell button.
        if (isBuying)
        {
            BuyButton.SetActive(true);
            SellButton.SetActive(false);
            buyLabel.GetComponent<UILabel>().text = item.Cost.ToString();
        }
        else
        {
            sellLabel.GetComponent<UILabel>().text = item.GetSellValue().ToString();
            BuyButton.SetActive(false);
            SellButton.SetActive(true);
        }
    }

    public void SetSellList()
    {
        isBuying = false;
        SellCategoryButton.GetComponent<UIButton>().isEnabled = false;
        BuyCategoryButton.GetComponent<UIButton>().isEnabled = true;
		// Only unequipped items are offered for sale, priced at their sell value, and the category
		// filters are hidden.
		var temporaryInventory = Singleton<CharacterInventory>.Instance.GetNonEquippedItemsInInventory();

        SetItemList(temporaryInventory, false);
        weaponFilter.gameObject.SetActive(false);
        armorFilter.gameObject.SetActive(false);
        potionFilter.gameObject.SetActive(false);
        jewleryFilter.gameObject.SetActive(false);
    }

    public void Sell()
    {
        // The sale goes ahead only if the item is still in the inventory; rebuilding the list
        // afterwards also clears the selection.
        if (Singleton<CharacterInventory>.Instance.HasItem(activeItem))
        {
            compareButton.gameObject.SetActive(false);
            Singleton<CharacterInventory>.Instance.SellItem(activeItem);
            SetSellList();
        }
    }

    public void Buy()
    {
		// activeItem must be one of storeItems for a purchase to go ahead.
		if (!storeItems.Contains(activeItem))
		{
			return;
		}
		var soldItem = activeItem;
        if(Singleton<CharacterInventory>.Instance.TryBuyItem(soldItem))
		{
			storeItems.Remove(soldItem);
			// A bought usable item is replaced by a fresh copy with the same ID from
			// ItemRepository, so its row stays in stock; any other bought item leaves the stock.
			if (soldItem.PrimaryType == PrimaryType.UsableItem)
			{
				storeItems.Add (Singleton<ItemRepository>.Instance.GetItem((int)soldItem.ID));
			}
			// Rebuilding the list resets the selection, and the compare button is hidden with it.
			SetBuyList();
			SetCoinLabel ();
			compareButton.gameObject.SetActive(false);
		}

		// In the tutorial shop this runs whether or not the purchase succeeded: it logs the funnel
		// step, closes the shop, shows the dialog view and turns the HUD buttons off.
		if (shopAreaId == tutorialShopId) 
		{
			Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.BuyFirstWeapon);
			this.Close ();
			MonoSingleton<ViewManager>.Instance.AccessView (ViewType.Dialog).gameObject.SetActive(true);
			MonoSingleton<Hud>.Instance.ToogleButtons (false);
		}
	}

    public void CloseShop()
    {
		scrollview.ResetPosition ();
		// Building from an empty list destroys all rows and clears the selection before the data
		// is saved and the view closes.
		SetItemList (new List<Item> (), true);
		scrollview.ResetPosition ();
		PersistenceManager.SaveData();
		this.Close ();
	}

	private int SetItemList (List<Item> items, bool isBuying)
	{
		var itemsInStock = 0;
		scrollview.ResetPosition ();

		BuyButton.SetActive(false);
		SellButton.SetActive(false);
	    activeItem = null;
		ResetActiveItem();

        // Each pass destroys the current first child; the loop ends only because a destroyed child
        // leaves grid.transform at once, since otherwise childCount would never drop.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
        
        // Rows are built in ascending cost order; null entries are skipped and not counted in the
        // returned total.
        foreach (Item item in items.OrderBy(x => (int)x.Cost))
        {
            if (item == null)
            {
                continue;
            }
            GameObject itemObject = Instantiate(shopItemPrefab, grid.transform);
            itemObject.transform.localScale = new Vector3(1, 1, 1);
            
            
            SetItemPrefab(itemObject, item, isBuying);
			itemsInStock++;
        }
        grid.Reposition();
        // The gold label is refreshed on every rebuild, so it reflects buys and sales.
        SetCoinLabel();
        scrollview.ResetPosition ();

		return itemsInStock;
	}

	private void SetItemPrefab(GameObject itemObject, Item item, bool isBuying)
    {
        // Rows show the buy price in buy mode and the sell value in sell mode, matching the detail
        // panel.
        if (isBuying)
        {
            itemObject.transform.Find("CostLabel").GetComponent<UILabel>().text = item.Cost.ToString();
        }
        else
        {
            itemObject.transform.Find("CostLabel").GetComponent<UILabel>().text = item.GetSellValue().ToString();
        }
		itemObject.transform.Find("Name").GetComponent<UILabel>().text = item.NameColorTagged;
        item.RenderItemInGui(itemObject.transform.Find("PicObject"));

        itemObject.GetComponent<StoreButton>().item = item;
        itemObject.GetComponent<StoreButton>().IsBuying = isBuying;
        // Items with a set quality get their quality background on the row; Unset keeps the
        // prefab's background.
        if(item.Quality != ItemQuality.Unset)
        {
            itemObject.transform.Find("Background").GetComponent<UISprite>().spriteName = item.GetQualityBackground();
        }
    }

    private void SetCoinLabel()
    {
        coinLabel.text = Singleton<Character>.Instance.Gold.ToString();
    }
}
