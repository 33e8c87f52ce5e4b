/*
 * Every frame, including in the editor, moves this object to the target's Rigidbody2D world center
 * of mass, or to its transform position when it has none. The position is raised by yOffset and
 * keeps this object's own z.
 */
using UnityEngine; 
using DarkTonic.MasterAudio;

[ExecuteInEditMode] 
public class Follow2D : MonoBehaviour {
	public Transform target;
	public float yOffset = 0.4f;

	void Update() {
		if (target != null) {

			Rigidbody2D rb2d = target.GetComponent<Rigidbody2D> ();
			if (rb2d != null) {
				Vector2 v = rb2d.worldCenterOfMass;
				Vector3 to = new Vector3 (v.x, v.y + yOffset, transform.position.z);
				transform.position = to;
			} 
			else {
				Vector3 to = new Vector3 (target.position.x, target.position.y + yOffset, transform.position.z);
				transform.position = to;
			}

		}
	}
}
