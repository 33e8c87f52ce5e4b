/*
 * On Awake, fills a recipe button's time label from its craft seconds; for the bloodstone recipe
 * it also shows the configured yield as xN.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChooseRecepitButton : MonoBehaviour 
{
	public ObscuredInt itemId;
	public ObscuredInt secondsToCraft;
	public void Awake()
	{
		transform.Find("time").GetComponent<UILabel>().text = TimeHandler.ToTimeString(secondsToCraft);
		if (itemId == GameConstants.BloodStoneId) transform.Find("Label").GetComponent<UILabel>().text = "x" + GameSettings.get().BloodstonesGainedFromCrafting;
	}
}
