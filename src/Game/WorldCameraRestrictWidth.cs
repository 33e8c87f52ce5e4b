/*
 * Every frame, in edit mode as well, sets the main camera's vertical FOV so that its horizontal
 * FOV equals horizontalFOV at the current aspect ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldCameraRestrictWidth : MonoBehaviour {

	public float camWidth, desiredWidth, distance, horizontalFOV = 120f;
	
	void Start() {
		changeCameraToFitWidth();
	}
	
	public float calculateOrthographicSizeOfMetersX(float metersX) {
		float orthographicSize = metersX / Camera.main.aspect;
		return orthographicSize/2;
	}

	void changeCameraToFitWidth() {
		Camera cam = Camera.main;
		cam.fieldOfView = this.calcVertivalFOV(this.horizontalFOV, Camera.main.aspect);
	}

	float calcVertivalFOV(float hFOVInDeg, float aspectRatio)
	{
		float hFOVInRads = hFOVInDeg * Mathf.Deg2Rad;
		// At 120° and 16:9, tan 60° is about 1.732; divided by 1.778 that gives 0.974, whose atan
		// is about 44.3°, so the vertical FOV is about 88.5°.
		float vFOVInRads = 2 * Mathf.Atan(Mathf.Tan(hFOVInRads / 2) / aspectRatio);
		return vFOVInRads * Mathf.Rad2Deg;
	}

	void Update() {
		changeCameraToFitWidth();
	}
}
