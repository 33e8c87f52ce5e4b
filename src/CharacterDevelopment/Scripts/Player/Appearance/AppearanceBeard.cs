/*
 * Beard slot: loads male or female beard prefabs by variation and tints the spawned sprite with
 * the character's beard color.
 */
using UnityEngine;

public class AppearanceBeard : AppearanceCustomization {

	override public void doSpecificCustomizations(GameObject gameObject, Character character){
		base.doSpecificCustomizations(gameObject, character);
		gameObject.GetComponent<SpriteRenderer> ().color = character.GetBeardColor ();
	}

	override public string getResourcePath(){
		return "Appearance/Beard/" + (isFemale ? "Female" : "Male") + "/beard";
	}
}
