/*
 * When a press is released, shows craft info for id on the Hud, then resets it 4 seconds later,
 * restarting the timer.
 */
using UnityEngine;

public class OnCraftPress : MonoBehaviour {

	public int id;

	void OnPress(bool isDown)
	{
		if(isDown == false)
		{
			MonoSingleton<Hud>.Instance.DisplayCraftInfo(id);
			CancelInvoke("ResetDisplayCraft");
			Invoke("ResetDisplayCraft", 4f);
		}
	}

	void ResetDisplayCraft ()
	{
        MonoSingleton<Hud>.Instance.ResetDisplayCraftInfo(id);
	}
}
