/*
 * Fires an Animator trigger at random. Every intervalSeconds it draws H.RangeRandom(0, 100) and
 * sets the trigger when the result is below probability, then starts a fresh coroutine to repeat.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

[RequireComponent(typeof(Animator))]
public class BlinkBehaviour : MonoBehaviour {
	public string trigger;
	private Animator animationController;

	[Range(1, 60)]
	public int intervalSeconds = 3;
	[Range(0, 100)]
	public int probability = 50;

	// Use this for initialization
	void Start () {
		animationController = gameObject.GetComponent<Animator>();
		StartCoroutine(idleVariantChecker());
	}

	IEnumerator idleVariantChecker() {
		yield return new WaitForSeconds(intervalSeconds);
		int randomNumber = H.RangeRandom (0, 100);
		if (randomNumber < probability) {
			animationController.SetTrigger (trigger);
		}
		StartCoroutine(idleVariantChecker());
	}
}
