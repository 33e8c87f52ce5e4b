/*
 * Forwards a press of this button to the dialog view as its Id, reacting only when pressed down.
 */
using UnityEngine;
public class DialogButton : MonoBehaviour {
    public int Id;
    public void OnPress(bool IsDown) {
        if(IsDown) {
            DialogView view = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Dialog) as DialogView;
            view.PressButton(Id);
        }
    }
}
