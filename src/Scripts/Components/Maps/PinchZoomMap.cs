using UnityEngine;
public class PinchZoomMap : MonoBehaviour
{
	public Camera zoomcamera;
	public UIScrollView scrollview;
	// distance to move for ortho cam per touch distance
	public float perspectiveZoomSpeed = 0.5f;
	public float orthoZoomSpeed = 0.05f;
	public float maxZoom = 2f;
	public float minZoom = 0.7f;
	
	void Update()
	{
		// Exactly two touches zoom; the scroll view is off meanwhile so the pinch doesn't also
		// pan.
		if(Input.touchCount == 2)
		{
			this.scrollview.enabled = false;
	
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// If the camera is on orthographic view
			if(this.zoomcamera.orthographic)
			{
				// Positive when the fingers close, which grows the size and zooms out: 200 to 180
				// px gives 20 × 0.05 = +1.
				this.zoomcamera.orthographicSize += deltaMagnitudeDiff * this.orthoZoomSpeed;
				
				// Size is kept within minZoom..maxZoom, 0.7..2 by default.
				if(this.zoomcamera.orthographicSize < minZoom)
				{
					this.zoomcamera.orthographicSize = minZoom;
				}
				else if(this.zoomcamera.orthographicSize > maxZoom)
				{
					this.zoomcamera.orthographicSize = maxZoom;
				}
			}
			// Otherwise change the field of view based on the change in distance between the touches.
			else
			{
				this.zoomcamera.fieldOfView += deltaMagnitudeDiff * this.perspectiveZoomSpeed;
				
				// Clamp the camera's field of view.
				this.zoomcamera.fieldOfView = Mathf.Clamp (this.zoomcamera.fieldOfView, 0.1f, 179.9f);
			}
		}
		else if(!this.scrollview.enabled)
		{
			this.scrollview.enabled = true;
		}
	}
}
