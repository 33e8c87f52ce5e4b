/*
 * A click clears the waypoint. A zero customMarkerPosition makes MinimapController hide its edge
 * marker.
 */
using UnityEngine;

public class MinimapWaypointMarker : MonoBehaviour {

	public void markerClicked()
	{
		H.print("markerClicked!");
		gameObject.SetActive(false);
		transform.position = new Vector3(0,0, transform.position.z);
		Character.Instance.customMarkerPosition = Vector2.zero;
	}
}
