/*
 * One inventory or equipment slot that NGUI drops can land on. OnDrop follows the dragged clone
 * back to its original GUIItem and checks it with IsValidDrag. It then swaps equipment on the
 * character, using the slot types of both surfaces. Finally SetDraggedInItemToSlot reparents the
 * icons and swaps their surface links. All surfaces share one static inventoryManager, which the
 * first enabled surface takes from the vampire view. Slots whose itemSurfaceType is None act as
 * generic backpack or storage slots.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using UnityEngine;

public class DragAndDropSurface : MonoBehaviour {
	public PrimaryType itemSurfaceType;
	public ItemSlotType itemSlotType;
	public GUIItem itemInSlot;
	/// <summary>
	/// Static, so it is set once by whichever surface is enabled first and then reused by every
	/// surface.
	/// </summary>
	public static InventoryPartView inventoryManager;
	public BoxCollider dragAndDropCollider;
	public CharacterAppearanceController characterAppearanceController;
	/// <summary>
	/// Storage slots number their InventorySlotPlace after the backpack, offset by the inventory
	/// capacity.
	/// </summary>
	public bool IsStorageSlot;


	// Use this for initialization
	void Start () {
		dragAndDropCollider = GetComponent<BoxCollider> ();
		characterAppearanceController = ViewManager.Instance.vampireView.characterAppearanceController;
	}

	/// <summary>
	/// Generic slots only refresh their quality background. Equipment slots create an icon for the
	/// equipped item, or refresh the existing icon's bloodstone sprite, and place it in the slot.
	/// </summary>
	void OnEnable(){
		if (inventoryManager == null) {
			VampireView vView = ViewManager.Instance.AccessView (ViewType.Vampire) as VampireView;
			inventoryManager = vView.inventoryPartView;
		}
		if (itemSurfaceType == PrimaryType.None) {
			if(itemInSlot != null)
				inventoryManager.SetitemQualityBackgroud (itemInSlot.itemQualitySprite, itemInSlot.Item, itemSlotType);
			return;
		}
		// Is a slot with equipment
		Item equipedItem = Character.Instance.characterEquipment.GetEquipedItem (itemSlotType);
		if (equipedItem == null)
			return;
		GUIItem g = this.transform.GetComponentInChildren<GUIItem>();
		if (g == null){
			VampireView vView = ViewManager.Instance.AccessView (ViewType.Vampire) as VampireView;
			g = vView.inventoryPartView.CreateGuiItem (gameObject);
			g.SetGuiItem (equipedItem, this);
		}else {
			g.SetBsUpgradeSprite (equipedItem);
		}
			
		// The icon is added to guiItems on every enable that reaches this point.
		inventoryManager.guiItems.Add (g);
		SetDraggedInItemToSlot(g);
		
		if(itemInSlot != null)
			inventoryManager.SetitemQualityBackgroud (itemInSlot.itemQualitySprite, itemInSlot.Item, itemSlotType);
	}


	
	// Update is called once per frame
	void Update () {

		// Colliders follow GUIItem.isDragging, so surfaces catch raycasts only while an item is
		// being dragged.
		if (GUIItem.isDragging && !dragAndDropCollider.enabled) {
			dragAndDropCollider.enabled = true;
		}else if(!GUIItem.isDragging && dragAndDropCollider.enabled){
			dragAndDropCollider.enabled = false;
		}
	}

	void OnDrop(GameObject gameObjectDragedIn){
		GUIItem itemDragedIn = null;
		try{
			// The dropped object is the clone; its original link leads to the real icon. A missing
			// GUIItem or link makes the drop a no-op.
			itemDragedIn = gameObjectDragedIn.GetComponent<GUIItem>().original.GetComponent<GUIItem>();
		}catch{return;}
		if (IsValidDrag (itemDragedIn)) {
			// For a swap, the current occupant is equipped into the dragged item's old slot type
			// first. Then the dragged item is removed from its old slot and equipped here.
			if(itemInSlot != null){
				EquipItemIfValidSlot (itemInSlot.Item, itemDragedIn.DragAndDropSurface.itemSlotType);
				inventoryManager.SetitemQualityBackgroud (itemInSlot.itemQualitySprite, itemInSlot.Item, itemDragedIn.DragAndDropSurface.itemSlotType);
			}
			DeEquipItemIfValidSlot (itemDragedIn);
			EquipItemIfValidSlot (itemDragedIn.Item, itemSlotType);
			inventoryManager.SetitemQualityBackgroud (itemDragedIn.itemQualitySprite, itemDragedIn.Item, itemSlotType);
			SetDraggedInItemToSlot(itemDragedIn);
		}
		// Hit points are refreshed even when the drag was rejected.
		inventoryManager.SetHp ();
	}


	void EquipItemIfValidSlot(Item item , ItemSlotType itemSlotType){

		// Delete and backpack slots are not equipment, so nothing is equipped and no sound plays.
		if (itemSlotType == ItemSlotType.Delete || itemSlotType == ItemSlotType.UsableItem)
			return;

		if (item.IsArmor ()) {
			MasterAudio.PlaySoundAndForget ("armor_equip");
		} else if (item.IsWeapon ()) {
			MasterAudio.PlaySoundAndForget ("sword-unsheathe5");
		} else {
			MasterAudio.PlaySoundAndForget ("metal-equip-ring");
		}

		Character.Instance.characterEquipment.EquipItem (item, itemSlotType);
		characterAppearanceController.updateAppearanceForSlot (itemSlotType);
		inventoryManager.CheckIfCloseDueToTutorial ();
		inventoryManager.UpdateWeight ();
	}

	void DeEquipItemIfValidSlot(GUIItem itemDragedIn){
		// An item dragged from the Delete or backpack slot was not equipped, so there is nothing
		// to unequip.
		if (itemDragedIn.DragAndDropSurface.itemSlotType == ItemSlotType.Delete || itemDragedIn.DragAndDropSurface.itemSlotType == ItemSlotType.UsableItem)
			return;
		Character.Instance.characterEquipment.DeEquipItem (itemDragedIn.Item);
		characterAppearanceController.updateAppearanceForSlot (itemDragedIn.DragAndDropSurface.itemSlotType);
		inventoryManager.UpdateWeight ();
	}

	/// <summary>
	/// Runs a chain of rejections and then a final type match. An item cannot drop onto itself.
	/// While open items overflow, only usable items, Delete and backpack targets are allowed.
	/// Usable items go only to quick slots 1-5 or Delete, and other items never go to quick slots.
	/// </summary>
	bool IsValidDrag(GUIItem itemDragedIn){
		if (itemDragedIn == null || itemDragedIn == itemInSlot)
			return false;
		if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0 && itemSlotType != ItemSlotType.Delete 
		    && itemSlotType != ItemSlotType.UsableItem && itemDragedIn.Item.PrimaryType != PrimaryType.UsableItem) {
			return false;
		}
		if (itemDragedIn.Item.PrimaryType == PrimaryType.UsableItem){
			if (itemSlotType != ItemSlotType.UsableItem1 && itemSlotType != ItemSlotType.UsableItem2 && itemSlotType != ItemSlotType.UsableItem3 &&
				itemSlotType != ItemSlotType.UsableItem4 && itemSlotType != ItemSlotType.UsableItem5 && itemSlotType != ItemSlotType.Delete){
				return false;
			}
		}
		if (itemDragedIn.Item.PrimaryType != PrimaryType.UsableItem) {
			if (itemSlotType == ItemSlotType.UsableItem1 || itemSlotType == ItemSlotType.UsableItem2 || itemSlotType == ItemSlotType.UsableItem3 ||
				itemSlotType == ItemSlotType.UsableItem4 || itemSlotType == ItemSlotType.UsableItem5) {
				return false;
			}
		}
		// A Delete slot holding a non-usable item refuses an incoming usable item.
		if (itemSlotType == ItemSlotType.Delete && itemInSlot != null && itemInSlot.Item.PrimaryType != PrimaryType.UsableItem && itemDragedIn.Item.PrimaryType == PrimaryType.UsableItem) {
			return false;
		}
		if (itemDragedIn.Item.PrimaryType == PrimaryType.HandHeld){
			HandHeld h = itemDragedIn.Item as HandHeld;
			// A left-held item goes only to HandLeft, backpack or Delete, and a right-held item
			// only to HandRight, backpack or Delete.
			if (itemSlotType != ItemSlotType.Delete && h.heldInHand == HeldInHand.Left && itemSlotType != ItemSlotType.HandLeft && itemSlotType != ItemSlotType.UsableItem){
				return false;
			} else if(itemSlotType != ItemSlotType.Delete && h.heldInHand == HeldInHand.Right && itemSlotType != ItemSlotType.HandRight && itemSlotType != ItemSlotType.UsableItem){
				return false;
			}
		}
		// Do not allow replac to hand if held in hand slot takes too much
		if(itemInSlot != null && itemInSlot.Item.PrimaryType == PrimaryType.HandHeld && itemDragedIn.Item.PrimaryType == PrimaryType.HandHeld) {
			HandHeld h = itemInSlot.Item as HandHeld;
			if (h.heldInHand == HeldInHand.Left && itemDragedIn.DragAndDropSurface.itemSlotType == ItemSlotType.HandRight) {
				return false;
			}
			if (h.heldInHand == HeldInHand.Right && itemDragedIn.DragAndDropSurface.itemSlotType == ItemSlotType.HandLeft) {
				return false;
			}
		}
		// Only allow 5 standard items in backpack without backpack skill
		if (Character.Instance.skillManager.GetSkillModifer(SkillId.Backpacker) == 0 && itemSlotType == ItemSlotType.UsableItem5) {
			return false;
		}
		// The item type must match this surface or the surface must be generic. The slot must be
		// empty, hold the same item type, or both surfaces must be generic. Example: chest armor
		// onto an empty ChestArmor slot passes, but onto a LegArmor slot fails.
		return (itemDragedIn.Item.PrimaryType == itemSurfaceType || itemSurfaceType == PrimaryType.None) && (itemInSlot == null
			|| itemDragedIn.Item.PrimaryType == itemInSlot.Item.PrimaryType 
			|| (itemDragedIn.DragAndDropSurface.itemSurfaceType == PrimaryType.None && itemInSlot.DragAndDropSurface.itemSurfaceType == PrimaryType.None));
	}


	/// <summary>
	/// Needs itemDragedIn.DragAndDropSurface set. Any occupant moves into the dragged icon's old
	/// surface. Otherwise that old surface is marked empty. The dragged icon is then parented here
	/// at local z -1 and becomes itemInSlot.
	/// </summary>
	public void SetDraggedInItemToSlot(GUIItem itemDragedIn){

		SetInventorySlotPlace (itemDragedIn.Item, itemInSlot);

		if (this.itemInSlot != null) {
			itemDragedIn.DragAndDropSurface.itemInSlot = itemInSlot;

			this.itemInSlot.DragAndDropSurface = itemDragedIn.DragAndDropSurface;

			itemInSlot.transform.parent = itemDragedIn.DragAndDropSurface.transform;
			itemInSlot.transform.localPosition = new Vector3 (0, 0, -1);

		} else {
			// empty slot sprite, set it to show that there is nothing equiped in that slot
			ResetEquipedSlot(itemDragedIn);
		}


		itemDragedIn.transform.position = this.gameObject.transform.position;
		itemDragedIn.transform.parent = this.gameObject.transform;

		itemDragedIn.DragAndDropSurface = this;

		itemDragedIn.transform.localPosition = new Vector3 (0, 0, -1);
		itemInSlot = itemDragedIn;
        // Only equipment slots switch their parent sprite to the "taken" frame.
        if (itemSurfaceType != PrimaryType.None) {
			transform.parent.GetComponent<UISprite> ().spriteName = "item slot equipped taken";
		}
    }

    /// <summary>
    /// Removes the icon when the character no longer has its item equipped. Destroy takes effect
    /// after the current frame, so ResetEquipedSlot can still read the icon.
    /// </summary>
    public void ResetIfItemHasBeenRemoved() {
        if (itemInSlot != null && !Character.Instance.characterEquipment.IsEquiped(itemInSlot.Item)) {
            Destroy(itemInSlot.gameObject);
            ResetEquipedSlot(itemInSlot);
        }
    }
    /// <summary>
    /// Clears the icon's current surface and, for equipment slots, shows that slot's empty-slot
    /// picture.
    /// </summary>
    private void ResetEquipedSlot(GUIItem itemDragedIn) {
       
		itemDragedIn.DragAndDropSurface.itemInSlot = null;
		if (itemDragedIn.DragAndDropSurface.itemSurfaceType != PrimaryType.None) {
			UISprite uiSprite = itemDragedIn.DragAndDropSurface.transform.parent.GetComponent<UISprite>();
			uiSprite.spriteName = GetNotEquipedPicture (itemDragedIn.DragAndDropSurface.itemSurfaceType);
		}
	}

	// return the sprite for each item surface type
	public static string GetNotEquipedPicture(PrimaryType itemSurfaceType){
		// HeadArmor and any type not listed map to an empty sprite name.
		switch (itemSurfaceType) {
		case PrimaryType.ChestArmor:
			return "chest";
		case PrimaryType.LegArmor:
			return "pants";
		case PrimaryType.FeetArmor:
			return "boots";
		case PrimaryType.BackArmor:
			return "question";
		case PrimaryType.HandHeld:
			return "sword left";
		case PrimaryType.Ring:
			return "ring left";
		case PrimaryType.Necklace:
			return "necklace";
		case PrimaryType.HeadArmor:
			return "";
		case PrimaryType.GloveArmor:
			return "gloves";
		case PrimaryType.UsableItem:
			return "potion";
		default :
			return "";
		}
	}

    /// <summary>
    /// Set the order of the Items in the Backpack when DragndDrop on a surface
    /// </summary>
    /// <param name="itemDraggedIn"></param>
    /// <param name="currentItem"></param>
	private void SetInventorySlotPlace(Item itemDraggedIn, GUIItem currentItem){
		if (currentItem != null) {
			currentItem.Item.InventorySlotPlace = itemDraggedIn.InventorySlotPlace;
		}
		if (itemSlotType == ItemSlotType.UsableItem) {
			itemDraggedIn.InventorySlotPlace = transform.GetSiblingIndex () + 1 + GetStorageOffset();
		} else {
			itemDraggedIn.InventorySlotPlace = 0;
		}
	}

	private int GetStorageOffset(){
		if (IsStorageSlot)
			return Singleton<CharacterInventory>.Instance.Capacity;
		return 0;
	}
}
