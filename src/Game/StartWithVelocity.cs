/*
 * Sets the required Rigidbody2D's velocity once at Start, replacing whatever velocity it had.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class StartWithVelocity : MonoBehaviour {

	public Vector2 velocity;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().velocity = velocity;
	}
}
