/*
 * Head shape slot: loads hs prefabs by gender, tinted with skin color.
 */
using UnityEngine;

public class AppearanceHeadShape : AppearanceSkinColored {

	public override string getResourcePath(){
		return "Appearance/HeadShape/" + (isFemale ? "Female" : "Male") + "/hs";
	}
}
