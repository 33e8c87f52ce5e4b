/*
 * Each frame, while a main camera exists, turns every new touch and each left mouse press into a
 * 2D raycast at that screen point and looks for an AreaInteractable on the object hit.
 */
using UnityEngine;


public class AreaInputHandler : MonoBehaviour {

	// Update is called once per frame
	private void Update() {

		if (Camera.main != null) {
			HandleMobileInput();
			HandleMouseInput();
		}
	}

	void HandleMobileInput() {
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).phase == TouchPhase.Began) {
				// A zero direction makes the raycast test only the point itself, returning the
				// collider under the finger.
				RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
				ActOnInput(hitInfo);
			}
		}
	}

	void HandleMouseInput() {

		if (Input.GetMouseButtonDown(0)) {
			Vector2 fingerPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(fingerPos), Vector2.zero);
			ActOnInput(hitInfo);
		}
	}

	void ActOnInput(RaycastHit2D hitInfo) {
		// RaycastHit2D converts to true only when a collider was hit.
		if (hitInfo) {

			AreaInteractable ai = hitInfo.transform.gameObject.GetComponent<AreaInteractable>();

			if (ai != null) {
			}
		}
	}

}
