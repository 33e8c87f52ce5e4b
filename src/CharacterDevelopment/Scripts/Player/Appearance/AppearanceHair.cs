/*
 * Hair slot: loads hairstyle prefabs by gender and variation, with an underscore before the
 * number, and tints every SpriteRenderer in the spawned object with hair color.
 */
using UnityEngine;

public class AppearanceHair : AppearanceCustomization {

	override public void doSpecificCustomizations(GameObject gameObject, Character character){
		base.doSpecificCustomizations(gameObject, character);
		SpriteRenderer[] sprites = gameObject.transform.GetComponentsInChildren<SpriteRenderer> ();
		foreach (SpriteRenderer sprite in sprites) {
			sprite.color = character.GetHairColor ();
		}
	}

	override public string getResourcePath(){
		return "Appearance/Hair/" + (isFemale ? "Female" : "Male") + "/hairstyle_";
	}
}
