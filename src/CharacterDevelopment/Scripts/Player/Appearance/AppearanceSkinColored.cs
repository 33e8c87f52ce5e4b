/*
 * Base for slots tinted like skin: every SpriteRenderer in the spawned object, including its own,
 * gets the character's skin color.
 */
using UnityEngine;

public class AppearanceSkinColored : AppearanceCustomization {

	override public void doSpecificCustomizations(GameObject gameObject, Character character){
		base.doSpecificCustomizations(gameObject, character);
		SpriteRenderer[] sprites = gameObject.transform.GetComponentsInChildren<SpriteRenderer> ();
		foreach (SpriteRenderer sprite in sprites) {
			sprite.color = character.GetSkinColor ();
		}
	}
}
