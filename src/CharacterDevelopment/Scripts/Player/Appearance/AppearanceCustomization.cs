/*
 * Base component for one customizable appearance slot. It swaps the child under its own transform
 * for the prefab loaded from getResourcePath plus the 1-based variation number, and subclasses
 * tint that child through doSpecificCustomizations. changeToNext and changeToPrevious wrap the
 * index within 0 to variations-1, so from 2 with 3 variations next gives 0.
 */
using UnityEngine;

public class AppearanceCustomization : MonoBehaviour {

	private int index = 0;
	public bool isFemale = false;
	public int variations = 3;

	void Start () {
		
	}
	
	public void changeToNext(){
		index++;
		if (variations <= index) {
			index = 0;
		}
	    setCustomization(index, Singleton<Character>.Instance);
	}

	public void changeToPrevious(){
		index--;
		if (0 > index) {
			index = variations - 1;
		}
	    setCustomization(index, Singleton<Character>.Instance);
	}

	/// <summary>
	/// The index parameter shadows the field, so this call does not change what getCurrentIndex
	/// returns.
	/// </summary>
	public virtual void setCustomization(int index, Character character)
	{
		NGUITools.DestroyChildren (transform);
        // Resource names are 1-based: index 0 loads the path followed by "1".
        GameObject go = (GameObject) Instantiate (Resources.Load<GameObject> (getResourcePath () + (index+1)), this.transform);
		doSpecificCustomizations (go, character);
	}

	public virtual string getResourcePath(){
		throw new System.NotImplementedException ();
	}

	public int getCurrentIndex(){
		return index;
	}

	public virtual void doSpecificCustomizations(GameObject gameObject, Character character){
	}

	public virtual void doSpecificCustomizationsOnAllChildren(Character character){
		for (int i = 0; i < transform.childCount; i++) {
			doSpecificCustomizations (transform.GetChild (i).gameObject, character);
		}
	}
}
