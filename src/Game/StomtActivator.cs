/*
 * Toggles the Stomt feedback widget from a button and blocks UI input while the widget is open.
 * After a two-second delay it finds the StomtPopup and subscribes to its open and close events,
 * which set showing and switch BasicUI input. OnDestroy removes the subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using Stomt;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StomtActivator : MonoBehaviour {

    StomtPopup stomtPopup;
	bool showing = false;
	IEnumerator Start () {
		yield return new WaitForSeconds (2f); //Stomt disables itself if too high fps. Let it fix that.
		stomtPopup = FindObjectOfType<StomtPopup>();

		StomtPopup.OnWidgetClosed += StomtClosed;
		StomtPopup.OnWidgetOpen += StomtOpen;
	}
    
    void OnDestroy(){
        StomtPopup.OnWidgetClosed -= StomtClosed;
        StomtPopup.OnWidgetOpen -= StomtOpen;

    }

	void StomtOpen () {
		showing = true;
		MonoSingleton<BasicUI>.Instance.disableUIInput();
	}

	void StomtClosed () {
		showing = false;
		MonoSingleton<BasicUI>.Instance.enableUIInput();
	}

	public void FeedbackButtonPressed() {
        if (H.OfflineMode){
            return;
        }

		if (showing) {
			stomtPopup.HideWidget ();
		} else {
			stomtPopup.ShowWidget ();
		}
	}
}
