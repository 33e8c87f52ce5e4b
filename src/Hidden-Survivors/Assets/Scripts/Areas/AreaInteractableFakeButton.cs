/*
 * On release, forwards a press to AreaManager's active interactable, but only when no view is open
 * and the HUD interact button is showing.
 */
using UnityEngine;

public class AreaInteractableFakeButton : MonoBehaviour {

    void OnPress(bool IsDown) {
        if (!IsDown &&
            MonoSingleton<ViewManager>.Instance.ViewCount() == 0 &&
            MonoSingleton<Hud>.Instance.interactButton.activeInHierarchy) {
            MonoSingleton<AreaManager>.Instance.InteractWithActiveInteractable();
        }
    }
}
