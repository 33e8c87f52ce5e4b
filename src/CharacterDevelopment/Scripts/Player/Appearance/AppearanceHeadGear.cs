/*
 * Head gear slot: loads head_ prefabs by gender and variation, with no tinting.
 */
using UnityEngine;

public class AppearanceHeadGear : AppearanceCustomization {

	override public string getResourcePath(){
		return "Appearance/HeadGear/" + (isFemale ? "Female" : "Male") + "/head_";
	}
}
