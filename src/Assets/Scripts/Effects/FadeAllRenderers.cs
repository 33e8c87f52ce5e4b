/*
 * Fades the alpha of each child renderer's material color along a SmoothStep curve. Renderers on
 * the Bones and Controls sorting layers are left out.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using DarkTonic.MasterAudio;

public class FadeAllRenderers : MonoBehaviour {
	public Renderer[] renderers;
	string colorProp = "_Color";
	private bool isFading;

	// Use this for initialization
	void Start () {
		renderers = GetComponentsInChildren<Renderer>();
		renderers = renderers.Where (x => x.sortingLayerName != "Bones" && x.sortingLayerName != "Controls").ToArray();
	}

	public void fadeOut(float inTime = 0.5f, float withDelay = 0) {
		// Calls made while a fade runs are dropped, not queued, so a fadeIn requested during a
		// fadeOut is lost.
		if (!isFading) {
			StartCoroutine (fade (inTime, 1f, 0f, withDelay));
		}
	}

	public void fadeIn(float inTime = 0.5f, float withDelay = 0) {
		if (!isFading) {
			StartCoroutine (fade (inTime, 0f, 1f, withDelay));
		}
	}

	public void fadeOutNow() {
		if (!isFading) {
			StartCoroutine (fade (0.3f, 1f, 0f, 0));
		}
	}

	public void fadeInNow() {
		if (!isFading) {
			StartCoroutine (fade (0.3f, 0f, 1f, 0));
		}
	}

	IEnumerator fade(float inTime, float fadeFrom, float fadeTo, float withDelay = 0) {
		isFading = true;
		if (withDelay > 0) {
			yield return new WaitForSeconds (withDelay);
		}
		float timePassed = 0;
		// Alpha eases from fadeFrom to fadeTo as timePassed / inTime rises toward 1. The loop can
		// end short of 1, so the exact final alpha is set afterwards.
		while (timePassed <= inTime) {
			float newFadeValue = Mathf.SmoothStep(fadeFrom, fadeTo, timePassed / inTime);
			foreach (Renderer r in renderers) {
				// Materials without a _Color property are left untouched.
				if (r.material.HasProperty (colorProp)) {
					Color color = r.material.color;
					color.a = newFadeValue;
					r.material.color = color;
				}
			}
			yield return null;
			timePassed += Time.deltaTime;
		}
		foreach (Renderer r in renderers) {
			if (r.material.HasProperty (colorProp)) {
				Color color = r.material.color;
				color.a = fadeTo;
				r.material.color = color;
			}
		}
		isFading = false;
		yield return null;
	}
}
