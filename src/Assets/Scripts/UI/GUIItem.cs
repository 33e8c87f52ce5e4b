/*
 * An NGUI draggable inventory icon that is bound to the DragAndDropSurface holding it.
 * StartDragging sets the static isDragging flag, which every surface reads to turn on its
 * collider. It also dims this icon and links the dragged clone back to it through original, so the
 * drop target can find the real item. On release over a surface the dimming is undone and
 * colliders return. A click either sends the item to the forge or opens the compare view.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;

/// <summary>
/// The item lying below the Pic of the Gui item
/// </summary>
public class GUIItem : UIDragDropItem {
	public GameObject prefab;
	public GameObject original;
	/// <summary>
	/// Static, so it is shared by all icons. DragAndDropSurface.Update polls it each frame.
	/// </summary>
	public static bool isDragging;
	public UISprite bsUpgradeSprite;
	public UISprite itemQualitySprite;

	public Item Item{get;set;}
	public DragAndDropSurface DragAndDropSurface{get;set;}//the thing that the pic is above

	/// <summary>
	/// Binds item and surface in both directions; the drag, click and press handlers dereference
	/// DragAndDropSurface, so this must run before them.
	/// </summary>
	public void SetGuiItem(Item i, DragAndDropSurface surface){
		this.Item = i;
		gameObject.SetActive (true);
		this.DragAndDropSurface = surface;
		DragAndDropSurface.itemInSlot = this;
		name = Item.Name + " " + Item.PrimaryType;
		i.RenderItemInGui (transform.Find("PicObject"));
		SetBsUpgradeSprite (i);
	}

	public void SetBsUpgradeSprite(Item i){
		if (i != null) {
			// The sprite name is the bloodstone count as text, for example 3 gives "3".
			bsUpgradeSprite.spriteName = i.BloodStones.ToString();
		}
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		isDragging = false;
		// Restores full alpha on the original's textures, which StartDragging dimmed to 0.2.
		if (surface != null) {
			foreach (UITexture t in original.GetComponentsInChildren<UITexture>())
				t.alpha = 1f;
			DragAndDropSurface.inventoryManager.turnOnColliders ();
			DragAndDropSurface.inventoryManager.TurnOffHighlight ();
			base.OnDragDropRelease (surface);
		}
	}

	public override void StartDragging ()
	{
		isDragging = true;
		base.StartDragging ();
		DragAndDropSurface.inventoryManager.turnOffColliders ();
		foreach (UITexture t in transform.gameObject.GetComponentsInChildren<UITexture>())
			t.alpha = 0.2f;
		// clone is the copy made by base.StartDragging. DragAndDropSurface.OnDrop follows this
		// original link to reach the real icon.
		clone.GetComponent<GUIItem> ().original = transform.gameObject;
		clone.GetComponent<GUIItem> ().itemQualitySprite.gameObject.SetActive (false);
		// Slot highlighting is shown only when no open items overflow the inventory.
		if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems ().Count == 0) {
			DragAndDropSurface.inventoryManager.HighlightItemArea (gameObject.GetComponent<GUIItem> ().Item);
		}
	}

	void OnClick(){
		VampireView vView = ViewManager.Instance.AccessView (ViewType.Vampire) as VampireView;
		DragAndDropSurface.inventoryManager.SetSelectedSprite (DragAndDropSurface.gameObject.GetComponent<UISprite>());
		Action onClose = () => DragAndDropSurface.inventoryManager.ResetSelected();
        // While forging, a click picks the item for the forge and closes the vampire view instead
        // of opening the compare view.
        if (vView.IsForging()){
			MasterAudio.PlaySoundAndForget ("armor_equip");
			onClose();
			Singleton<ForgeManager>.Instance.SelectItemForForgeing(Item);
			vView.ClickClose();
			return;
		}
		ViewManager.Instance.ActivateView (ViewType.CompareItem, Item, new OpenCompareItemFrom () { OnClose = onClose, openFrom = ViewType.Vampire });
	}

	protected override void OnPress(bool isDown)
	{
		base.OnPress (isDown);
		if(DragAndDropSurface != null)
			DragAndDropSurface.inventoryManager.SetSelectedSprite (DragAndDropSurface.gameObject.GetComponent<UISprite>());
		else
			DragAndDropSurface.inventoryManager.ResetSelected();
	}
}
