/*
 * Destroys the referenced controller object and then this component's own GameObject.
 */
using UnityEngine;

public class DestroyMasterAudio : MonoBehaviour {
	public GameObject controller;
	public void destroy () {
		Destroy(controller);
		Destroy(gameObject);
	}
}
