using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// The screen's top layer: the black for fades (with the battle loading picture), the loading windows,
// the message box and the blocker that takes all taps while UI input is off.
public class BasicUI : MonoSingleton<BasicUI> {

	public UISprite black;
	public GameObject normalBattleLoading;
	public GameObject brutalBattleLoading;
	public GameObject largeLoadingWindow;
	public GameObject smallLoadingWindow;
	public GameObject messageWindow;
	public UILabel messageTitle;
	public UILabel messageText;
	public GameObject inputBlocker;

	private bool keepLargeLoadingWindow;
	private readonly Queue<KeyValuePair<string[], Action>> messages = new Queue<KeyValuePair<string[], Action>>();

	void Awake() {
		// Made without a scene (missing art): build the parts, hidden.
		black = black ?? Part("Black").AddComponent<UISprite>();
		normalBattleLoading = normalBattleLoading ?? Part("NormalBattleLoading");
		brutalBattleLoading = brutalBattleLoading ?? Part("BrutalBattleLoading");
		largeLoadingWindow = largeLoadingWindow ?? Part("LargeLoadingWindow");
		smallLoadingWindow = smallLoadingWindow ?? Part("SmallLoadingWindow");
		messageWindow = messageWindow ?? Part("MessageWindow");
		messageTitle = messageTitle ?? Part("Title", messageWindow.transform).AddComponent<UILabel>();
		messageText = messageText ?? Part("Text", messageWindow.transform).AddComponent<UILabel>();
		inputBlocker = inputBlocker ?? Part("InputBlocker");
	}

	GameObject Part(string partName, Transform parent = null) {
		GameObject part = new GameObject(partName);
		part.transform.parent = parent ?? transform;
		part.SetActive(false);
		return part;
	}

	#region black and fades
	public void showBlack() {
		black.gameObject.SetActive(true);
		black.alpha = 1f;
	}

	public void hideBlack() {
		black.alpha = 0f;
		black.gameObject.SetActive(false);
		normalBattleLoading.SetActive(false);
		brutalBattleLoading.SetActive(false);
	}

	public IEnumerator fadeToBlack(float duration = 0.5f, BattleLoadingType battleLoadingType = BattleLoadingType.None) {
		black.gameObject.SetActive(true);
		normalBattleLoading.SetActive(battleLoadingType == BattleLoadingType.Normal);
		brutalBattleLoading.SetActive(battleLoadingType == BattleLoadingType.Brutal);
		yield return StartCoroutine(fade(black.alpha, 1f, duration));
	}

	public IEnumerator fadeToGame(float duration = 0.5f) {
		black.gameObject.SetActive(true);
		keepLargeLoadingWindow = false;
		hideAnyLoadingWindow();
		yield return StartCoroutine(fade(black.alpha, 0f, duration));
		hideBlack();
	}

	IEnumerator fade(float from, float to, float duration) {
		for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime) {
			black.alpha = Mathf.Lerp(from, to, elapsed / duration);
			yield return null;
		}
		black.alpha = to;
	}

	public void startFadeToBlack(float duration, BattleLoadingType battleLoadingType = BattleLoadingType.None, Action onDone = null) {
		StartCoroutine(thenCall(fadeToBlack(duration, battleLoadingType), onDone));
	}

	public void startFadeToGame(float duration = 0.5f, Action onDone = null) {
		StartCoroutine(thenCall(fadeToGame(duration), onDone));
	}

	IEnumerator thenCall(IEnumerator routine, Action onDone) {
		yield return StartCoroutine(routine);
		if (onDone != null) {
			onDone();
		}
	}
	#endregion

	#region loading windows
	public void showSmallLoadingWindow() {
		smallLoadingWindow.SetActive(true);
	}

	// keepShowing: the large window stays over a scene change until the game fades in.
	public void showLargeLoadingWindow(bool keepShowing = false) {
		keepLargeLoadingWindow = keepShowing;
		largeLoadingWindow.SetActive(true);
	}

	public void hideAnyLoadingWindow() {
		smallLoadingWindow.SetActive(false);
		if (!keepLargeLoadingWindow) {
			largeLoadingWindow.SetActive(false);
		}
	}
	#endregion

	#region messages
	public void showMessage(string text) {
		showMessage(string.Empty, text, null);
	}

	public void showMessage(string title, string text, Action onClose = null) {
		messages.Enqueue(new KeyValuePair<string[], Action>(new[] { title, text }, onClose));
		if (messages.Count == 1) {
			showFirstMessage();
		}
	}

	void showFirstMessage() {
		string[] message = messages.Peek().Key;
		messageTitle.text = message[0];
		messageText.text = message[1];
		messageWindow.SetActive(true);
	}

	// The message box's OK button: closes this message and shows the next one.
	public void closeMessage() {
		if (messages.Count == 0) {
			return;
		}
		Action onClose = messages.Dequeue().Value;
		messageWindow.SetActive(false);
		if (messages.Count > 0) {
			showFirstMessage();
		}
		if (onClose != null) {
			onClose();
		}
	}
	#endregion

	public void disableUIInput() {
		inputBlocker.SetActive(true);
	}

	public void enableUIInput() {
		inputBlocker.SetActive(false);
	}
}
