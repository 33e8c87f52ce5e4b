/*
 * Drives a gear preview screen for the character held in the shared Character.Instance. Slot
 * toggle boxes decide whether each equipped item is drawn or cleared on characterAppearance, while
 * next and previous buttons step through the repository's items for a slot. Each step wraps at the
 * ends of the list, equips the chosen item in Character.Instance.characterEquipment and then draws
 * it. The gender toggles flip IsFemale, rebuild the appearance and replay most slot toggles so the
 * visible gear matches the boxes again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class GearTestController : MonoBehaviour {

	/// <summary>
	/// Receives every visual change; it only draws, while what is equipped lives in
	/// Character.Instance.characterEquipment.
	/// </summary>
	public CharacterAppearanceController characterAppearance;

	public CharacterAnimationController characterAnimationController;

	/// <summary>
	/// The gender handlers compare UIToggle.current against these two fields to tell which toggle
	/// raised the event.
	/// </summary>
	public UIToggle maleToggle;

	public UIToggle femaleToggle;

	public UIToggle weaponsToggle;

	/// <summary>
	/// Passed to changeHandItem by the left-hand handlers; rightHand plays the same role for the
	/// right-hand slot.
	/// </summary>
	public CharacterHand leftHand;

	public CharacterHand rightHand;

	/// <summary>
	/// Each box's value picks between drawing the slot's equipped item and passing null; turning a
	/// box off hides the item without unequipping it.
	/// </summary>
	public UIToggle chestToggleBox;

	public UIToggle legsToggleBox;

	public UIToggle feetToggleBox;

	public UIToggle handsToggleBox;

	public UIToggle backToggleBox;

	public UIToggle lHandHeldToggleBox;

	public UIToggle rHandHeldToggleBox;


	// Use this for initialization
	public void Start () {
		GameObject game = GameInitilizer.Instance.gameObject;
		ItemRepository items = ItemRepository.Instance;
	}

	public void SaveButtonClicked()
	{
		PersistenceManager.SaveData(null, false);
	}

	/// <summary>
	/// Reads the toggle's new value, so true unsheathes and false sheathes.
	/// </summary>
	public void ToggleWeapons()
	{
		if( weaponsToggle.value) {
			characterAnimationController.unsheathWeapons ();
		} else {
			characterAnimationController.sheathWeapons ();
		}
	}

	public void GenderMaleToggle() {
		// The handler acts only when three things hold: the male toggle raised the event, it has
		// just turned on, and the character is currently female. Turning it off, or on while
		// already male, does nothing. After setup rebuilds the appearance, the chest, legs, feet,
		// hands and held-item toggles are replayed so each slot follows its box again; backToggle
		// is not in that list.
		if (UIToggle.current == maleToggle && UIToggle.current.value == true && Character.Instance.IsFemale == true){
			Character.Instance.IsFemale = !Character.Instance.IsFemale;
			characterAppearance.setup (Character.Instance);
			chestToggle ();
			legsToggle ();
			feetToggle ();
			handsToggle ();
			lHandHeldToggle ();
			rHandHeldToggle ();
		}
	}

	public void GenderFemaleToggle() {
		// Mirror of GenderMaleToggle: it acts only when the female toggle turns on while the
		// character is male, then rebuilds and replays the same slot toggles.
		if (UIToggle.current == femaleToggle && UIToggle.current.value == true && Character.Instance.IsFemale == false){
			Character.Instance.IsFemale = !Character.Instance.IsFemale;
			characterAppearance.setup( Character.Instance);
			chestToggle ();
			legsToggle ();
			feetToggle ();
			handsToggle ();
			lHandHeldToggle ();
			rHandHeldToggle ();
		}
	}

	public void chestToggle() {

		if(chestToggleBox.value) {
			// An empty Body slot returns null, and casting null to ChestArmor gives null, so
			// nothing is drawn. A Body item that is not a ChestArmor throws InvalidCastException.
			// The legs, back, feet and glove toggles below follow the same pattern with their own
			// slot and armour type.
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Body);
			characterAppearance.changeChestItem((ChestArmor)equipment);
		} else {
			characterAppearance.changeChestItem(null);
		}
	}

	public void legsToggle() {
		if (legsToggleBox.value) {
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Legs);
			characterAppearance.changeLegsItem ((LegArmor)equipment);
		} else {
			characterAppearance.changeLegsItem (null);
		}
	}

	public void backToggle() {
		if(backToggleBox.value) {
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Back);
			characterAppearance.changeBackItem((BackArmor)equipment);
		} else {
			characterAppearance.changeBackItem(null);
		}
	}

	public void feetToggle() {
		if (feetToggleBox.value) {
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Feet);
			characterAppearance.changeFeetItem ((FeetArmor)equipment);
		} else {
			characterAppearance.changeFeetItem (null);
		}
	}

	public void handsToggle() {
		if(handsToggleBox.value) {
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Glove);
			characterAppearance.changeGlovesItem((GloveArmor)equipment);
		} else {
			characterAppearance.changeGlovesItem(null);
		}
	}

	public void lHandHeldToggle() {
		if(lHandHeldToggleBox.value) {
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.HandLeft);
			// Hand items are passed as plain Item with no cast, and the third argument is always
			// null here.
			characterAppearance.changeHandItem(leftHand, equipment, null);
		} else {
			characterAppearance.changeHandItem(leftHand, null, null);
		}
	}

	public void rHandHeldToggle() {
		if(rHandHeldToggleBox.value) {
			Item equipment = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.HandRight);
			characterAppearance.changeHandItem(rightHand, equipment, null);
		} else {
			characterAppearance.changeHandItem(rightHand, null, null);
		}
	}

	public void chestNext()
	{
		// Cycles forward through all ChestArmor items. With three items and the equipped one at
		// index 2, newIndex becomes 3, which is at least Count, so it wraps to 0. With nothing
		// equipped, the first item is chosen.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Body);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.ChestArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			// The item is located by ID, so an equipped item whose ID is missing from the filtered
			// list makes First() throw InvalidOperationException.
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		// An empty item list makes this index throw ArgumentOutOfRangeException.
		var equipment = items[newIndex];
		// Equipping comes before drawing, so later toggle calls read the new item. The item is
		// drawn even when chestToggleBox is off.
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Body);
		characterAppearance.changeChestItem((ChestArmor)equipment);
	}

	public void chestPrevious()
	{
		// Cycles backward. With three items and the equipped one at index 0, newIndex becomes -1
		// and wraps to 2. With nothing equipped, newIndex stays 0, so the first item is chosen,
		// not the last.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Body);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.ChestArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Body);
		characterAppearance.changeChestItem((ChestArmor)equipment);
	}

	public void legsNext()
	{
		// Same forward wrap as chestNext, over LegArmor items in the Legs slot.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Legs);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.LegArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Legs);
		characterAppearance.changeLegsItem((LegArmor)equipment);
	}

	public void backNext()
	{
		// Forward wrap over BackArmor items in the Back slot; it draws even if backToggleBox is
		// off.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Back);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.BackArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Back);
		characterAppearance.changeBackItem((BackArmor)equipment);
	}

	public void legsPrevious()
	{
		// Backward wrap over LegArmor. With nothing equipped it still picks index 0.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Legs);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.LegArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Legs);
		characterAppearance.changeLegsItem((LegArmor)equipment);
	}

	public void backPrevious()
	{
		// Backward wrap over BackArmor; an equipped item at index 0 wraps to the last item.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Back);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.BackArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Back);
		characterAppearance.changeBackItem((BackArmor)equipment);
	}

	public void feetNext()
	{
		// Forward wrap over FeetArmor. An equipped ID not found in the list throws from First().
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Feet);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.FeetArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Feet);
		characterAppearance.changeFeetItem((FeetArmor)equipment);
	}

	public void feetPrevious()
	{
		// Backward wrap over FeetArmor in the Feet slot.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Feet);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.FeetArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf (items.Where (x => x.ID == equipped.ID).First ()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Feet);
		characterAppearance.changeFeetItem((FeetArmor)equipment);
	}

	public void handsNext()
	{
		// Forward wrap over GloveArmor in the Glove slot, drawn through changeGlovesItem.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Glove);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.GloveArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Glove);
		characterAppearance.changeGlovesItem((GloveArmor)equipment);
	}

	public void handsPrevious()
	{
		// Backward wrap over GloveArmor; with four items and the equipped one at index 0, it moves
		// to index 3.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.Glove);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.GloveArmor)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.Glove);
		characterAppearance.changeGlovesItem((GloveArmor)equipment);
	}

	public void lHandHeldNext()
	{
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.HandLeft);
		// The filter narrows HandHeld items to those marked for the left hand. An item equipped in
		// HandLeft but missing from this narrower list makes First() throw.
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.HandHeld, HeldInHand.Left)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		// The item is drawn on leftHand whatever lHandHeldToggleBox says.
		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.HandLeft);
		characterAppearance.changeHandItem(leftHand, equipment, null);
	}

	public void lHandHeldPrevious()
	{
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.HandLeft);
		// Backward wrap over left-hand HandHeld items. With nothing equipped it picks index 0.
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.HandHeld, HeldInHand.Left)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.HandLeft);
		characterAppearance.changeHandItem(leftHand, equipment, null);
	}

	public void rHandHeldNext()
	{
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.HandRight);
		// Forward wrap over HandHeld items marked for the right hand, equipped in HandRight and
		// drawn on rightHand.
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.HandHeld, HeldInHand.Right)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) + 1;
		}

		if (newIndex >= items.Count) {
			newIndex = 0;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.HandRight);
		characterAppearance.changeHandItem(rightHand, equipment, null);
	}

	public void rHandHeldPrevious()
	{
		// Backward wrap over right-hand HandHeld items. An empty list throws at the index below.
		Item equipped = Character.Instance.characterEquipment.GetEquipedItem (ItemSlotType.HandRight);
		List<Item> items = ItemRepository.Instance.GetItems(new ItemsFilter( PrimaryType.HandHeld, HeldInHand.Right)).ToList();
		int newIndex = 0;

		if (equipped != null) {
			newIndex = items.IndexOf( items.Where(x=>x.ID == equipped.ID).First()) - 1;
		}

		if (newIndex < 0) {
			newIndex = items.Count - 1;
		}

		var equipment = items[newIndex];
		Character.Instance.characterEquipment.EquipItem(equipment, ItemSlotType.HandRight);
		characterAppearance.changeHandItem(rightHand, equipment, null);
	}

}
