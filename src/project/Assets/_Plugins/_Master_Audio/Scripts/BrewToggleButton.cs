/*
 * Closes the crafting panel when the character is outside a crafting area. Start schedules
 * SetToggleButton once per second and fills a static set of allowed world parts. GetCanCraft
 * checks the character's current world part against that set.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrewToggleButton : MonoBehaviour {
	public GameObject craftButtons;
	/// <summary>
	/// Works as a set: each key maps to itself, and only ContainsKey reads it. Being static, it
	/// outlives instances, so the Count check stops a later Start from adding keys again, which Add
	/// would reject by throwing.
	/// </summary>
	public static Dictionary<WorldPartId,WorldPartId> craftingAreas = new Dictionary<WorldPartId,WorldPartId>();
	// Use this for initialization
	void Start () {
		// Cancelling first keeps this instance to a single repeating timer. The first call runs at
		// once (delay 0), then every second.
		CancelInvoke("SetToggleButton");
		InvokeRepeating("SetToggleButton",0,1);
		if(craftingAreas.Count==0){
			craftingAreas.Add(WorldPartId.Avan,WorldPartId.Avan);
			craftingAreas.Add(WorldPartId.Vampire,WorldPartId.Vampire);
			craftingAreas.Add(WorldPartId.WestwoodFarm,WorldPartId.WestwoodFarm);
			craftingAreas.Add(WorldPartId.WoodLandMarket,WorldPartId.WoodLandMarket);
			craftingAreas.Add(WorldPartId.NorthKaarja,WorldPartId.NorthKaarja);
			craftingAreas.Add(WorldPartId.Kamengrad,WorldPartId.Kamengrad);
			craftingAreas.Add(WorldPartId.LonelyMansTavern,WorldPartId.LonelyMansTavern);
			craftingAreas.Add(WorldPartId.CahlsCreekTavern,WorldPartId.CahlsCreekTavern);
			craftingAreas.Add(WorldPartId.WaysFarm,WorldPartId.WaysFarm);
			craftingAreas.Add(WorldPartId.MeathersCabin,WorldPartId.MeathersCabin);
			craftingAreas.Add(WorldPartId.Deliph,WorldPartId.Deliph);
			craftingAreas.Add(WorldPartId.Yesildale,WorldPartId.Yesildale);
			craftingAreas.Add(WorldPartId.TwinBoulderTavern,WorldPartId.TwinBoulderTavern);
			craftingAreas.Add(WorldPartId.Easthaven,WorldPartId.Easthaven);
			craftingAreas.Add(WorldPartId.MorNyth,WorldPartId.MorNyth);
			craftingAreas.Add(WorldPartId.NiwokeeSwampVillage,WorldPartId.NiwokeeSwampVillage);
			craftingAreas.Add(WorldPartId.Hayville,WorldPartId.Hayville);
			craftingAreas.Add(WorldPartId.MaridsLairofDuels,WorldPartId.MaridsLairofDuels);
		}
	}
	public void SetToggleButton()
	{

		// Crafting is only ever closed here, never opened, and only when it is currently showing.
		if(!GetCanCraft() && CraftingManager.Instance.isShowingCrafting) CraftingManager.Instance.ToggleCrafting();
	}

	public static bool GetCanCraft()
	{
		return craftingAreas.ContainsKey(CharacterMovement.Instance.GetCurrenWorldPartId());
	}
}
