/*
 * Runs a shop screen where the player previews cosmetics on a character, buys them with dark
 * shards, and buys shard packs through in-app purchases. Init either opens straight into the shard
 * panel or resets the screen and picks a starting category. SetCategory clears the selection and
 * preview, then SetList and FillList rebuild the grid of unowned items. Grid clicks go to
 * SetActiveItem, which previews the item, and the color toggles step through its color variants;
 * BuyItem and PurchaseItem spend shards, equip the item and save. The store callbacks close the
 * loading window, then either credit shards or show an error popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;

public class CosmeticsView : View
{
	/// <summary>
	/// Category currently shown; CosmeticType.None stands for the support panel rather than an item
	/// list.
	/// </summary>
	private CosmeticType category;
	public GameObject supportObject;
	public UIScrollView scrollView;
	public GameObject background;
	public GameObject cosmeticsPrefab;
	public UIGrid grid;
	public UILabel darkShardLabel;
	public GameObject moreShards;
	public GameObject notEnoigh;
	public GameObject purchaseDialog;
	public UIButton wingCategory;
	public UIButton helmetCategory;
	public UIButton hairStyleCategory;
	public UIButton beardCategory;
	public UIButton faceTatooCategory;
	public UIButton supportCategory;
	public UILabel costPurchase;
	public UILabel descPurchase;
	public GameObject ColorToogle;
	public UIButton buyButton;
	/// <summary>
	/// Item selected and previewed but not bought; null means nothing is selected. SetCategory,
	/// PurchaseItem and a repeat click all clear it.
	/// </summary>
	private CosmeticItem activeItem;
	/// <summary>
	/// Fixed slots used only by InitWings, matched by index to the items of the wings category.
	/// </summary>
	public List<GameObject> wings = new List<GameObject>();
	public GameObject supportButton;
	public GameObject patronButton;
	public GameObject guardianButton;
	public GameObject ThankYouText;
	public GameObject Bonus1;
	public GameObject Bonus2;
	public GameObject Bonus3;
	public GameObject Bonus4;
	public GameObject Bonus5;
	public UILabel BonusExplainationLabel;
	public UILabel HelmetBonus;
	/// <summary>
	/// Source label passed to analytics with shard purchases: "Cosmetics" for a normal open,
	/// otherwise the caller's value from OpenCosmeticView.
	/// </summary>
	public string purchasesource = string.Empty;
	public CharacterAppearanceController characterAppearanceController;
	/// <summary>
	/// When true, closing the shard panel or the purchase dialog leaves the whole view instead of
	/// returning to the item list.
	/// </summary>
	public bool showBuyMoreShardsDirectly;
	/// <summary>
	/// Position within the variant list that GetAllColorItemsOfCategory returns for activeItem; set
	/// back to 0 whenever the selection or category changes.
	/// </summary>
	private int colorIndex;

	/// <summary>
	///   Initializes the cosmetics view, which handles skin customizations
	/// </summary>
	/// <param name="data"></param>
	public override void Init(object data, object secondaryData = null)
	{
		// Opening with OpenCosmeticView only shows the shard panel; the category list and preview
		// are not set up in that case.
		if (data is OpenCosmeticView)
		{
			OpenCosmeticView openCosmeticView = (OpenCosmeticView)data;

			this.PressMoreShards();
			this.showBuyMoreShardsDirectly = openCosmeticView.openAsBuyShards;
			this.purchasesource = openCosmeticView.PurchaseSource;
		}
		else
		{
			this.purchasesource = "Cosmetics";
			this.showBuyMoreShardsDirectly = false;
			this.characterAppearanceController.gameObject.SetActive(true);
			this.HideMoreShards();
			this.buyButton.isEnabled = false;
			this.buyButton.UpdateColor(true);
			colorIndex = 0;

			// Counts wings the player does not own yet. If there are three wings and all are
			// owned, the count is 0 and the screen starts on Helmet instead.
			int allWingCosmetics = Singleton<CosmeticManager>.Instance.GetItemsOfCategory(CosmeticType.Wings).Count(x => !Singleton<Character>.Instance.HasCosmetic(x.Id));
			if (allWingCosmetics == 0) { this.SetCategory(CosmeticType.Helmet); }
			else {	this.SetCategory(CosmeticType.Wings); }

			this.activeItem = null;

			this.SetUpSupport();

			// Passing null clears the wing bonus widgets, because nothing is selected yet.
			DisplayCosmeticsHelper.SetBonuses(null, Bonus1, Bonus2, Bonus3, Bonus4, Bonus5, BonusExplainationLabel);

			HelmetBonus.text = string.Empty;
		}
	}

	/// <summary>
	/// Shows only the support tiers above the player's current one. Guardian hides all three
	/// buttons and shows ThankYouText instead; a type not listed leaves the buttons as they were.
	/// </summary>
	public void SetUpSupport()
	{
		this.ThankYouText.SetActive(false);

		// hide patron buttons: based on support level
		switch (Singleton<Character>.Instance.GetSupportType())
		{
		case SupportType.None:
			this.supportButton.SetActive(true);
			this.patronButton.SetActive(true);
			this.guardianButton.SetActive(true);
			break;
		case SupportType.Supporter:
			this.supportButton.SetActive(false);
			this.patronButton.SetActive(true);
			this.guardianButton.SetActive(true);
			break;
		case SupportType.Patron:
			this.supportButton.SetActive(false);
			this.patronButton.SetActive(false);
			this.guardianButton.SetActive(true);
			break;
		case SupportType.Guardian:
			this.supportButton.SetActive(false);
			this.patronButton.SetActive(false);
			this.guardianButton.SetActive(false);
			this.ThankYouText.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Handler for the buy button. Affordability decides between buying at once and showing the
	/// not-enough message; the float price is cast to int for the check.
	/// </summary>
	public void BuyItem()
	{
		if (this.activeItem == null)
		{
			Debug.LogError("Cosmetic not avaible. Should not happen");
			return;
		}

		if (Singleton<Character>.Instance.CanAffordDarkShards((int)this.activeItem.Price))
		{
			this.PurchaseItem();
		}
		else
		{
			this.notEnoigh.SetActive(true);
		}
	}

	/// <summary>
	///   closes the error message, because player has not enough shards
	/// </summary>
	public void CloseNotEnough()
	{
		this.notEnoigh.SetActive(false);
	}

	/// <summary>
	///   Opens dialog to buy shards and closes notEnought message
	/// </summary>
	public void PressMoreShards()
	{
		this.CloseNotEnough();
		this.moreShards.SetActive(true);
	}

	/// <summary>
	///   Sets the clicked item as active item - selected, but not bought
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetActiveItem(int id)
	{
		CosmeticItem activeItemNew = Singleton<CosmeticManager>.Instance.GetCosmetic(id);
		colorIndex = 0;

		if (this.category.IsColorized())
		{
			this.ColorToogle.SetActive(true);
		}
		else
		{
			this.ColorToogle.SetActive(false);
		}

		this.buyButton.isEnabled = true;
		this.buyButton.UpdateColor(true);

		if (activeItemNew == null)
		{
			Debug.LogError("Cosmetic not avaible. Should not happen");
			return;
		}

		// Can happen if we click on the (de)activated item
		if (this.activeItem == activeItemNew)
		{
			this.characterAppearanceController.resetCosmeticsGear();
			this.buyButton.isEnabled = false;
			this.buyButton.UpdateColor(true);
			this.ColorToogle.SetActive(false);
			this.activeItem = null;
			return;
		}

		this.activeItem = activeItemNew;

		HelmetBonus.text = string.Empty;

		this.SetColorPreview();

		this.characterAppearanceController.changeCosmeticGear(activeItemNew);

		// Wings fill the five bonus widgets. Helmets show Bonus1 in the label instead, so a Bonus1
		// of 10 reads "Might Bonus: 10%".
		if (this.activeItem.Type == CosmeticType.Wings)
		{
			DisplayCosmeticsHelper.SetBonuses(this.activeItem, Bonus1, Bonus2, Bonus3, Bonus4, Bonus5, BonusExplainationLabel);
		}
		else if (this.activeItem.Type == CosmeticType.Helmet)
		{
			HelmetBonus.text = "Might Bonus: " + this.activeItem.Bonus1 + "%";
		}
	}

	/// <summary>
	/// Steps backwards through the active item's color variants and wraps around. With 4 variants
	/// and colorIndex 0, the index drops to -1 and becomes 3. The chosen variant replaces
	/// activeItem, so the next step looks up variants from it.
	/// </summary>
	public void ToggleColorItemLeft()
	{
		colorIndex--;

		if (activeItem == null)
		{
			Debug.Log("Active Item is null!");
			return;
		}
		// The variant list is fetched again on every step, from whichever variant is active now.
		List<CosmeticItem> items = Singleton<CosmeticManager>.Instance.GetAllColorItemsOfCategory(this.activeItem);

		if (colorIndex < 0)
		{
			colorIndex = items.Count - 1;
		}

		activeItem = items[colorIndex];

		this.SetColorPreview();
		this.characterAppearanceController.changeCosmeticGear(activeItem);
	}

	/// <summary>
	/// Steps forward and wraps around: with 4 variants, index 3 becomes 4 and is reset to 0.
	/// </summary>
	public void ToggleColorItemRight()
	{
		colorIndex++;

		if (activeItem == null)
		{
			Debug.Log("Active Item is null!");
			return;
		}
		List<CosmeticItem> items = Singleton<CosmeticManager>.Instance.GetAllColorItemsOfCategory(this.activeItem);

		if (colorIndex > items.Count - 1)
		{
			colorIndex = 0;
		}

		activeItem = items[colorIndex];
		this.SetColorPreview();
		this.characterAppearanceController.changeCosmeticGear(activeItem);
	}
		
	/// <summary>
	/// For colorized types, stores the item's color (or the default when it has none) on
	/// Character.tmpPreviewColor. Every caller does this before changeCosmeticGear.
	/// </summary>
	private void  SetColorPreview()
	{
		if (activeItem != null)
			if (activeItem.Type.IsColorized())
			{
				Singleton<Character>.Instance.tmpPreviewColor = activeItem.ItemColor.GetValueOrDefault();
			}
	}
	
	/// <summary>
	///   Adds the choosen item to player inventory
	/// </summary>
	public void PurchaseItem()
	{
		if (this.activeItem != null && Singleton<Character>.Instance.CanAffordDarkShards((int)this.activeItem.Price))
		{
			Singleton<Character>.Instance.AddCosmetic(this.activeItem.Id);
            Singleton<Character>.Instance.RemoveDarkShards((int)this.activeItem.Price);
            // automatically equip the purchased item
            Singleton<Character>.Instance.characterEquipment.EquipCosmetic(this.activeItem);
            Singleton<Analytics>.Instance.CosmeticPurchase(activeItem.Type, (int)activeItem.Price);
            
            // Rebuilding the category drops the item just bought, since FillList skips owned
            // items, and refreshes the shard label. The analytics call above has to come first
            // because SetCategory clears activeItem.
            this.SetCategory(this.category);
			PersistenceManager.SaveData();

			this.activeItem = null;
		}
	}
	/// <summary>
	///   Closes the dialogue about purchasing a cosmetics
	/// </summary>
	public void ClosePurchaseDialog()
	{
		this.purchaseDialog.SetActive(false);
		if (this.showBuyMoreShardsDirectly)
		{
			this.HideMoreShards();
		}
	}

	/// <summary>
	///   Hides the moreShards panel and returns back to cosmetics view
	/// </summary>
	public void HideMoreShards()
	{
		this.moreShards.SetActive(false);
		if (this.showBuyMoreShardsDirectly)
		{
			this.characterAppearanceController.resetCosmeticsGear();
			this.characterAppearanceController.gameObject.SetActive(false);
			MonoSingleton<ViewManager>.Instance.HideView(ViewType.Cosmetics);
			VictoryView victory = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Victory) as VictoryView;
			victory.SetShards();
            MonoSingleton<ViewManager>.Instance.ForgeView.UpdateShardAndGoldLabel();
            
		}
		else
		{
			SetDarkShardsLabel();
		}
	}

	/// <summary>
	/// Runs HideMoreShards one frame later. The coroutine yields null once before calling it, and
	/// OnPurchaseCompleted uses this path.
	/// </summary>
	public void HideMoreShardsSoon()
	{
		StartCoroutine(HideMoreShardsSoonRoutine());
	}

	public IEnumerator HideMoreShardsSoonRoutine()
	{
		yield return null;
		HideMoreShards();
	}

	/// <summary>
	///   Sets the Wings category 
	/// </summary>
	public void PressWingsCategory()
	{
		this.SetCategory(CosmeticType.Wings);
	}

	/// <summary>
	///   Sets the Helmet category 
	/// </summary>
	public void PressHelmetsCategory()
	{
		this.SetCategory(CosmeticType.Helmet);
	}

	/// <summary>
	///   Sets the  Hair category 
	/// </summary>
	public void PressHairCategory()
	{
		this.SetCategory(CosmeticType.HairStyle);
	}

	/// <summary>
	///   Sets the beard category
	/// </summary>
	public void PressBeardCategory()
	{
		this.SetCategory(CosmeticType.Beard);
	}

	/// <summary>
	///   Sets the face tattoo category
	/// </summary>
	public void PressFaceTatooCategory()
	{
		this.SetCategory(CosmeticType.FaceTattoos);
	}

	/// <summary>
	///   Sets the Support category
	/// </summary>
	public void PressSupportCategory()
	{
		// The support tab maps to CosmeticType.None, which SetCategory treats as the support
		// panel.
		this.SetCategory(CosmeticType.None);
	}

	/// <summary>
	///   Handles the category setting - will display buttons for items of category ant their prices.
	/// </summary>
	/// <param name="newCategory">New category.</param>
	private void SetCategory(CosmeticType newCategory)
	{
		this.activeItem = null;
		this.category = newCategory;
		this.supportObject.SetActive(false);
		this.scrollView.gameObject.SetActive(false);
		this.background.gameObject.SetActive(false);

		// All tabs are enabled here, and the switch then disables the chosen one, so the current
		// tab is the only disabled tab.
		this.wingCategory.isEnabled = true;
		this.helmetCategory.isEnabled = true;
		this.hairStyleCategory.isEnabled = true;
		this.faceTatooCategory.isEnabled = true;
		this.beardCategory.isEnabled = true;
		this.supportCategory.isEnabled = true;
		this.scrollView.ResetPosition();

		this.characterAppearanceController.resetCosmeticsGear();

		this.buyButton.isEnabled = false;
		this.buyButton.UpdateColor(true);
		this.ColorToogle.SetActive(false);
		colorIndex =  0;

		DisplayCosmeticsHelper.SetBonuses(null, Bonus1, Bonus2, Bonus3, Bonus4, Bonus5, BonusExplainationLabel);
		HelmetBonus.text = string.Empty;

		switch (this.category)
		{
		case CosmeticType.HairStyle:
			this.SetList(newCategory);
			this.hairStyleCategory.isEnabled = false;
			break;
		case CosmeticType.Helmet:
			this.SetList(newCategory);
			this.helmetCategory.isEnabled = false;
			break;
		case CosmeticType.Wings:
			this.wingCategory.isEnabled = false;
			this.SetList(newCategory);
			break;
		case CosmeticType.Beard:
			this.SetList(newCategory);
			this.beardCategory.isEnabled = false;
			break;
		case CosmeticType.FaceTattoos:
			this.SetList(newCategory);
			this.faceTatooCategory.isEnabled = false;
			break;
		// The support panel shows supportObject with no list; the scroll view and background stay
		// hidden. A category not listed in the switch shows neither.
		case CosmeticType.None:
			this.supportCategory.isEnabled = false;
			this.supportObject.SetActive(true);
			break;
		}
		// Resets the scroll position again after the list has been filled, then shows the current
		// balance.
		this.scrollView.ResetPosition();
		this.SetDarkShardsLabel();
	}

	/// <summary>
	/// Makes the list container visible and then fills it.
	/// </summary>
	private void SetList(CosmeticType newCategory)
	{
		this.scrollView.gameObject.SetActive(true);
		this.background.gameObject.SetActive(true);
		this.FillList(newCategory);
	}

	/// <summary>
	/// Fills the wing slots by index: slot i gets items[i], and slots for owned wings are hidden.
	/// There must be no more slots than items, or items[counter] is out of range.
	/// </summary>
	public void InitWings()
	{
		List<CosmeticItem> items = Singleton<CosmeticManager>.Instance.GetItemsOfCategory(CosmeticType.Wings);
		int counter = 0;

		foreach (GameObject wing in wings)
		{
			if (!Singleton<Character>.Instance.HasCosmetic(items[counter].Id))
			{
				wing.transform.Find("CostLabel").GetComponent<UILabel>().text = items[counter].Price.ToString();
				wing.transform.Find("Name").GetComponent<UILabel>().text = items[counter].Name.ToString();
				wing.transform.Find("Button").GetComponent<CosmeticButton>().Id = items[counter].Id;
				wing.transform.Find("Button").GetComponent<UITexture>().mainTexture = items[counter].GetIconTexture();
				wing.name = items[counter].Name.ToString();
			}
			else
			{
				wing.gameObject.SetActive(false);
			}
			counter++;
		}
	}

	/// <summary>
	///   Fills the list with cosmetics of given category
	/// </summary>
	/// <param name="category">Category.</param>
	public void FillList(CosmeticType category)
	{
		// Empties the grid. The loop ends only because NGUITools.Destroy takes each child out of
		// the grid at once; a deferred destroy would leave childCount unchanged.
		this.scrollView.ResetPosition();
		while (this.grid.transform.childCount > 0)
		{
			NGUITools.Destroy(this.grid.transform.GetChild(0).gameObject);
		}
		this.grid.Reposition();

        List<CosmeticItem> items;

        // Colorized categories are listed through GetItemsOfColorCategory, and other categories
        // through GetItemsOfCategory.
        if (category.IsColorized())
        {
            items = Singleton<CosmeticManager>.Instance.GetItemsOfColorCategory(category);
        }
        else
        {
            items = Singleton<CosmeticManager>.Instance.GetItemsOfCategory(category);
        }

        // Items are shown cheapest first, sorted by the price cast to int.
        foreach (CosmeticItem item in items.OrderBy(x => (int)x.Price))
		{
			// Female characters get no beard entries. Items flagged HideInStore are skipped in
			// every category.
			if ((((category == CosmeticType.Beard && Singleton<Character>.Instance.IsFemale) || item.HideInStore)))
			{
				continue;
			}

			// Owned items are not listed, and items without an icon texture are skipped as well.
			if (!Singleton<Character>.Instance.HasCosmetic(item.Id))
			{
				Texture2D icon = item.GetIconTexture();
				if(icon == null)
				{
					continue;
				}
				GameObject cosmeticItem = UnityEngine.Object.Instantiate(this.cosmeticsPrefab, this.grid.transform) as GameObject;
				cosmeticItem.transform.Find("CostLabel").GetComponent<UILabel>().text = item.Price.ToString();
				cosmeticItem.transform.Find("Name").GetComponent<UILabel>().text = item.Name.ToString();

				UITexture texture = cosmeticItem.transform.Find("Sprite").GetComponent<UITexture>();

				// Width is fixed per category, and height keeps the icon's aspect ratio. With a
				// size of 140 and a 280x200 icon, the ratio is 0.5 and the height is 100.
				int spriteSize = GetSpriteSize(category);
				texture.width = spriteSize;
				float ratio = spriteSize / (float)icon.width;
				texture.height = (int)(ratio * icon.height);

				// Setting the correct position
				if (!Singleton<Character>.Instance.IsFemale)
				{
					texture.transform.localPosition = item.MalePos;
				}
				else if(category == CosmeticType.FaceTattoos)
				{
					texture.transform.localPosition = new Vector3(item.MalePos.x, item.MalePos.y + 4.51f, item.MalePos.z);
				}
				else
				{
					texture.transform.localPosition = item.FemalePos;
				}

				// Setting additional modifier
				if (item.SizeModifier > 0f)
				{
					texture.width  = (int)(texture.width * item.SizeModifier);
					texture.height = (int)(texture.height * item.SizeModifier);
				}

				// Special Adjustment for Colored Items
				if (category.IsColorized())
				{	
					// Set dummies
					if (Singleton<Character>.Instance.IsFemale) {
						cosmeticItem.transform.Find("dummy_f").gameObject.SetActive(true);
					} else {
						cosmeticItem.transform.Find("dummy_m").gameObject.SetActive(true);
					}

					// show off color of items
					Vector3 position = texture.transform.localPosition;
					if (category == CosmeticType.HairStyle)
					{
						texture.transform.localPosition = new Vector3(position.x + 9.63f, position.y + 45.66f, position.z);
					} else if (category == CosmeticType.FaceTattoos)
					{
						if (Singleton<Character>.Instance.IsFemale)
						{
							texture.transform.localPosition = new Vector3(position.x + 6.72f, position.y + 42.65f, position.z);
						}
						else
						{
							texture.transform.localPosition = new Vector3(position.x + 6.72f, position.y + 45.15f, position.z);
						}
					} else if (category == CosmeticType.Beard)
					{
						texture.transform.localPosition = new Vector3(position.x + 9.63f, position.y + 45.66f, position.z);
					}
				}

				// Face tattoos and beards are tinted black. Helmets show Bonus1 as a percentage on
				// the entry.
				if (category == CosmeticType.FaceTattoos || category == CosmeticType.Beard)
				{
					texture.color = Color.black;
				}
				else if (category == CosmeticType.Helmet)
				{
					cosmeticItem.transform.Find("helmetbonus").GetComponent<UILabel>().text = item.Bonus1 + "%";
				}

				// Only wings show bonus sprites; all other entries have them turned off.
				if (category == CosmeticType.Wings)
				{
					DisplayCosmeticsHelper.SetBonusUi(item, cosmeticItem);
				}
				else
				{
					DisplayCosmeticsHelper.DisableAllBonusSprites(cosmeticItem);
				}

				texture.mainTexture = icon;
				// Stores the item id on the entry's CosmeticButton, and the GameObject is named
				// after the item.
				cosmeticItem.GetComponent<CosmeticButton>().Id = item.Id;
				cosmeticItem.name = item.Name.ToString();
			}
		}
		// Lays out the new entries and resets the scroll position once they exist.
		this.grid.Reposition();
		this.scrollView.ResetPosition();
	}

	// Helper: Fetch sprite size to use in different cosmetics scroll lists
	private int GetSpriteSize(CosmeticType category)
	{
		switch (category)
		{
			case CosmeticType.Wings:
				return 140;
			case CosmeticType.HairStyle:
				return 107;
			case CosmeticType.FaceTattoos:
				return 107;
			case CosmeticType.Beard:
				return 107;
			case CosmeticType.Helmet:
				return 140;
			default:
				return 107;
		}
	}

	private void SetDarkShardsLabel()
	{
		this.darkShardLabel.text = Singleton<Character>.Instance.DarkShards.ToString();
	}

    /// <summary>
	///   Starts a purchase (and display some loading animation)
	/// </summary>
	public void startPurchase() {
		MonoSingleton<ViewManager>.Instance.IapView.purchasesource = "CosmeticsView";
        MonoSingleton<BasicUI>.Instance.showSmallLoadingWindow();
	}

	/// <summary>
	///   Ends a purchase (and dismisses loading animation)
	/// </summary>
	public void endPurchase() {		
        MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();		
	}  
	
	/// <summary>
	///   Is called when a purchase has been completed successfully
	/// </summary>
	private void FinishShardPurchase(Product product) {

        int shardsBought = H.parseNumberOfShardsFromTitle(product.metadata.localizedTitle);

		Singleton<Character>.Instance.AddDarkShards(shardsBought, false);
		PersistenceManager.SaveData();

		ConfirmPopUp confirmPopup = new ConfirmPopUp();
		confirmPopup.text = "You have purchased " + shardsBought + " Shards.";
		confirmPopup.OnConfirm = () => {

			MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
		};
		MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopup);

        // Analytics get this view's purchasesource, which Init set.
        Singleton<Analytics>.Instance.ShardPurchase(purchasesource, shardsBought);
        Singleton<Analytics>.Instance.PurchaseEvent(product, "Shards", purchasesource);
	}
	
	/// <summary>
	/// Resets the preview and hides the character model before the base view closes.
	/// </summary>
	public override void Close() {
		this.characterAppearanceController.resetCosmeticsGear();
		this.characterAppearanceController.gameObject.SetActive(false);
		base.Close();
	}
	
	/// <summary>
	///   Is called when a purchase has been completed successfully
	/// </summary>
	public void OnPurchaseCompleted(Product product) {
		endPurchase();

		Debug.Log("ALNEREL OnPurchaseCompleted called in CosmeticsView with ID " + H.getLastPartOfPurchaseID(product.definition.id) + ". Current scene: "+ UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		List<string> iapIDsShards = new List<string>() {
			GameConstants.IAP_ID_SHARDS1,
			GameConstants.IAP_ID_SHARDS2,
			GameConstants.IAP_ID_SHARDS3,
			GameConstants.IAP_ID_SHARDS4,
		};

		if(iapIDsShards.Contains(product.definition.id)) {
			FinishShardPurchase(product);
		} else {
			throw new System.Exception("Player tried to purchase an ID that is not allowed here: " + product.definition.id);
		}

        // Reached only after a shard purchase. HideMoreShards then runs one frame later.
        this.HideMoreShardsSoon();
	}

	/// <summary>
	///   Is called when a purchase fails
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason) {
		endPurchase();

		Debug.Log("ALNEREL OnPurchaseFailed called in CosmeticsView with ID " + H.getLastPartOfPurchaseID(product.definition.id) + ". Error: " + purchaseFailureReason.ToString() + ". Current scene: "+ UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		ConfirmPopUp confirmPopup = new ConfirmPopUp();

		switch (purchaseFailureReason)
		{
			case PurchaseFailureReason.PurchasingUnavailable:
				confirmPopup.text = "Purchasing not available";
				break;
			case PurchaseFailureReason.ExistingPurchasePending:
				confirmPopup.text = "Error trying to purchase. Existing Purchase Pending.";
				break;
			case PurchaseFailureReason.ProductUnavailable:
				confirmPopup.text = "Error trying to purchase. Product Unavailable";
				break;
			case PurchaseFailureReason.SignatureInvalid:
				confirmPopup.text = "Signature Invalid";
				break;
			case PurchaseFailureReason.UserCancelled:
				confirmPopup.text = "Purchase Cancelled";
				break;
			case PurchaseFailureReason.PaymentDeclined:
				confirmPopup.text = "Payment Declined";
				break;
			case PurchaseFailureReason.DuplicateTransaction:
				confirmPopup.text = "Duplicate Transaction";
				break;
			case PurchaseFailureReason.Unknown:
				confirmPopup.text = "Error trying to purchase. Unknown Error.";
				break;
		}
		confirmPopup.OnConfirm = () => {
			MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
		};
		MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopup);
	}

}
