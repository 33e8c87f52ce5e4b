/*
 * Builds and drives the inventory panel. Init rebuilds a GUIItem for every unequipped inventory
 * item in the backpack and storage grids, fills the overflow grid with the items the inventory
 * reports as too many, and refreshes the health and weight labels. Backpack and storage slots form
 * one list indexed from 0, and each item's InventorySlotPlace stores that index plus one, with 0
 * meaning unplaced. Drag code can highlight the equip areas that accept an item; the original
 * sprite names are cached until TurnOffHighlight restores them. RemoveAddOverflowItems applies the
 * player's choices for overflow items by deleting or keeping each one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryPartView : PartialView
{
    public GameObject itemGrid;
    public GameObject itemGridStorage;
    public GameObject overFlowGrid;
    public GameObject guiItemPrefab;

    public UILabel characterStatsLabel;

    /// <summary>
    /// Every GUIItem created since the last Init; the list is cleared there, while the objects
    /// themselves are destroyed through the grid loops.
    /// </summary>
    public List<GUIItem> guiItems = new List<GUIItem>();
    /// <summary>
    /// Filled once by InitSlots with the itemGrid children first and then the itemGridStorage
    /// children, so storage indices continue after the backpack ones.
    /// </summary>
    public List<GameObject> slots = new List<GameObject>();
    public List<GameObject> overFlowSlots = new List<GameObject>();
    /// <summary>
    /// Each of these surfaces gets ResetIfItemHasBeenRemoved at the start of every Init.
    /// </summary>
    public List<DragAndDropSurface> resetAbleSlots = new List<DragAndDropSurface>();


    /// <summary>
    /// The one slot sprite currently shown as selected; SetSelectedSprite reverts it before
    /// choosing a new one.
    /// </summary>
    public UISprite selectedSprite;
    public UISprite equipAreaBody;
    public UISprite equipAreaAmulet;
    public UISprite equipAreaLegs;
    public UISprite equipAreaFeet;
    public UISprite equipAreaRingLeft;
    public UISprite equipAreaRingRight;
    public UISprite equipAreaWeaponLeft;
    public UISprite equipAreaWeaponRight;
    public UISprite equipAreaCape;
    public UISprite equipAreaHelmet;
    public UISprite equipAreaGloves;
    public UISprite equipAreaUsableItems1;
    public UISprite equipAreaUsableItems2;
    public UISprite equipAreaUsableItems3;
    public UISprite equipAreaUsableItems4;
    public UISprite equipAreaUsableItems5;
    public UILabel healthLabel;
    public UISlider healthBar;
    public UISprite potionlock;

    public UILabel weightPeneltyLabel;
    public UISprite weightSprite;
    public UILabel weightLabel;

    Color highlightColor = new Color32(255, 0, 0, 255);

    Color nonHighLightColor = new Color32(255, 255, 255, 255);

    private CharacterPresentation presentation = new CharacterPresentation();

    /// <summary>
    /// Maps an equip-area GameObject name to its sprite name from before highlighting, so
    /// ResetHighlightSprite can restore it; objects that share a name would share one entry.
    /// </summary>
    private Dictionary<string, string> spriteCache = new Dictionary<string, string>();

    public override void Init()
    {
        // The fifth usable-item slot is locked unless the Backpacker skill modifier is above zero.
        // The lock's visibility also decides whether highlight and reset touch that slot.
        if (Character.Instance.skillManager.GetSkillModifer(SkillId.Backpacker) > 0)
        {
            potionlock.gameObject.SetActive(false);
        }
        else
        {
            potionlock.gameObject.SetActive(true);
        }

        guiItems.Clear();

        InitSlots();

        SetHp();

        foreach (var slot in resetAbleSlots)
        {
            slot.ResetIfItemHasBeenRemoved();
        }

        //Clear existing items
        foreach (Transform child in itemGrid.transform)
        {
            // Marking the surface empty takes effect at once, while Destroy removes the old
            // GUIItems only at the end of the frame, so the placement below still sees these slots
            // as free.
            child.GetComponent<DragAndDropSurface>().itemInSlot = null;
            foreach (Transform maybeChild in child)
            {
                GameObject.Destroy(maybeChild.gameObject);
            }
        }
        foreach (Transform child in itemGridStorage.transform)
        {
            child.GetComponent<DragAndDropSurface>().itemInSlot = null;
            foreach (Transform maybeChild in child)
            {
                GameObject.Destroy(maybeChild.gameObject);
            }
        }

        // This first pass restores saved positions, so a place of 3 goes to slots[2]. If that slot
        // is already taken, the item's place is reset to 0. The second query below runs only after
        // this loop, so such an item is picked up there and moved to the first free slot.
        foreach (Item item in Singleton<CharacterInventory>.Instance.GetItems().Where(i => (int)i.InventorySlotPlace > 0))
        {
            if (slots[(int)item.InventorySlotPlace - 1].GetComponent<DragAndDropSurface>().itemInSlot != null)
            {
                item.InventorySlotPlace = 0;
                continue;
            }
            // Equipped items keep their saved place but get no GUIItem in the grid.
            if (!(Character.Instance.characterEquipment.IsEquiped(item)))
            {
                SetItem(item, (int)item.InventorySlotPlace - 1, false);
            }
        }

        int i2 = 0;
        // This second pass scans from slot 0 for the first surface with no item. The scan stops at
        // the last index even if that slot is taken, so with 20 slots all full the item goes to
        // slots[19].
        foreach (Item item in Singleton<CharacterInventory>.Instance.GetItems().Where(i => i.InventorySlotPlace == 0))
        {
            i2 = 0;
            while (slots[i2].GetComponent<DragAndDropSurface>().itemInSlot != null || i2 == 1000)
            {
                i2++;
                if (i2 + 1 == slots.Count)
                {
                    break;
                }
            }

            if (!(Character.Instance.characterEquipment.IsEquiped(item)))
            {
                SetItem(item, i2, false);
            }
        }

        SetOverFlowItems();
        SetCurrentStats();
        UpdateWeight();
    }

    public void SetitemQualityBackgroud(UISprite sprite, Item item, ItemSlotType itemSlotType)
    {
        if (sprite == null)
        {
            return;
        }
        // The size depends on the slot type; ring slots, for example, get 87 by 89. The size is
        // set even when the sprite is then hidden.
        if (itemSlotType == ItemSlotType.BodyArmor || itemSlotType == ItemSlotType.Delete)
        {
            sprite.width = 121;
            sprite.height = 124;
        }
        else if (itemSlotType == ItemSlotType.FingerRight || itemSlotType == ItemSlotType.FingerLeft)
        {
            sprite.width = 87;
            sprite.height = 89;
        }
        else
        {
            sprite.width = 114;
            sprite.height = 110;
        }

        // A missing item or quality 0 hides the background and clears its sprite name.
        if (item == null || (int)item.Quality == 0)
        {
            sprite.spriteName = string.Empty;
            sprite.gameObject.SetActive(false);

            return;
        }

        sprite.gameObject.SetActive(true);
        sprite.spriteName = item.GetQualityBackground();
    }

    public void SetHp()
    {
        healthLabel.text = Character.Instance.Health + " HP / " + Character.Instance.MaxHealth + " HP";
        // Health is cast to int before the float division; for example, 45 of 120 gives a bar
        // value of 0.375.
        healthBar.value = (float)(int)Character.Instance.Health / Character.Instance.MaxHealth;
    }

    public override void Activate()
    {

    }


    void SetOverFlowItems()
    {
        int slot = 0;

        // Overflow items fill the overflow slots in order from 0. Their InventorySlotPlace is not
        // changed, since SetItem writes it only for grid slots.
        foreach (Item item in Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems())
        {
            SetItem(item, slot++, true);
        }
    }

    void InitSlots()
    {
        // The lists are built only while empty, so later Init calls reuse the same slot objects
        // and indices.
        if (slots.Count == 0)
        {
            foreach (Transform child in itemGrid.transform)
            {
                slots.Add(child.gameObject);
            }
            foreach (Transform child in itemGridStorage.transform)
            {
                slots.Add(child.gameObject);
            }
        }

        if (overFlowSlots.Count == 0)
        {
            foreach (Transform child in overFlowGrid.transform)
            {
                overFlowSlots.Add(child.gameObject);
            }
        }
    }

    void SetItem(Item i, int index, bool isOverFlowItem)
    {
        GameObject emptySpot;

        if (!isOverFlowItem)
        {
            emptySpot = slots[index];
        }
        else
        {
            emptySpot = overFlowSlots[index];
        }

        GUIItem guiItem = CreateGuiItem(emptySpot);
        guiItems.Add(guiItem);

        if (!isOverFlowItem)
        {
            // Stored 1-based so that 0 can mean unplaced; for example, index 4 is saved as 5.
            i.InventorySlotPlace = (index + 1);

        }
        guiItem.SetGuiItem(i, emptySpot.GetComponent<DragAndDropSurface>());
    }

    public GUIItem CreateGuiItem(GameObject slot)
    {
        var itemGO = Instantiate(guiItemPrefab) as GameObject;
        GUIItem item = itemGO.GetComponent<GUIItem>();
        // Setting transform.parent keeps world scale, so the local scale is reset to 1 afterwards
        // to match the slot. The position is copied from the slot's world position.
        item.transform.parent = slot.transform;
        item.transform.position = new Vector3(slot.transform.position.x, slot.transform.position.y, slot.transform.position.z);
        item.transform.localScale = new Vector3(1, 1, 1);
        return item;
    }

    public void SetCurrentStats()
    {
    }


    public void turnOffColliders()
    {
        foreach (GUIItem item in guiItems)
        {
            // Skips list entries whose objects have been destroyed, which Unity reports as null.
            if (item != null)
            {
                BoxCollider boxCollider = item.GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    boxCollider.enabled = false;
                }
            }
        }
    }

    public void turnOnColliders()
    {
        foreach (GUIItem item in guiItems)
        {
            if (item != null)
            {
                BoxCollider boxCollider = item.GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    boxCollider.enabled = true;
                }
            }
        }
    }

    public void HighlightItemArea(Item item)
    {
        // Read up front but used only for hand-held items that are not left-handed.
        VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;

        if (item.PrimaryType == PrimaryType.ChestArmor)
        {
            SetHiglightSprite(equipAreaBody, PrimaryType.ChestArmor);
        }
        else if (item.PrimaryType == PrimaryType.FeetArmor)
        {
            SetHiglightSprite(equipAreaFeet, PrimaryType.FeetArmor);
        }
        else if (item.PrimaryType == PrimaryType.LegArmor)
        {
            SetHiglightSprite(equipAreaLegs, PrimaryType.LegArmor);
        }
        else if (item.PrimaryType == PrimaryType.Necklace)
        {
            SetHiglightSprite(equipAreaAmulet, PrimaryType.Necklace);
        }
        else if (item.PrimaryType == PrimaryType.Ring)
        {
            // A ring highlights both finger areas.
            SetHiglightSprite(equipAreaRingLeft, PrimaryType.Ring);
            SetHiglightSprite(equipAreaRingRight, PrimaryType.Ring);
        }
        else if (item.PrimaryType == PrimaryType.HandHeld)
        {
            HandHeld weapon = item as HandHeld;
            // A hand-held item highlights its own hand, or both hands when neither side is set.
            // During the tutorial, such an item highlights only the right hand.
            if (weapon.heldInHand == HeldInHand.Left)
            {
                SetHiglightSprite(equipAreaWeaponLeft, PrimaryType.HandHeld);
            }
            else if (weapon.heldInHand == HeldInHand.Right || vampireView.IsTutorial)
            {
                SetHiglightSprite(equipAreaWeaponRight, PrimaryType.HandHeld);
            }
            else
            {
                SetHiglightSprite(equipAreaWeaponLeft, PrimaryType.HandHeld);
                SetHiglightSprite(equipAreaWeaponRight, PrimaryType.HandHeld);
            }
        }
        else if (item.PrimaryType == PrimaryType.BackArmor)
        {
            SetHiglightSprite(equipAreaCape, PrimaryType.BackArmor);
        }
        else if (item.PrimaryType == PrimaryType.HeadArmor)
        {
            SetHiglightSprite(equipAreaHelmet, PrimaryType.HeadArmor);
        }
        else if (item.PrimaryType == PrimaryType.GloveArmor)
        {
            SetHiglightSprite(equipAreaGloves, PrimaryType.GloveArmor);
        }
        else if (item.PrimaryType == PrimaryType.UsableItem)
        {
            SetHiglightSprite(equipAreaUsableItems1, PrimaryType.UsableItem);
            SetHiglightSprite(equipAreaUsableItems2, PrimaryType.UsableItem);
            SetHiglightSprite(equipAreaUsableItems3, PrimaryType.UsableItem);
            SetHiglightSprite(equipAreaUsableItems4, PrimaryType.UsableItem);
            // The fifth usable slot is offered only while the potion lock is hidden.
            if (!potionlock.gameObject.activeInHierarchy)
            {
                SetHiglightSprite(equipAreaUsableItems5, PrimaryType.UsableItem);
            }
        }
    }

    public void UpdateWeight()
    {
        CharacterPartView.SetWeight(weightLabel, weightPeneltyLabel, weightSprite);
    }

    public void TurnOffHighlight()
    {
        ResetHighlightSprite(equipAreaBody);
        ResetHighlightSprite(equipAreaAmulet);
        ResetHighlightSprite(equipAreaLegs);
        ResetHighlightSprite(equipAreaFeet);
        ResetHighlightSprite(equipAreaRingLeft);
        ResetHighlightSprite(equipAreaRingRight);
        ResetHighlightSprite(equipAreaWeaponLeft);
        ResetHighlightSprite(equipAreaWeaponRight);
        ResetHighlightSprite(equipAreaCape);
        ResetHighlightSprite(equipAreaHelmet);
        ResetHighlightSprite(equipAreaGloves);
        ResetHighlightSprite(equipAreaUsableItems1);
        ResetHighlightSprite(equipAreaUsableItems2);
        ResetHighlightSprite(equipAreaUsableItems3);
        ResetHighlightSprite(equipAreaUsableItems4);
        if (!potionlock.gameObject.activeInHierarchy)
        {
            ResetHighlightSprite(equipAreaUsableItems5);
        }

        // Clearing after restoring lets the next highlight record fresh original sprite names.
        spriteCache.Clear();
    }

    /// <summary>
    /// Closes the inventory window if it was opened because of the tutorial messages
    /// </summary>
    public void CheckIfCloseDueToTutorial()
    {
        VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        // Closes only once the tutorial is running and the right hand holds something, logging the
        // equip-first-weapon funnel step first.
        if (vampireView.IsTutorial && Character.Instance.characterEquipment.HasAnythingEquipped(ItemSlotType.HandRight))
        {
            Analytics.Instance.StartFunnelEvent(StartFunnelStep.EquipFirstWeapon);
            vampireView.ClickClose();
        }
    }

    public void RemoveAddOverflowItems()
    {
        // Items dragged onto a Delete surface are removed from the inventory. Every other shown
        // item is added back if the inventory no longer holds it.
        foreach (var guiItem in guiItems.Where(x => x.DragAndDropSurface.itemSlotType == ItemSlotType.Delete))
        {
            Singleton<CharacterInventory>.Instance.RemoveItem(guiItem.Item);
        }

        foreach (var curItem in guiItems.Where(x => x.DragAndDropSurface.itemSlotType != ItemSlotType.Delete))
        {
            if (!Singleton<CharacterInventory>.Instance.HasItem(curItem.Item))
            {
                Singleton<CharacterInventory>.Instance.TryAddItem(curItem.Item);
            }
        }
    }

    public void SetHiglightSprite(UISprite sprite, PrimaryType type)
    {
        // Only the first highlight of an object is cached, so calling this twice doesn't overwrite
        // the original name with the highlighted one. The new name is the type's not-equipped
        // picture name plus " drop here".
        if (sprite != null && !spriteCache.ContainsKey(sprite.gameObject.name))
        {
            spriteCache.Add(sprite.gameObject.name, sprite.spriteName);
            sprite.spriteName = DragAndDropSurface.GetNotEquipedPicture(type) + " drop here";
        }
    }

    public void ResetHighlightSprite(UISprite sprite)
    {
        // Sprites that were never highlighted have no entry and are left alone.
        if (sprite != null && spriteCache.ContainsKey(sprite.gameObject.name))
        {
            sprite.spriteName = spriteCache[sprite.gameObject.name];
        }
    }

    public void SetSelectedSprite(UISprite sprite)
    {
        // Reverts the previous selection first, so at most one slot shows the selected sprite. A
        // null argument only reverts the old sprite's look and keeps the old reference.
        ResetSelected();
        if (sprite != null)
        {
            selectedSprite = sprite;
            selectedSprite.spriteName = "item slot backpack selected";
        }
    }

    public void ResetSelected()
    {
        if (selectedSprite != null)
        {
            selectedSprite.spriteName = "item slot backpack empity";
        }
    }
}
