/*
 * Drives the world map view: on Start and each Init it restores the saved zoom, places the player
 * marker, pans the scroll panel to the player, and refreshes each location's visibility through
 * QuestLocation and MapLocation Setup. A tapped custom waypoint is kept on the shared Character
 * singleton so it survives reopening. The zoom camera's default size is captured in SetMap and put
 * back in Close, so SetMap must run before Close.
 */
using UnityEngine;
using System.Collections.Generic;
public class MapView : View
{
	private const string tappedTrackingKey = "tappedTracking";

	public GameObject tapTrackingLabel;
	public Camera zoomCamera;
	public UIPanel scrollpanel;
	public GameObject locations;
	public GameObject brutallocations;
	public GameObject character;

	/// <summary>
	/// Orthographic size read in SetMap and put back on the camera in Close.
	/// </summary>
	private float size;
	/// <summary>
	/// Zoom the player left the map at; zero until the first Close.
	/// </summary>
	private float savedZoom;
	public float offsetX;
	public float offsetY;
	public float offsetXPanning;
	public float offsetYPanning;

	public MinimapWaypointMarker marker;
	public GameObject[] disableInMinimap;

	public void Start()
	{
		this.SetMap();
		H.print("customMarkerPosition on Start(): " + Singleton<Character>.Instance.customMarkerPosition);
		// A zero vector means no waypoint has been tapped yet, so the marker stays hidden and the
		// tap hint appears until the stored flag says the player has tapped once.
		if(Singleton<Character>.Instance.customMarkerPosition.magnitude == 0)
		{
			this.marker.gameObject.SetActive(false);
			if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(tappedTrackingKey, false))
				this.tapTrackingLabel.SetActive(true);
		}
		else
		{
			this.marker.gameObject.SetActive(true);
			this.marker.transform.localPosition = new Vector3(Singleton<Character>.Instance.customMarkerPosition.x, Singleton<Character>.Instance.customMarkerPosition.y, marker.transform.position.z);
		}
		foreach(var gameObject in this.disableInMinimap)
			gameObject.SetActive(false);

		// Quest events refresh the markers even while the map is open.
		MessageHub.Subscribe<TinyNewQuestEventMessage>(UpdateMarkers);
	}

	public void updatePlayerMarkerPosition(Vector3 newpos)
	{
		// Scales world coordinates into map coordinates and keeps z, e.g. a player at (10, 5) with
		// offsetX 2 and offsetY 3 lands at (20, 15).
		this.character.transform.localPosition = new Vector3(newpos.x * this.offsetX, newpos.y * this.offsetY, newpos.z);
	}

	public override void Init(object data, object secondaryData = null)
	{
		MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();
		this.SetMap();
	}

	public void SetMap()
	{
		//resizing screen removes this..
		this.size = this.zoomCamera.orthographicSize;

		// Zero means Close has never stored a zoom, so the camera keeps its current size.
		if(this.savedZoom != 0)
		{
			this.zoomCamera.orthographicSize = this.savedZoom;
		}
		// use the player position as offset from 0,0
		Vector3 playerPosition = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		this.updatePlayerMarkerPosition(playerPosition);

		// The clip offset and the panel position move by the same scaled player position, so the
		// visible area follows the player.
		this.scrollpanel.clipOffset = new Vector2(playerPosition.x * this.offsetXPanning, playerPosition.y * this.offsetYPanning);
		this.scrollpanel.transform.localPosition = new Vector3(playerPosition.x * this.offsetXPanning, playerPosition.y * this.offsetYPanning);

		this.UpdateMarkers();
	}

	public void UpdateMarkers(TinyNewQuestEventMessage newEvent = null)
	{
		// Skips the refresh when either container is unassigned.
		if(locations == null || brutallocations == null)
			return;
		
		foreach(Transform location in this.locations.transform)
		{
			QuestLocation questLocation = location.GetComponent<QuestLocation>();
			MapLocation mapLocation = location.GetComponent<MapLocation>();

			if(questLocation != null) questLocation.Setup();
			if(mapLocation != null) mapLocation.Setup();
		}

		// Brutal locations are only set up through QuestLocation; MapLocation is not checked here.
		foreach(Transform location in this.brutallocations.transform)
		{
			QuestLocation questLocation = location.GetComponent<QuestLocation>();

			if(questLocation != null) questLocation.Setup();
		}
	}

	private List<string> GetActiveMapLocationsString()
	{
		List<string> activeLocations = new List<string>();

		foreach(Transform location in locations.transform)
		{
			if(location.gameObject.activeInHierarchy)
				activeLocations.Add(location.name);
		}

		return activeLocations;
	}

	public override void Close()
	{
		foreach(var gameObject in this.disableInMinimap)
			gameObject.SetActive(false);

		this.zoomCamera.gameObject.SetActive(false);
		// The current zoom must be stored before the camera goes back to its captured size, or the
		// player's zoom would be lost.
		this.savedZoom = this.zoomCamera.orthographicSize;
		this.zoomCamera.orthographicSize = this.size;

		//is there another view underneath?
		MonoSingleton<ViewManager>.Instance.HideViewOnTop();
		//show hud only if no more views are active
		if(MonoSingleton<ViewManager>.Instance.ViewCount() == 0)
		{
			MonoSingleton<Hud>.Instance.ToogleButtons(true);
		}
	}

	public override void Show()
	{
		foreach(var gameObject in this.disableInMinimap)
			gameObject.SetActive(true);

		this.zoomCamera.gameObject.SetActive(true);
	}

	public void mapClicked()
	{
		H.print("Clicked: " + UICamera.lastWorldPosition);

		this.marker.gameObject.SetActive(true);
		// Only x and y follow the tap; the marker's z stays as it was.
		this.marker.transform.position = new Vector3(UICamera.lastWorldPosition.x, UICamera.lastWorldPosition.y, this.marker.transform.position.z);

		// Stored relative to the marker's parent, which matches the localPosition that Start uses
		// to restore the marker.
		Singleton<Character>.Instance.customMarkerPosition = (Vector2)marker.transform.parent.InverseTransformPoint(UICamera.lastWorldPosition);
		H.print("customMarkerPosition: " + Singleton<Character>.Instance.customMarkerPosition);

		// Save writes the flag right away, so after the first tap the hint stays hidden in later
		// sessions.
		if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(tappedTrackingKey, false))
		{
			this.tapTrackingLabel.SetActive(false);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(tappedTrackingKey, true);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
		}
	}

	public void OnDestroy()
	{
		try
		{
		}
		catch(System.Exception)
		{
			H.print("Failed to unsubscribe while quiting game.");
		}
	}
}
