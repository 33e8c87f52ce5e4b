/*
 * One rank pip: the background is always shown, and the foreground only when filled.
 */
using UnityEngine;

public class PVPRankTooth : MonoBehaviour
{
	public UISprite foregroundSprite;
	public UISprite backgroundSprite;

	public void setFilled(bool filled)
	{
		backgroundSprite.gameObject.SetActive(true);
		foregroundSprite.gameObject.SetActive(filled);
	}
}
