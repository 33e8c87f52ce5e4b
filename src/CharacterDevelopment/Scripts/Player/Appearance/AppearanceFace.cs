/*
 * Eye slot: loads eye prefabs by gender and variation, tints the spawned sprite with skin color,
 * and tints its first child with eye color.
 */
using UnityEngine;

public class AppearanceFace : AppearanceCustomization {

	override public void doSpecificCustomizations(GameObject gameObject, Character character){
		base.doSpecificCustomizations(gameObject, character);
		gameObject.GetComponent<SpriteRenderer> ().color = character.GetSkinColor ();
		//Set color of eyes:
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer> ().color = character.GetEyeColor ();
	}

	override public string getResourcePath(){
		return "Appearance/Eyes/" + (isFemale ? "Female" : "Male") + "/eyes";
	}
}
