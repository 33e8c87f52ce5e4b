using UnityEngine;

/// <summary>
/// Runs in edit mode too, so target must be set outside play mode as well.
/// </summary>
[ExecuteInEditMode]
public class KeepLookingAtCamera : MonoBehaviour {

	public Vector3 offset;
	public Transform target;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		rotateTowards ();
	}

	public void rotateTowards() {
		var dir = target.transform.position - transform.position;
		// offset is applied as Euler angles after facing the target.
		transform.rotation = Quaternion.LookRotation (dir) * Quaternion.Euler(offset);
	}

}
