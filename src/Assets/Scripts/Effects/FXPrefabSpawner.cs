/*
 * Instantiates the prefab as a child of the given transform, or with no parent when freeFromParent
 * is set. It is positioned through H.putInVectorAtY using the transform's y minus 0.536.
 */
using UnityEngine;

public class FXPrefabSpawner : MonoBehaviour {
	public GameObject prefab;

	public void Spawn(Transform position, bool freeFromParent = false) {
		if (!freeFromParent) {
			GameObject go = Instantiate (prefab, position.transform) as GameObject;
			go.transform.position = H.putInVectorAtY (position.position.y - 0.536f, position.position);
		} else {
			GameObject go = Instantiate (prefab, null) as GameObject;
			go.transform.position = H.putInVectorAtY (position.position.y - 0.536f, position.position);
		}
	}
}
