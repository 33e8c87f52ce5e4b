/*
 * A smoke puff whose sprite is hidden at Start. startEffect waits a frame, shows the sprite and
 * replays every UITweener on the object in tween group 1. Start must run before startEffect, since
 * both fields are set there.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using DarkTonic.MasterAudio;

public class SmokePoofEffect : MonoBehaviour
{

	private SpriteRenderer spriteRenderer;

	private UITweener[] startTweens;


	void Start()
    {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		startTweens = this.GetComponents<UITweener> ().Where (x => x.tweenGroup == 1).ToArray();
		spriteRenderer.enabled = false;
	}

	// Update is called once per frame
	void Update()
    {
		
	}

	public void startEffect() {
		StartCoroutine (startEffectRoutine ());
	}

	public IEnumerator startEffectRoutine() {
		yield return true;
		spriteRenderer.enabled = true;
		foreach (UITweener tween in startTweens) {
			tween.ResetToBeginning ();
			tween.PlayForward ();
		}
		yield return null;
	}
}
