/*
 * Tells the cosmetics view which item this button stands for when the button is pressed down.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CosmeticButton : MonoBehaviour {

	public ObscuredInt Id;

	public void OnPress(bool IsDown){
		if (IsDown) {
			var vView = ViewManager.Instance.AccessView(ViewType.Cosmetics) as CosmeticsView;
			vView.SetActiveItem(Id);
		}
	}
}
