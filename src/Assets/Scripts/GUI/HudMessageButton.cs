/*
 * Sends a button press-down to the Hud's message queue and ignores the release.
 */
using UnityEngine;

public class HudMessageButton : MonoBehaviour {

	public void OnPress (bool isDown)
	{
		if(isDown)Hud.Instance.PressMessageQueue();
	}
}
