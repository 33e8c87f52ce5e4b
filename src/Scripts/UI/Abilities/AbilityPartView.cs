/*
 * Drives the ability screen: three groups of ability buttons (instinct, inspire and Might), a
 * detail panel for the selected ability, and the actions that upgrade an ability or activate a
 * Might. The category toggles call SetButtons, which shows one group and runs UpdateButtons.
 * UpdateButtons reads each child's AbilityButton id and has SetButton paint that button from
 * Character.Instance's ability data. Selecting an ability calls SetAbilityInfo, which stores it in
 * activeAbility. UpgradeAbility and ActiveMight act only on that stored ability and then repaint
 * the panel and the tree. ResetAbilityInfo clears the selection on init, on activation and on
 * every tree switch.
 */
using System;
using UnityEngine;

public class AbilityPartView : PartialView
{
	// Treeview
	[SerializeField]
	public GameObject InstinctButtonsButtons;
	[SerializeField]
	public GameObject InspireButtonsButtons;
	[SerializeField]
	public GameObject MightButton;

	// Upgrade / Name etc
	[SerializeField]
	public GameObject AbilityInfo;
	[SerializeField]
	public UILabel abilityName;
	[SerializeField]
	public UILabel abilityDesc;
	[SerializeField]
	public UIButton upgradeButton;
	/// <summary>
	/// The ability shown in the detail panel. SetAbilityInfo sets it and ResetAbilityInfo sets it
	/// to null. While it is null, SetButton enables every button and ActiveMight does nothing.
	/// </summary>
	private Ability activeAbility;
	[SerializeField]
	public UILabel unUsedAbilityPoints;
	[SerializeField]
	public GameObject unUsedAbilityHeader;
	[SerializeField]
	public UISprite AbilityPic;
	[SerializeField]
	public GameObject pointsDataAbility;
	[SerializeField]
	public GameObject upgradeArrow;

	[SerializeField]
	public GameObject activateMightButton;

	[SerializeField]
	public GameObject divider;

	[SerializeField]
	public GameObject abilityPointsLabel;
	[SerializeField]
	public UISprite ConjureDamageType;
	[SerializeField]
	public UILabel ConjureDamageTypeName;
	[SerializeField]
	public UILabel MightInfo;

	// Category buttons
	[SerializeField]
	public UIButton instinctCategoryButton;
	[SerializeField]
	public UIButton influenceCategoryButton;
	[SerializeField]
	public UIButton mightCategoryButton;

	// Animation
	private Vector3 startPos;
	private Vector3 endPos;

	/// <summary>
	/// Opens the screen on the inspire group, which the influence category button selects, with no
	/// ability selected. It also fills the unused-points counter and the "Points!" badge.
	/// </summary>
	public override void Init()
	{
		this.divider.SetActive(true);
		this.abilityPointsLabel.SetActive(true);
		this.activateMightButton.SetActive(false);

		// Tree
		this.SetButtons(this.influenceCategoryButton, this.InspireButtonsButtons);

		// Upgrade data
		this.upgradeButton.gameObject.SetActive(false);

		// Ability data
		this.AbilityPic.spriteName = string.Empty;

		this.ConjureDamageType.gameObject.SetActive(false);
		this.MightInfo.gameObject.SetActive(false);

		this.ResetAbilityInfo();
		this.SetUnusedAbilityPoints();

		this.SetPointsData();
	}

	public override void Activate()
	{
		this.ResetAbilityInfo();
		this.SetUnusedAbilityPoints();

		// Only the Might group is repainted here, whichever group is currently visible, so that
		// "ACTIVE" and lock states stay current.
		this.UpdateButtons(this.MightButton);
	}

	public void Awake()
	{
		// Tween
		this.startPos = this.instinctCategoryButton.transform.position;
		// The chained assignment leaves startPos and endPos holding the same point, one world unit
		// below the instinct category button.
		this.endPos = this.startPos = this.startPos + Vector3.down * 1;
	}

	/// <summary>
	/// Paints one tree button from its ability by setting the Name, Lock, Points, ReqLevel and
	/// texture children, which it finds by name. A null ability leaves the button untouched. The
	/// button of the currently selected ability is disabled so it cannot be picked again.
	/// </summary>
	public void SetButton(Ability ability, UIButton button)
	{
		if (ability == null)
			return;

		if (this.activeAbility == ability)
			button.isEnabled = false;
		else
		{
			button.gameObject.SetActive(true);
			button.isEnabled = true;
		}

		button.transform.Find("Name").GetComponent<UILabel>().text = ability.Name;
		// The lock is cleared first and then switched back on only in the locked branches below,
		// so one pass gives the right final state.
		button.transform.Find("Lock").gameObject.SetActive(false);

		if (ability.Type == AbilityType.Might) 
		{
			button.transform.Find("Points").GetComponent<UILabel>().text = string.Empty;
			// A Might with no points is drawn as a blank, locked slot, so its name stays hidden
			// until it is earned.
			if (ability.Points < 1)
			{
				button.transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
				button.transform.Find("ReqLevel").GetComponent<UILabel>().text = string.Empty;
				button.transform.Find("TextureUnlocked").gameObject.SetActive(false);
				button.transform.Find("TextureLocked").gameObject.SetActive(true);
				button.transform.Find("Lock").gameObject.SetActive(true);
			} 
			else 
			{
				button.transform.Find("Name").GetComponent<UILabel>().text = ability.Name;
				button.transform.Find("ReqLevel").GetComponent<UILabel>().text = string.Empty;
				button.transform.Find("TextureUnlocked").gameObject.SetActive(true);
				button.transform.Find("TextureLocked").gameObject.SetActive(false);
			}

			// The Might that Character reports as active gets "ACTIVE" in its Points label,
			// whether or not it has points.
			if (Character.Instance.IsMightActive(ability.Id))
				button.transform.Find("Points").GetComponent<UILabel>().text = "ACTIVE";
		} 		
		else 
		{
			if (ability.IsRequirmentFullfilled(Character.Instance) == false) 
			{
				// Add Level requirementname
				if (ability.Id == AbilityId.Bite) 
				{
					// Bite shows "?" instead of a level requirement.
					button.transform.Find("ReqLevel").GetComponent<UILabel>().text = "?";
				}
				else
				{
					button.transform.Find("ReqLevel").GetComponent<UILabel>().text = "Level: " + ability.LevelRequirement.ToString();
				}
				button.transform.Find("ReqLevel").gameObject.SetActive(true);
				button.transform.Find("Lock").gameObject.SetActive(true);
				button.transform.Find("Points").GetComponent<UILabel>().text = string.Empty;
				button.transform.Find("TextureUnlocked").gameObject.SetActive(false);
				button.transform.Find("TextureLocked").gameObject.SetActive(true);
			} 
			else 
			{
				// Add points to button
				button.transform.Find("TextureUnlocked").gameObject.SetActive(true);
				button.transform.Find("TextureLocked").gameObject.SetActive(false);
				button.transform.Find("ReqLevel").GetComponent<UILabel>().text = string.Empty;
				// At or above the per-ability maximum the label reads "MAX". Otherwise it reads
				// "points/max", for example "2/max".
				if (ability.Points >= GameConstants.MaxNumberOfAbilityPointsPerAbility)
					button.transform.Find("Points").GetComponent<UILabel>().text = "MAX";
				else
					button.transform.Find("Points").GetComponent<UILabel>().text = ability.Points.ToString() + "/" + GameConstants.MaxNumberOfAbilityPointsPerAbility;
	
				// Equipment points are appended to the label, so 2 own points and 1 from gear read
				// as "2/max (+1)".
				if(ability.PointsFromEquipment(Character.Instance) > 0)
					button.transform.Find("Points").GetComponent<UILabel>().text = button.transform.Find("Points").GetComponent<UILabel>().text + " (+" + ability.PointsFromEquipment(Character.Instance) +")";
			}			
		}
	}

	/// <summary>
	/// Shows the "N Points!" badge only when the character has a positive number of unspent
	/// non-Might points, and hides it at zero or below.
	/// </summary>
	private void SetPointsData()
	{
		int unUsedNonMightAbilityPoints = Character.Instance.abilityManager.GetUnusedNonMightAbilityPoints((int)Character.Instance.Level);
		if (unUsedNonMightAbilityPoints > 0)
		{
			this.pointsDataAbility.gameObject.SetActive(true);
			this.pointsDataAbility.GetComponentInChildren<UILabel>().text = unUsedNonMightAbilityPoints.ToString() + " Points!";
		}
		else
		{
			this.pointsDataAbility.gameObject.SetActive(false);
		}
	}

	#region Toggle tree
	public void ToggleTreeIntstinct()
	{
		this.ResetAbilityInfo();
		this.activateMightButton.SetActive(false);

		this.divider.SetActive(true);
		this.abilityPointsLabel.SetActive(true);
		this.unUsedAbilityPoints.gameObject.SetActive(true);

		this.ConjureDamageType.gameObject.SetActive(false);
		this.MightInfo.gameObject.SetActive(false);
	
		this.SetButtons (this.instinctCategoryButton, this.InstinctButtonsButtons);
	}

	public void ToggleTreeInspire()
	{
		this.ResetAbilityInfo();
		this.activateMightButton.SetActive(false);

		this.divider.SetActive(true);
		this.abilityPointsLabel.SetActive(true);
		this.unUsedAbilityPoints.gameObject.SetActive(true);

		this.ConjureDamageType.gameObject.SetActive(false);
		this.MightInfo.gameObject.SetActive(false);

		this.SetButtons (this.influenceCategoryButton, this.InspireButtonsButtons);
	}

	/// <summary>
	/// Hides the divider and the point labels because the counter only covers non-Might points.
	/// Unlike the other two toggles, it leaves activateMightButton as it was.
	/// </summary>
	public void ToggleTreeMight()
	{
		this.ResetAbilityInfo();

		this.divider.SetActive(false);
		this.abilityPointsLabel.SetActive(false);
		this.unUsedAbilityPoints.gameObject.SetActive(false);

		this.ConjureDamageType.gameObject.SetActive(false);
		this.MightInfo.gameObject.SetActive(true);

		this.SetButtons (this.mightCategoryButton, this.MightButton);
	}
	#endregion

	#region Active ability

	/// <summary>
	/// Fills the detail panel for an ability and decides which controls appear. An id of 0 means
	/// the button has no ability set, and the method logs and returns. A Magus with points also
	/// shows the chosen conjure damage type.
	/// </summary>
	public void SetAbilityInfo(AbilityId abilityId)
	{
		if (abilityId == 0)
		{
			H.print("Abilitybutton not set up");
			return;
		}

		Ability ability = Character.Instance.abilityManager.GetAbility(abilityId);

		if (abilityId == AbilityId.Magus && ability.Points > 0)
		{
			this.ShowChoosenConjureDamageType();
		}
		else
		{
			this.ConjureDamageType.gameObject.SetActive(false);
		}

		this.abilityName.text = ability.Name;
		this.abilityDesc.text = ability.GetDescription();
		this.activeAbility = ability;

		if (ability.Type == AbilityType.Might) 
		{
			this.upgradeButton.gameObject.SetActive(false);
			// A Might with no points hides its activate button. If it is also not the active
			// Might, the picture is hidden and the name and description become "?".
			if (ability.Points < 1) 
			{
				this.activateMightButton.SetActive(false);
				if (!Character.Instance.IsMightActive(ability.Id))
				{
					this.AbilityPic.gameObject.SetActive(false);
					this.abilityDesc.text = "?";
					this.abilityName.text = "?";
				}
			} 
			else 
			{
				this.activateMightButton.SetActive(true);
				
				// A Magus with points gets only the activate button. The upgrade button stays
				// hidden and the picture's visibility is left unchanged.
				if (abilityId != AbilityId.Magus) 
				{
					// Kinda lazy but might spells and shapeshift distinct in the same tree, so this is needed
					this.upgradeButton.gameObject.SetActive(true);
					this.AbilityPic.gameObject.SetActive(true);
				}
			}
		} 
		else 
		{
			this.upgradeButton.gameObject.SetActive(true);
			this.AbilityPic.gameObject.SetActive(true);
		}

		if (ability != null) 
		{
			if (ability.IsRequirmentFullfilled(Character.Instance))
				this.AbilityPic.spriteName = ability.SpriteName;
			else
				this.AbilityPic.spriteName = ability.SpriteName + " locked";
		}
		else 
		{
			this.AbilityPic.gameObject.SetActive(false);
		}

		// Upgrading needs three things: at least one unspent non-Might point, the requirement met,
		// and CanUpgradeAbility. The arrow follows the same result. For a Might ability the button
		// may already be hidden, but its enabled flag is still set here.
		if (Character.Instance.abilityManager.GetUnusedNonMightAbilityPoints((int)Character.Instance.Level) > 0 && ability.IsRequirmentFullfilled(Character.Instance) && ability.CanUpgradeAbility())
		{
			this.upgradeButton.isEnabled = true;
			this.upgradeArrow.SetActive(true);
		}
		else
		{
			this.upgradeButton.isEnabled = false;
			this.upgradeArrow.SetActive(false);	
		}

	}

	/// <summary>
	/// Shows the conjure damage type badge for Character's current ConjureDamageType. A type
	/// outside the four cases shows the badge but leaves its previous label text and sprite in
	/// place.
	/// </summary>
	public void ShowChoosenConjureDamageType()
	{
		this.ConjureDamageType.gameObject.SetActive(true);
		switch (Character.Instance.ConjureDamageType)
		{
		case DamageType.Fire:
			this.ConjureDamageTypeName.text = "Fire";
			this.ConjureDamageType.spriteName = "fire_bg";
			break;
		case DamageType.Lightning:
			this.ConjureDamageTypeName.text = "Lightning";
			this.ConjureDamageType.spriteName = "lightning_bg";
			break;
		case DamageType.Dark:
			this.ConjureDamageTypeName.text = "Dark";
			this.ConjureDamageType.spriteName = "dark_bg";
			break;
		case DamageType.Magic:
			this.ConjureDamageTypeName.text = "Magic";
			this.ConjureDamageType.spriteName = "magic_bg";
			break;
		}
	}
	#endregion

	#region Class between tree buttons

	/// <summary>
	/// Hides all three groups and then shows the requested one. It re-enables every category button
	/// and disables only the chosen one, so the current tab is marked and cannot be pressed again.
	/// Finally it repaints the shown group's buttons.
	/// </summary>
	public void SetButtons(UIButton categoryButton, GameObject buttons)
	{
		this.InstinctButtonsButtons.SetActive(false);
		this.InspireButtonsButtons.SetActive(false);
		this.MightButton.SetActive(false);
		
		buttons.SetActive(true);
		
		// Update GUI
		this.instinctCategoryButton.isEnabled = true;
		this.influenceCategoryButton.isEnabled = true;
		this.mightCategoryButton.isEnabled = true;
	
		categoryButton.isEnabled = false;
		this.UpdateButtons(buttons);
	}
	#endregion

	#region Set GUI

	/// <summary>
	/// Each direct child of the group must carry both an AbilityButton and a UIButton component. A
	/// child whose id resolves to no ability is skipped by SetButton.
	/// </summary>
	private void UpdateButtons(GameObject buttons)
	{
		// Update all items
		foreach (Transform b in buttons.transform)
		{
			AbilityId abilityId = b.GetComponent<AbilityButton>().AbilityId;
			var button = b.GetComponent<UIButton>();
			var ability = Character.Instance.abilityManager.GetAbility(abilityId);
			this.SetButton(ability, button);	
		}
	}

	/// <summary>
	/// Activates the selected Might only if it has at least one point. The Might group is then
	/// repainted so the "ACTIVE" label moves to it.
	/// </summary>
	public void ActiveMight()
	{
		if (this.activeAbility == null || this.activeAbility.Type != AbilityType.Might || this.activeAbility.Points < 1)
			return;

		Character.Instance.ActiveMightId = (int)this.activeAbility.Id;
		this.SetButtons (this.mightCategoryButton, this.MightButton);

		if (this.activeAbility.Id == AbilityId.Magus)
		{
			// Magus opens the view for choosing a damage type. Activating any other Might sets the
			// conjure damage type to Dark.
			MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.ChooseConjureDamageType);
		}
		else
		{
			Character.Instance.ConjureDamageType = DamageType.Dark;
		}
	}

	/// <summary>
	/// Spends one upgrade on the selected ability only when a non-Might point is free and the
	/// ability allows it.
	/// </summary>
	public void UpgradeAbility()
	{
		if (Character.Instance.abilityManager.GetUnusedNonMightAbilityPoints((int)Character.Instance.Level) < 1)
			return;

		if (!this.activeAbility.CanUpgradeAbility())
			return;
		
		this.activeAbility.Upgrade();

		// After the upgrade, the panel, the counter, the tree buttons and the badge are all
		// refreshed from the new point totals.
		this.SetAbilityInfo(this.activeAbility.Id);
		this.SetUnusedAbilityPoints();

		// The instinct group is refreshed if it is visible. Otherwise the inspire group is shown
		// and refreshed, even when the Might group was the one on screen.
		if (this.InstinctButtonsButtons.activeInHierarchy)
			this.SetButtons (this.instinctCategoryButton, this.InstinctButtonsButtons);
		else
			this.SetButtons (this.influenceCategoryButton, this.InspireButtonsButtons);

		this.SetPointsData();
	}

	private void SetUnusedAbilityPoints()
	{
		int unUsedNonMightAbilityPoints = 0;
		unUsedNonMightAbilityPoints = Character.Instance.abilityManager.GetUnusedNonMightAbilityPoints((int)Character.Instance.Level);
		// The counter shows the raw number from the ability manager, including zero.
		this.unUsedAbilityPoints.text = unUsedNonMightAbilityPoints.ToString();
	}

	/// <summary>
	/// Clears the name and description, drops the selection and hides the upgrade button and arrow.
	/// The picture sprite and the Might controls are left for the callers to handle.
	/// </summary>
	private void ResetAbilityInfo()
	{
		this.abilityName.text = string.Empty;
		this.abilityDesc.text = string.Empty;
		this.activeAbility = null;
		this.upgradeButton.gameObject.SetActive(false);
		this.upgradeArrow.SetActive (false);
	}

	#endregion
}
