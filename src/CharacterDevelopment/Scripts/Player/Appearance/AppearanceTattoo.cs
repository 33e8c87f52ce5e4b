/*
 * Tattoo slot: loads tattoo prefabs by gender and variation and tints the spawned sprite with the
 * character's tattoo color.
 */
using UnityEngine;

public class AppearanceTattoo : AppearanceCustomization {

	override public void doSpecificCustomizations(GameObject gameObject, Character character){
		base.doSpecificCustomizations(gameObject, character);
		gameObject.GetComponent<SpriteRenderer> ().color = character.GetTattooColor ();
	}

	override public string getResourcePath(){
		return "Appearance/Tattoo/" + (isFemale ? "Female" : "Male") + "/tattoo";
	}
}
