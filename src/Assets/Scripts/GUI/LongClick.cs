using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attaching this component to a GameObject will let it trigger on long click.
/// </summary>

public class LongClick : MonoBehaviour
{
	
	// duration of long click in seconds
	public float longClickDuration = 3.0f;
	
	/// Notification sent out when the button gets long clicked.
	public List<EventDelegate> onClick = new List<EventDelegate>();
	private float _lastPress = -1;

	/// <summary>
	/// Fires only on release, and only if held longer than longClickDuration: with 3 s, letting go
	/// at 3.2 s fires and at 2.9 s does nothing. Real time ignores Time.timeScale.
	/// </summary>
	void OnPress (bool pressed)
	{
		if (pressed) {
			_lastPress = Time.realtimeSinceStartup;
		} else {
			if (Time.realtimeSinceStartup - _lastPress > longClickDuration){
				if(onClick != null)EventDelegate.Execute(onClick);
			}
		}
	}
}
