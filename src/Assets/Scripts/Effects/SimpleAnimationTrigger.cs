/*
 * Sets the named Animator trigger once when the object starts.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SimpleAnimationTrigger : MonoBehaviour {
	public string trigger;

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Animator>().SetTrigger(trigger);
	}
}
