/*
 * Applies torque once to the required Rigidbody2D, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class StartWithTorque : MonoBehaviour {

	public float torque;

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().AddTorque (torque);
	}
}
