/*
 * Applies force once to the required Rigidbody2D, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class StartWithForce : MonoBehaviour {

	public Vector2 force;

	//Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().AddForce (force);
	}
}
