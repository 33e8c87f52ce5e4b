/*
 * At Start, copies sortingLayer and sortingOrder onto the particle renderer, using the
 * ParticleSystem's own renderer when none is assigned.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem)), ExecuteInEditMode]
public class ParticleRenderOrder : MonoBehaviour {

	public string sortingLayer;
	public int sortingOrder;
	public Renderer particleRenderer;


	void Start () {
		if (particleRenderer == null) {
			particleRenderer = GetComponent<ParticleSystem>().GetComponent<Renderer>();
		}
		particleRenderer.sortingLayerName = sortingLayer;
		particleRenderer.sortingOrder = sortingOrder;

	}

}
