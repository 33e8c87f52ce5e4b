/*
 * Preset slot whose variations are existing children instead of loaded prefabs. Choosing an index
 * hides every child, shows the chosen one, and applies that child's AppearanceFacePreset to the
 * character.
 */
using UnityEngine;

public class AppearanceFacePresetSelector : AppearanceCustomization {
    public override void setCustomization(int index, Character character)
    {
    	for (int i = 0; i < transform.childCount; i++) {
    		transform.GetChild (i).gameObject.SetActive(false);
    	}
    	transform.GetChild(index).gameObject.SetActive(true);
		doSpecificCustomizations (transform.GetChild(index).gameObject, character);
    }

    public override void doSpecificCustomizations(GameObject gameObject, Character character){
		base.doSpecificCustomizations(gameObject, character);
    	gameObject.GetComponent<AppearanceFacePreset>().setFacePreset(character);
	}
}
