/*
 * Drives a character appearance preview. Start sets it up for the local Character.Instance. init
 * activates the preview, waits a frame, then builds a Character from PVP JSON data and shows it.
 * exit hides the preview.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterPreviewActivator : MonoBehaviour {

	public CharacterAppearanceController characterAppearanceController;

	// Use this for initialization
	void Start () {
		characterAppearanceController.setup (Character.Instance);
	}

	public IEnumerator init(PVPCharJsonData jsonData){
        characterAppearanceController.gameObject.SetActive (true);
        // Setup runs one frame after the object is activated, not on the same frame.
        yield return null;
		Character character = new Character(jsonData);
		characterAppearanceController.setup (character);
	}

	public void exit(){
		characterAppearanceController.gameObject.SetActive (false);
	}
}
