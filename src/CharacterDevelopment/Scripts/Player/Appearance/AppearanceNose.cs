/*
 * Nose slot: loads nose prefabs by gender, tinted with skin color.
 */
using UnityEngine;

public class AppearanceNose : AppearanceSkinColored {

	public override string getResourcePath(){
		return "Appearance/Nose/" + (isFemale ? "Female" : "Male") + "/nose";
	}
}
