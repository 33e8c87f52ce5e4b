/*
 * Runs a modal name-registration dialog. askForNewName opens and tweens the window, prefills the
 * input, then polls each frame until askingForName becomes false. okClicked validates the text and
 * asks Backend to register it, and it clears the flag only on success. Close clears the flag and
 * leaves validatedName empty. checkingName blocks a second check while one is pending.
 */
using UnityEngine;
using System.Collections;
using System;

public class ChangeNameUI : MonoBehaviour {
	public GameObject innerWindow;
	public UILabel nameInput;
	public UILabel windowTitle;
	public UILabel windowMessage;
	public UITweener windowTween;
	public UITweener windowMessageTween;
	private bool askingForName;
	public string validatedName;
	bool checkingName = false;

	public IEnumerator askForNewName()
	{
		yield return null;
		innerWindow.SetActive(true);
		windowTween.PlayForward();
		// Input that holds characters H rejects is wiped. Otherwise the character's current name,
		// stripped of special characters, is offered.
		if(H.ContainsNonValidChar(nameInput.text)){
			nameInput.text = String.Empty;
		}else{
			nameInput.text = H.RemoveSpecialCharacters(Character.Instance.Name);
		}

		askingForName =true;
		while(askingForName){
			yield return null;
		}

		windowTween.PlayReverse();
		// The 0.3 s wait lets the reverse tween play before the window is hidden.
		yield return new WaitForSeconds(.3f);
		innerWindow.SetActive(false);
	}

	public void okClicked()
	{
		if(!checkingName){
			StartCoroutine(okClickedRoutine());
		}
	}



	private IEnumerator okClickedRoutine()
	{
		checkingName = true;
		if(nameInput.text == null || nameInput.text.Trim().Length < 3)
		{
			windowMessage.text =  "Please enter a name that is at least 3 characters long.";
			windowMessageTween.ResetToBeginning();
			windowMessageTween.PlayForward();
		}else if(nameInput.text.Contains(" "))
		{
			windowMessage.text =  "Name cannot contain spaces!";
			windowMessageTween.ResetToBeginning();
			windowMessageTween.PlayForward();
		}
		else{
			validatedName = nameInput.text.Trim();
			windowMessage.text = "Trying to register name " + validatedName +"...";
			yield return StartCoroutine(Backend.Instance.RegisterMPNameRoutine(validatedName));
			if(Backend.Instance.registeredMPName){
				askingForName = false;
			}
			else{
				windowMessage.text = "That name is taken, please select another name.";
				windowMessageTween.ResetToBeginning();
				windowMessageTween.PlayForward();
			}
		}
		checkingName = false;
	}

	public void Close()
	{
		validatedName= string.Empty;
		askingForName = false;
	}
}
