/*
 * Lips slot: loads lips prefabs by gender, tinted with skin color.
 */
using UnityEngine;

public class AppearanceLips : AppearanceSkinColored {

	public override string getResourcePath(){
		return "Appearance/Lips/" + (isFemale ? "Female" : "Male") + "/lips";
	}
}
