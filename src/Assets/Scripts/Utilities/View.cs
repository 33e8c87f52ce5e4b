/*
 * Base class for screens. Close hides the screen through ViewManager and turns the HUD buttons
 * back on once no views remain.
 */
using UnityEngine;

public class View : MonoBehaviour {
	
	public virtual void Init(object data, object secondaryData = null){

	}

	public virtual void Show(){
		this.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Only deactivates the object and bypasses ViewManager, so the view count and HUD buttons are
	/// left as they are.
	/// </summary>
	public void CloseInBattleView(){
		this.gameObject.SetActive (false);
	}
	
	public virtual void Close(){
        MonoSingleton<ViewManager>.Instance.HideView(this, true);
		// Checked after HideView so that the count already leaves out this view.
		if (MonoSingleton<ViewManager>.Instance.ViewCount() == 0){
			MonoSingleton<Hud>.Instance.ToogleButtons(true);
		}
		
		this.gameObject.SetActive(false);
	}
}
