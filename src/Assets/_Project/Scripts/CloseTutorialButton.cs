using UnityEngine;

public class CloseTutorialButton : MonoBehaviour {

    /// <summary>
    /// Closes the active tutorial and its arrow on every OnPress call, whether isDown is true or
    /// false.
    /// </summary>
    public void OnPress (bool isDown) {
        MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();
    }


}
