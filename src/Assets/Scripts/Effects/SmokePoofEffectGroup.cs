/*
 * Collects the SmokePoofEffect components on this object and its children at Start, and
 * startPoofGroup starts them all at once.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SmokePoofEffectGroup : MonoBehaviour {

	SmokePoofEffect[] poofs;

	// Use this for initialization
	void Start () {
		poofs = GetComponentsInChildren<SmokePoofEffect> ();
	}
	
	public void startPoofGroup () {
		foreach (SmokePoofEffect poof in poofs) {
			poof.startEffect ();
		}
	}
}
