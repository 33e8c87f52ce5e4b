/*
 * Shows a popup with an item's stats and, when a comparable item is equipped, a second popup with
 * that equipped item, each built from an ItemPresentation. Init records the opening view and an
 * optional close callback, clears the labels, then calls Compare, which picks the equipped item
 * and fills the panels. The Left-named fields and leftItem belong to the main item panel that
 * SetRightItemData fills. The Right-named fields belong to the equipped item panel that
 * SetLeftItemData fills. For hand-held items and rings with both slots filled, PressCompareLeft
 * and PressCompareRight switch which slot is compared.
 */
using System;
using UnityEngine;

/// <summary>
/// Passed as secondaryData to Init: the view that opened the compare popup and a callback that
/// HidePopUps runs after closing it.
/// </summary>
public class OpenCompareItemFrom
{
    public ViewType openFrom;
    public Action OnClose;
}

/// <summary>
/// Shows information on Items
/// </summary>
public class CompareItemsView : View
{
    public GameObject popUpLeft;
    public GameObject popUpRight;
    public GameObject drinkButton;

    public UILabel itemStatsLabelLeft;
    public UILabel nameLabelLeft;
    public UILabel weightLabelLeft;
    public UILabel valueLabelLeft;
    public UILabel equipeHandLabel;

    public UILabel itemStatsLabelRight;
    public UILabel nameLabelRight;
    public UILabel weightLabelRight;
    public UILabel valueLabelRight;
    public UILabel dpsValueRight;
    public UILabel dpsValueLeft;
    public UISprite upgradeIndicatorLeft;
    public UISprite upgradeIndicatorRight;

    public UILabel drinkInfoLabel;

    public UIButton compareLeft;
    public UIButton compareRight;

    public Transform picObject;
    public Transform picObjectCompare;

    public UILabel rarity;
    public UILabel rarityCompare;

    public UILabel itemQuality;
    public UILabel itemQualityCompare;

    public UISprite itemQualitySprite;
    public UISprite itemQualitySpriteCompare;

    /// <summary>
    /// Item shown in the main panel, which Drink and the compare buttons act on; SetRightItemData
    /// sets it.
    /// </summary>
    Item leftItem;
    Item rightItem;

    /// <summary>
    /// Taken from OpenCompareItemFrom in Init and set to null when none is given, so a callback
    /// from an earlier call is not run again.
    /// </summary>
    System.Action OnClose;
    ViewType openedFromViewType;

    /// <summary>
    /// data must be an Item, because Compare reads its PrimaryType at once. State is reset first so
    /// nothing from a previous call leaks into this one.
    /// </summary>
    public override void Init(object data, object secondaryData = null)
    {
        leftItem = null;
        rightItem = null;
        drinkButton.SetActive(false);

        if (secondaryData != null && secondaryData is OpenCompareItemFrom)
        {
            OpenCompareItemFrom ocif = secondaryData as OpenCompareItemFrom;
            this.openedFromViewType = ocif.openFrom;
            this.OnClose = ocif.OnClose;
        }
        else
        {
            this.openedFromViewType = ViewType.None;
            OnClose = null;
        }

        ResetStatsLabel();
        Compare(data as Item);
    }

    /// <summary>
    /// Shows information on given Item, checks if it is equipped 
    /// </summary>
    public void Compare(Item item)
    {
        // Equipped item of the same primary type. For hand-held items and rings, the left hand or
        // left finger slot is tried when this lookup returns null.
        Item compItem = Character.Instance.characterEquipment.GetEquipedItem(item.PrimaryType);

        // As with the tab buttons, the disabled compare button marks the slot currently compared;
        // Compare starts with compareRight disabled.
        compareLeft.isEnabled = true;
        compareRight.isEnabled = false;

        compareLeft.gameObject.SetActive(false);
        compareRight.gameObject.SetActive(false);
        popUpRight.SetActive(false);
        popUpLeft.gameObject.SetActive(false);
        popUpRight.gameObject.SetActive(false);

        if (compItem == null && item.PrimaryType == PrimaryType.HandHeld)
        {
            compItem = Character.Instance.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft);
        }

        if (compItem == null && item.PrimaryType == PrimaryType.Ring)
        {
            compItem = Character.Instance.characterEquipment.GetEquipedItem(ItemSlotType.FingerLeft);
        }

        // Unequipped items and usable items go to the main panel, compared against compItem. An
        // item that is already equipped is shown alone in the equipped panel, where
        // SetLeftItemData hides the compare buttons because ResetStatsLabel left leftItem null.
        if (!Character.Instance.characterEquipment.IsEquiped(item) ||
            item.PrimaryType == PrimaryType.UsableItem)
        {
            ShowRight(item, compItem);
            // The equipped panel is filled only for non-usable items that have an equipped
            // counterpart.
            if (compItem != null && item.PrimaryType != PrimaryType.UsableItem)
            {
                ShowLeft(compItem, null);
                compareLeft.gameObject.SetActive(false);
                compareRight.gameObject.SetActive(false);

                if (leftItem.PrimaryType == PrimaryType.HandHeld)
                {
                    if (Character.Instance.characterEquipment.HasEquipedItemInSlot(ItemSlotType.HandLeft))
                    {
                        equipeHandLabel.text = "equipped right hand";
                    }
                    else
                    {
                        equipeHandLabel.text = "equipped left hand";
                    }
                    // Switching between hands is offered only when both hand slots hold an item;
                    // otherwise there is only one candidate to compare.
                    if (Character.Instance.characterEquipment.HasEquipedItemInSlot(ItemSlotType.HandLeft) &&
                        Character.Instance.characterEquipment.HasEquipedItemInSlot(ItemSlotType.HandRight))
                    {
                        compareLeft.gameObject.SetActive(true);
                        compareRight.gameObject.SetActive(true);
                    }
                }
                else if (leftItem.PrimaryType == PrimaryType.Ring)
                {
                    if(Character.Instance.characterEquipment.HasEquipedItemInSlot(ItemSlotType.FingerLeft))
                    {
                        equipeHandLabel.text = "equipped right hand";
                    }
                    else
                    {
                        equipeHandLabel.text = "equipped left hand";
                    }
                    if(Character.Instance.characterEquipment.HasEquipedItemInSlot(ItemSlotType.FingerLeft) &&
                        Character.Instance.characterEquipment.HasEquipedItemInSlot(ItemSlotType.FingerRight))
                    {
                        compareLeft.gameObject.SetActive(true);
                        compareRight.gameObject.SetActive(true);
                    }
                }
                else
                {
                    equipeHandLabel.text = "equipped";
                }
            }

            if (item.PrimaryType == PrimaryType.UsableItem)
            {
                // Drinking is offered only when the view was opened from the vampire view and
                // GetOpenWithTooManyItems returns an empty list; the label shows current health
                // alongside the button.
                if (CharacterInventory.Instance.GetOpenWithTooManyItems().Count == 0 &&
                    this.openedFromViewType == ViewType.Vampire)
                {
                    drinkButton.SetActive(true);
                    drinkInfoLabel.text = "HP: " + Character.Instance.Health + "/" + Character.Instance.MaxHealth;
                }
            }
        }
        else
        {
            ShowLeft(item, null);
        }
    }


    /// <summary>
    /// Drinks the item in the main panel, passing on the slot index from GetUsableItemSlotIndex
    /// even when it is null. The vampire inventory panel is then re-initialised so its contents are
    /// redrawn, and HidePopUps closes this view and runs OnClose.
    /// </summary>
    public void Drink()
    {
        UsableItem item = leftItem as UsableItem;
        int? charInventoryIndex = Character.Instance.characterEquipment.GetUsableItemSlotIndex(leftItem);

        Character.Instance.DrinkPotion(item, null, charInventoryIndex);

        VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        vampireView.inventoryPartView.Init();

        HidePopUps();
    }


    /// <summary>
    /// Will show left instance, take data given in item and compare it else
    /// </summary>
    void ShowLeft(Item item, Item compareItem)
    {
        // Despite the name, this opens popUpRight, the equipped item panel, and fills it through
        // SetLeftItemData.
        popUpRight.SetActive(true);
        SetLeftItemData(item, compareItem);
    }

    /// <summary>
    /// Will show right instance, take data given in item and compare it else
    /// </summary>
    void ShowRight(Item item, Item compareItem)
    {
        // Opens popUpLeft, the main item panel, and fills it through SetRightItemData.
        popUpLeft.gameObject.SetActive(true);
        SetRightItemData(item, compareItem);
    }

    /// <summary>
    /// Hides the view through the ViewManager before invoking OnClose, so the callback runs with
    /// this view already closed.
    /// </summary>
    public void HidePopUps()
    {
        popUpLeft.gameObject.SetActive(false);
        popUpRight.gameObject.SetActive(false);
        MonoSingleton<ViewManager>.Instance.HideView(ViewType.CompareItem);

        if (OnClose != null)
        {
            OnClose();
        }
    }

    /// <summary>
    /// Fills the main item panel and records item as leftItem; item must not be null. compareItem
    /// is handed to ItemPresentation together with item, so the stats text is built with the
    /// equipped item in view.
    /// </summary>
    public void SetRightItemData(Item item, Item compareItem)
    {
        bool isArmor = item.IsArmor();

        leftItem = item;
        if(item.PrimaryType == PrimaryType.UsableItem)
        {
            valueLabelLeft.gameObject.SetActive(false);
        }
        else
        {
            valueLabelLeft.gameObject.SetActive(true);
        }

        ItemPresentation ip = new ItemPresentation(item, compareItem);

        upgradeIndicatorLeft.spriteName = ip.GetBloodStoneString();

        //To hide blank indicator we adjust active states
        if (item.BloodStones > 0)
        {
            upgradeIndicatorLeft.gameObject.SetActive(true);
        }
        else
        {
            upgradeIndicatorLeft.gameObject.SetActive(false);
        }

        itemStatsLabelLeft.text = ip.GetItemPresentation();
        dpsValueLeft.text = ip.getDefaultDmg();
        nameLabelLeft.text = ip.GetName();
        weightLabelLeft.text = ip.GetWeightString();
        valueLabelLeft.text = item.Cost.ToString();

        picObject.gameObject.SetActive(true);

        rarity.text = item.GetRarityName();

        // Items without a quality hide the quality label instead of showing it empty; the quality
        // sprite is still set for every item.
        if (item.Quality != ItemQuality.None)
        {
            itemQuality.text = item.GetQualityString();
            itemQuality.gameObject.SetActive(true);
        }
        else
        {
            itemQuality.text = string.Empty;
            itemQuality.gameObject.SetActive(false);
        }

        item.Quality.SetItemQualitySprite(itemQualitySprite);

        // Draws the item's picture into picObject, which ResetStatsLabel had hidden.
        item.RenderItemInGui(picObject);
    }

    /// <summary>
    /// Compares the main item against the left hand or left finger item and re-renders both panels.
    /// leftItem is passed back into SetRightItemData, so it stays the main item.
    /// </summary>
    public void PressCompareLeft()
    {

        Item leftSlotItem = null;
        compareLeft.isEnabled = false;
        compareRight.isEnabled = true;

        if (leftItem.PrimaryType == PrimaryType.HandHeld)
        {
            equipeHandLabel.text = "Equipped left hand";
            leftSlotItem = Character.Instance.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft);
        }
        else if (leftItem.PrimaryType == PrimaryType.Ring)
        {
            equipeHandLabel.text = "Equipped left hand";
            leftSlotItem = Character.Instance.characterEquipment.GetEquipedItem(ItemSlotType.FingerLeft);
        }
        

        SetRightItemData(leftItem, leftSlotItem);
        SetLeftItemData(leftSlotItem, null);
    }

    /// <summary>
    /// Mirror of PressCompareLeft for the right hand or right finger; for any other item type the
    /// hand label is cleared.
    /// </summary>
    public void PressCompareRight()
    {

        Item rightSlotItem = null;
        compareLeft.isEnabled = true;
        compareRight.isEnabled = false;

        if (leftItem.PrimaryType == PrimaryType.HandHeld)
        {
            equipeHandLabel.text = "Equipped right hand";
            rightSlotItem = Character.Instance.characterEquipment.GetEquipedItem(ItemSlotType.HandRight);
        }
        else if(leftItem.PrimaryType == PrimaryType.Ring)
        {
            equipeHandLabel.text = "Equipped right hand";
            rightSlotItem = Character.Instance.characterEquipment.GetEquipedItem(ItemSlotType.FingerRight);
        }
        else
        {
            equipeHandLabel.text = string.Empty;
        }

        SetRightItemData(leftItem, rightSlotItem);
        SetLeftItemData(rightSlotItem, null);
    }

    /// <summary>
    /// Fills the equipped item panel and records item as rightItem; item must not be null, since
    /// its PrimaryType is read at once. A null leftItem means no main item is shown, so the compare
    /// buttons are hidden.
    /// </summary>
    public void SetLeftItemData(Item item, Item compareItem)
    {

        if (leftItem == null)
        {
            compareLeft.gameObject.SetActive(false);
            compareRight.gameObject.SetActive(false);
        }

        rightItem = item;
        if (item.PrimaryType == PrimaryType.UsableItem)
        {
            valueLabelRight.gameObject.SetActive(false);
        }
        else
        {
            valueLabelRight.gameObject.SetActive(true);
        }

        ItemPresentation ip = new ItemPresentation(item, compareItem);

        dpsValueRight.text = ip.getDefaultDmg();

        upgradeIndicatorRight.spriteName = ip.GetBloodStoneString();
        if (item.BloodStones > 0)
        {
            upgradeIndicatorRight.gameObject.SetActive(true);
        }
        else
        {
            upgradeIndicatorRight.gameObject.SetActive(false);
        }

        itemStatsLabelRight.text = ip.GetItemPresentation();
        nameLabelRight.text = ip.GetName();
        weightLabelRight.text = ip.GetWeightString();
        valueLabelRight.text = item.Cost.ToString();

        picObjectCompare.gameObject.SetActive(true);
        item.RenderItemInGui(picObjectCompare);

        rarityCompare.text = item.GetRarityName();
        if (item.Quality != ItemQuality.None)
        {
            itemQualityCompare.text = item.GetQualityString();
            itemQualityCompare.gameObject.SetActive(true);
        }
        else
        {
            itemQualityCompare.text = string.Empty;
            itemQualityCompare.gameObject.SetActive(false);
        }

        item.Quality.SetItemQualitySprite(itemQualitySpriteCompare);
    }

    /// <summary>
    /// Clears all information from labels
    /// </summary>
    public void ResetStatsLabel()
    {
        // Nulling both items lets SetLeftItemData tell when only an equipped item is being shown.
        leftItem = null;
        rightItem = null;
        itemStatsLabelLeft.text = string.Empty;
        nameLabelLeft.text = string.Empty;
        weightLabelLeft.text = string.Empty;

        itemStatsLabelRight.text = string.Empty;
        nameLabelRight.text = string.Empty;
        weightLabelRight.text = string.Empty;
        valueLabelLeft.text = string.Empty;
        valueLabelRight.text = string.Empty;
        equipeHandLabel.text = string.Empty;
        // Both pictures stay hidden until SetRightItemData or SetLeftItemData renders into them
        // again.
        picObject.gameObject.SetActive(false);
        picObjectCompare.gameObject.SetActive(false);
        dpsValueRight.text = string.Empty;
        dpsValueLeft.text = string.Empty;
    }
}
