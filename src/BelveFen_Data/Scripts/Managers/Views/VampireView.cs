/*
 * Hosts the character menu: a window that switches among five partial views (inventory, character,
 * quest, skill, ability) and a cosmetics panel. Init takes an optional PartialViewType in data and
 * either a bool tutorial flag or an InitInventory in secondaryData. It initializes every partial
 * view, then opens the requested one, except that pending overflow items force the inventory. Each
 * Click method enables all tab buttons, swaps the visible partial view through ActivateView and
 * disables the chosen tab. The main camera stays off while the window is open; CloseView turns it
 * back on, and ClickClose may first ask to drop overflow items.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class VampireView : View
{
	public CharacterAppearanceController characterAppearanceController;

	public InventoryPartView inventoryPartView;

	public CharacterPartView characterPartView;

	public QuestPartView questPartView;

	public SkillPartView skillPartView;

	public AbilityPartView abilityPartView;

	public GameObject menyButtons;

	public GameObject overFlowSlots;

	public GameObject closeButton;

	public GameObject inventoryStorage;

	public GameObject inventoryMisc;

	public GameObject inventoryGrid;

	public GameObject cosmetics;

	public CosmeticToogle hairToogle;

	public CosmeticToogle helmetToogle;

	public CosmeticToogle wingsToogle;

	public CosmeticToogle faceTatooToggle;

	public CosmeticToogle beardToogle;

	public GameObject tutLabel;

	public UIButton inventory;

	public UIButton character;

	public UIButton bloodlines;

	public UIButton abilites;

	public UIButton quests;

	public GameObject Bonus1;

	public GameObject Bonus2;

	public GameObject Bonus3;

	public GameObject Bonus4;

	public GameObject Bonus5;

	public UILabel BonusExplainationLabel;

	public UILabel HelmetBoostLabel;

	public UILabel ForgingLabel;

	public bool IsTutorial;

	/// <summary>
	/// Set from InitInventory; makes ClickInventory show the storage panel instead of the misc
	/// panel.
	/// </summary>
	public bool OpenInventoryAsStorage;

	/// <summary>
	/// Tab requested in Init; IsForging also reads it.
	/// </summary>
	private PartialViewType type;

	/// <summary>
	/// Main camera captured in Init and re-enabled by CloseView.
	/// </summary>
	private Camera camera;

	public GameObject CosmeticButton;

	public GameObject UseItemsSlot;

	public UIToggle helmetToggle;

	public override void Init(object data, object secondaryData)
	{
		camera = Camera.main;
		camera.enabled = false;
		characterAppearanceController.gameObject.SetActive(value: true);
		menyButtons.SetActive(value: true);
		closeButton.SetActive(value: true);
		tutLabel.SetActive(value: false);
		cosmetics.SetActive(value: false);
		inventoryGrid.SetActive(value: true);
		ForgingLabel.gameObject.SetActive(value: false);
		CosmeticButton.SetActive(value: true);
		UseItemsSlot.SetActive(value: true);
		// Owned cosmetic ids are resolved to items and split by type, and each list feeds its own
		// toggle.
		List<ObscuredInt> ownedCosmetics = Singleton<Character>.Instance.GetOwnedCosmetics();
		List<CosmeticItem> cosmeticItems = Singleton<CosmeticManager>.Instance.GetCosmetics(ownedCosmetics);
		helmetToggle.value = Singleton<Character>.Instance.HideHelmet;
		if (Singleton<Character>.Instance.IsFemale)
		{
			// Female characters get no beard toggle, though it is still initialized below.
			beardToogle.gameObject.SetActive(value: false);
		}
		IEnumerable<CosmeticItem> source = cosmeticItems.Where((CosmeticItem x) => x.Type == CosmeticType.HairStyle);
		hairToogle.Init(source.ToList(), CosmeticType.HairStyle);
		source = cosmeticItems.Where((CosmeticItem x) => x.Type == CosmeticType.Helmet);
		helmetToogle.Init(source.ToList(), CosmeticType.Helmet);
		source = cosmeticItems.Where((CosmeticItem x) => x.Type == CosmeticType.Wings);
		wingsToogle.Init(source.ToList(), CosmeticType.Wings);
		source = cosmeticItems.Where((CosmeticItem x) => x.Type == CosmeticType.Beard);
		beardToogle.Init(source.ToList(), CosmeticType.Beard);
		source = cosmeticItems.Where((CosmeticItem x) => x.Type == CosmeticType.FaceTattoos);
		faceTatooToggle.Init(source.ToList(), CosmeticType.FaceTattoos);
		ToogleDisplayHelmetVisablity();
		List<Item> openWithTooManyItems = Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems();
		// A null data defaults to the inventory tab.
		if (data != null)
		{
			type = (PartialViewType)data;
		}
		else
		{
			type = PartialViewType.InventoryPartView;
		}
		// A bool secondaryData sets tutorial mode and hides the cosmetics button. Any other value
		// clears the tutorial flag.
		if (secondaryData is bool)
		{
			IsTutorial = (bool)secondaryData;
			CosmeticButton.SetActive(value: false);
		}
		else
		{
			IsTutorial = false;
		}
		// An InitInventory sets storage mode and hides the close and cosmetics buttons. Since
		// secondaryData has one type, this and the tutorial flag never apply together.
		if (secondaryData is InitInventory)
		{
			InitInventory initInventory = secondaryData as InitInventory;
			OpenInventoryAsStorage = initInventory.isStorage;
			closeButton.SetActive(value: false);
			CosmeticButton.SetActive(value: false);
		}
		else
		{
			OpenInventoryAsStorage = false;
		}
		// Pending overflow items override any requested tab, so the inventory with its overflow
		// slots opens first.
		if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0)
		{
			type = PartialViewType.InventoryPartView;
		}
		// Every partial view is initialized each time the window opens, before any one of them is
		// activated.
		inventoryPartView.Init();
		characterPartView.Init();
		questPartView.Init();
		skillPartView.Init();
		abilityPartView.Init();
		// Tutorial inventory hides the tabs, the close button and the overflow slots, leaving only
		// the tutorial label and the inventory.
		if (IsTutorial && type == PartialViewType.InventoryPartView)
		{
			menyButtons.SetActive(value: false);
			closeButton.SetActive(value: false);
			overFlowSlots.SetActive(value: false);
			tutLabel.SetActive(value: true);
			ClickInventory();
		}
		else
		{
			// With overflow items the tab buttons are hidden entirely, not just disabled.
			if (openWithTooManyItems.Count > 0)
			{
				SetButtons(isActive: false);
				overFlowSlots.SetActive(value: true);
			}
			else
			{
				SetButtons(isActive: true);
				overFlowSlots.SetActive(value: false);
			}
			if (type == PartialViewType.AbilityPartView)
			{
				ClickAbility();
			}
			else if (type == PartialViewType.QuestPartView)
			{
				// Opening on quests turns tutorial mode off, so CloseView leaves the HUD buttons
				// alone.
				ClickQuest();
				IsTutorial = false;
			}
			else if (type == PartialViewType.SkillPartView)
			{
				ClickSkill();
			}
			else if (type == PartialViewType.CharacterPartView)
			{
				ClickCharacter();
			}
			else if (type == PartialViewType.ForgePartView)
			{
				// Forge mode is the inventory tab with the tabs, the cosmetics button and the
				// use-item slot hidden and the forging label shown.
				ClickInventory();
				menyButtons.SetActive(value: false);
				ForgingLabel.gameObject.SetActive(value: true);
				CosmeticButton.SetActive(value: false);
				UseItemsSlot.SetActive(value: false);
			}
			else
			{
				ClickInventory();
			}
		}
	}

	public bool IsForging()
	{
		return type == PartialViewType.ForgePartView;
	}

	/// <summary>
	/// The cosmetics panel and the inventory grid replace each other. The test uses
	/// activeInHierarchy, so the panel counts as hidden while a parent is inactive.
	/// </summary>
	public void ToggleCosmetics()
	{
		if (cosmetics.activeInHierarchy)
		{
			cosmetics.SetActive(value: false);
			inventoryGrid.SetActive(value: true);
		}
		else
		{
			cosmetics.SetActive(value: true);
			inventoryGrid.SetActive(value: false);
		}
	}

	/// <summary>
	/// The helmet-hiding toggle is offered only while a helmet cosmetic is equipped.
	/// </summary>
	public void ToogleDisplayHelmetVisablity()
	{
		if (Singleton<Character>.Instance.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet) == null)
		{
			helmetToggle.gameObject.SetActive(value: false);
		}
		else
		{
			helmetToggle.gameObject.SetActive(value: true);
		}
	}

	/// <summary>
	/// Stores the toggle value as the character's HideHelmet flag, then has the appearance
	/// controller reapply cosmetic gear.
	/// </summary>
	public void ToogleDisplayHelmet()
	{
		Singleton<Character>.Instance.HideHelmet = helmetToggle.value;
		characterAppearanceController.resetCosmeticsGear();
	}

	public void UpdateCosmeticsData(CosmeticItem item)
	{
		DisplayCosmeticsHelper.SetBonuses(item, Bonus1, Bonus2, Bonus3, Bonus4, Bonus5, BonusExplainationLabel);
	}

	/// <summary>
	/// A null item clears the label; otherwise Bonus1 shows as a percent, so 15 gives "Might Bonus:
	/// 15%".
	/// </summary>
	public void UpdateMightBonus(CosmeticItem item)
	{
		if (item == null)
		{
			HelmetBoostLabel.text = string.Empty;
		}
		else
		{
			HelmetBoostLabel.text = "Might Bonus: " + item.Bonus1 + "%";
		}
	}

	/// <summary>
	/// Storage mode shows weapons and the storage panel and hides the tabs without changing tab
	/// states. Normal mode shows the misc panel, hides weapons and marks the inventory tab as
	/// selected.
	/// </summary>
	public void ClickInventory()
	{
		if (OpenInventoryAsStorage)
		{
			ActivateView(inventoryPartView);
			characterAppearanceController.showOrHideWeapons(show: true);
			inventoryStorage.SetActive(value: true);
			inventoryMisc.SetActive(value: false);
			menyButtons.SetActive(value: false);
		}
		else
		{
			inventoryStorage.SetActive(value: false);
			inventoryMisc.SetActive(value: true);
			characterAppearanceController.showOrHideWeapons(show: false);
			TurnOnAll();
			ActivateView(inventoryPartView);
			SetIsNotEnabled(inventory);
		}
	}

	public void ClickCharacter()
	{
		characterAppearanceController.showOrHideWeapons(show: true);
		TurnOnAll();
		ActivateView(characterPartView);
		SetIsNotEnabled(character);
	}

	public void ClickQuest()
	{
		TurnOnAll();
		ActivateView(questPartView);
		SetIsNotEnabled(quests);
	}

	public void ClickSkill()
	{
		TurnOnAll();
		ActivateView(skillPartView);
		SetIsNotEnabled(bloodlines);
	}

	public void ClickAbility()
	{
		TurnOnAll();
		ActivateView(abilityPartView);
		SetIsNotEnabled(abilites);
	}

	public void TurnOnAll()
	{
		SetIsEnabled(inventory);
		SetIsEnabled(character);
		SetIsEnabled(bloodlines);
		SetIsEnabled(abilites);
		SetIsEnabled(quests);
	}

	/// <summary>
	/// Does nothing if the view is already active, so Activate runs only on a real switch.
	/// Otherwise all five views are hidden before the target is shown.
	/// </summary>
	private void ActivateView(PartialView view)
	{
		if (!view.gameObject.activeInHierarchy)
		{
			InactivateAll();
			view.gameObject.SetActive(value: true);
			view.Activate();
		}
	}

	private void InactivateAll()
	{
		inventoryPartView.gameObject.SetActive(value: false);
		characterPartView.gameObject.SetActive(value: false);
		questPartView.gameObject.SetActive(value: false);
		skillPartView.gameObject.SetActive(value: false);
		abilityPartView.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Closes the quest view first. With overflow items, closing waits on a confirm popup:
	/// confirming drops the overflow items and closes the window, while declining only hides the
	/// popup.
	/// </summary>
	public void ClickClose()
	{
		questPartView.Close();
		if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0)
		{
			ConfirmPopUp confirmPopUp = new ConfirmPopUp();
			confirmPopUp.text = "Drop items in the red slots?";
			confirmPopUp.OnConfirm = delegate
			{
				Singleton<CharacterInventory>.Instance.ResetOpenWithTooManyItems();
				inventoryPartView.RemoveAddOverflowItems();
				MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
				CloseView();
			};
			confirmPopUp.OnDecline = delegate
			{
				MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
			};
			MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
		}
		else
		{
			CloseView();
		}
	}

	/// <summary>
	/// Hides this view, restores the camera and saves, unless the forge view is still active. In
	/// tutorial mode it also turns off the HUD buttons.
	/// </summary>
	private void CloseView()
	{
		MonoSingleton<ViewManager>.Instance.HideView(ViewType.Vampire);
		if (IsTutorial)
		{
			MonoSingleton<Hud>.Instance.ToogleButtons(isActive: false);
		}
		characterAppearanceController.gameObject.SetActive(value: false);
		camera.enabled = true;
		if (!MonoSingleton<ViewManager>.Instance.IsActive(ViewType.ForgeView))
		{
			PersistenceManager.SaveData();
		}
	}

	/// <summary>
	/// Marks a tab as selected: it becomes unclickable and its label gets a different color from
	/// SetIsEnabled. Both methods expect a child named "Label".
	/// </summary>
	public void SetIsNotEnabled(UIButton button)
	{
		button.isEnabled = false;
		button.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.671f, 0.569f, 0.569f);
	}

	public void SetIsEnabled(UIButton button)
	{
		button.isEnabled = true;
		button.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.459f, 0.388f, 0.388f);
	}

	/// <summary>
	/// Shows or hides the five tab buttons themselves, unlike SetIsEnabled, which only changes
	/// whether they can be clicked.
	/// </summary>
	private void SetButtons(bool isActive)
	{
		inventory.gameObject.SetActive(isActive);
		character.gameObject.SetActive(isActive);
		bloodlines.gameObject.SetActive(isActive);
		abilites.gameObject.SetActive(isActive);
		quests.gameObject.SetActive(isActive);
	}
}
