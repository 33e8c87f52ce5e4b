/*
 * Keeps an edge marker on the minimap that points toward a custom waypoint too far away to show.
 * The direction comes from the big-map player and waypoint markers. It is projected onto a circle
 * whose radius is the marker's starting offset from the minimap center.
 */
using UnityEngine;

public class MinimapController : MonoBehaviour {
	public  Transform minimapCenter;
	public  Transform minimapMarker;
	public  Transform waypointBigMapMarker;
	public  Transform playerBigMapMarker;

    public  float radius;
	// Use this for initialization
	void Start () {
		radius = Vector2.Distance(minimapCenter.position,minimapMarker.position);
	}
	
	// Update is called once per frame
	void Update () {

		if(Character.Instance.customMarkerPosition.magnitude > 0 &&  !markerIsInsideMinimap()){

			minimapMarker.gameObject.SetActive(true);

			var posBig = (Vector2)waypointBigMapMarker.position;
			var centerBig = (Vector2)playerBigMapMarker.position;
			var direction = (posBig - centerBig);
			var magDir = direction.magnitude;
			// magDir is at least 0.23 here because markerIsInsideMinimap has already ruled out
			// shorter distances.
			direction/=magDir;

			Vector2 newPos = new Vector2(direction.x * radius,direction.y * radius) + (Vector2)minimapCenter.position;
			minimapMarker.position = new Vector3(newPos.x,newPos.y,minimapMarker.position.z);

			// Atan2(x, y) measures from the up axis. A direction of (1, 0) gives 90, and the -90 Z
			// rotation turns the marker to point right.
			float angle = Mathf.Atan2(direction.x, direction.y) * 180 / Mathf.PI;
			minimapMarker.rotation = Quaternion.Euler( 0f, 0f, -angle );
		}else{
			minimapMarker.gameObject.SetActive(false);
		}
	}

	bool markerIsInsideMinimap()
	{
		Vector2 importantPosBig = playerBigMapMarker.position; //NOT cached, player moves
		Vector2 waypointPosBig = waypointBigMapMarker.position;
		var distanceBigMap = Vector2.Distance(importantPosBig,waypointPosBig);
		return distanceBigMap < .23f;
	}
}
