/*
 * Plays a timed intro of four captioned pictures, then loads mainscene. Awake makes every element
 * transparent, and Start runs PictureTweening, which fades the pictures and advances the caption
 * on fixed delays. Skipping takes two presses: the first shows the skip label, and the second
 * fades the music and screen to black and loads mainscene early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Intro : MonoBehaviour {

	public GameObject introObject;	

	public UITexture firstPicture;
	public UITexture secondPicture;
	public UITexture thirdPicture;
	public UITexture forthPicture;
	public UISprite black;
	public UILabel skip;

	public List<String> text = new List<String>();
    public List<int> translationIds = new List<int>();
    public UILabel introLabel;
	public float speed;
	bool rollText = false;
	int skipCount = 0;
	/// <summary>
	/// Index of the next caption in both text and translationIds; each SetLabel call moves it
	/// forward by one.
	/// </summary>
	int textPointer = 0;
    //Lock set to true when in the middle of a skipping process
    bool skipLock = false;

	/// <summary>
	/// Every picture, the black sprite and the caption start at alpha 0, so the tweens in
	/// PictureTweening fade them in from fully transparent.
	/// </summary>
	public void Awake() {		
		firstPicture.alpha = 0;
		secondPicture.alpha = 0;
		thirdPicture.alpha = 0;
		forthPicture.alpha = 0;
		black.alpha = 0;
		introLabel.alpha = 0;
		skip.gameObject.SetActive (false);
		MonoSingleton<BasicUI>.Instance.hideBlack();
		MonoSingleton<BasicUI> .Instance.enableUIInput ();
	}
	
	void Start () {
        StartCoroutine(PictureTweening ());
        Singleton<Analytics>.Instance.setCurrentScreen(Analytics.ScreenName.Intro);
	}

    /// <summary>
    /// The first accepted press shows the skip label and blocks presses for 1.3 seconds. The next
    /// press starts the fast ending, which never clears skipLock, so any later press is ignored.
    /// </summary>
    public void PressSkip () {
		if (skipLock) {
			return;
		}
		skipLock = true;
		if (skipCount == 0) {
			skipCount++;
			skip.gameObject.SetActive(true);
			Invoke("TurnOffLock", 1.3f);
		} else {
			StartCoroutine(FastEndingTween());
		} 
	}

	void TurnOffLock() {
		skipLock = false;
	}
	
	public IEnumerator FastEndingTween () {
        Singleton<Analytics>.Instance.trackWatchedFirstIntro(false);
		
		MasterAudio.FadePlaylistToVolume(0f, 2f);
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(2, BattleLoadingType.None));
		LoadMainScene ();
	}
	
	/// <summary>
	/// SetLabel is called 12 times, so text needs 12 entries for every caption to change. With
	/// fewer entries, the extra calls only log and the label keeps its last text.
	/// </summary>
	public IEnumerator PictureTweening () {
        yield return new WaitForSeconds(0.3f);
		yield return new WaitForSeconds (2f);
		TweenAlpha.Begin(firstPicture.gameObject, 2f, 1, 0);
		yield return new WaitForSeconds (2f); //Picture one in
        TweenAlpha.Begin(introLabel.gameObject, 1, 1, 0);
		SetLabel();
		yield return new WaitForSeconds (3f);
		SetLabel ();
		yield return new WaitForSeconds (6.3f);
		SetLabel ();
		yield return new WaitForSeconds (3.2f);
		TweenAlpha.Begin (firstPicture.gameObject, 2f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		SetLabel ();
		yield return new WaitForSeconds (3.5f);

		TweenAlpha.Begin(secondPicture.gameObject, 2f, 1, 0);
		SetLabel ();
		yield return new WaitForSeconds (3.8f);
		SetLabel();
		yield return new WaitForSeconds (1f);
		TweenAlpha.Begin (secondPicture.gameObject, 2f, 0, 0);
		yield return new WaitForSeconds (1.9f);
		SetLabel ();
		yield return new WaitForSeconds (1.6f);

		TweenAlpha.Begin (thirdPicture.gameObject, 2f, 1, 0);
		yield return new WaitForSeconds (2.5f);
		SetLabel ();
		yield return new WaitForSeconds (3.1f);
		SetLabel ();
		yield return new WaitForSeconds (4.4f);
		SetLabel ();
		yield return new WaitForSeconds (7f);
		TweenAlpha.Begin (thirdPicture.gameObject, 2f, 0, 0);
		yield return new WaitForSeconds (1.2f);
		SetLabel ();
		TweenAlpha.Begin(forthPicture.gameObject, 2f, 1, 0);
		yield return new WaitForSeconds (8.3f);
		SetLabel ();
		yield return new WaitForSeconds (8f);
        TweenAlpha.Begin(introLabel.gameObject, 1, 0, 0);
		yield return new WaitForSeconds (1.5f);
		TweenAlpha.Begin (forthPicture.gameObject, 2f, 0, 0);
		yield return new WaitForSeconds (2f);
		// Reports true when the sequence plays to the end; FastEndingTween reports false when the
		// intro is skipped.
		Singleton<Analytics>.Instance.trackWatchedFirstIntro(true);
		LoadMainScene ();
	}

	void LoadMainScene() {
		Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.FinishIntro);
		SceneLoader.LoadScene("mainscene");
	}

	void SetLabel() {
		if (textPointer >= text.Count) {
			H.print("No text in queue!");
			return;
		}
        string currentText = text[textPointer];
        // English shows the inline text directly. Other languages look up translationIds at the
        // same index and pass the English text as the second argument, so translationIds must be
        // at least as long as text.
        if(LanguageManager.ActiveLanguage == Language.English) { //Save time and Datastorage and use default text
            introLabel.text = currentText;
        } else {
            introLabel.text = LanguageManager.GetText(translationIds[textPointer], text[textPointer]);
        }
		textPointer ++;
	}


}
