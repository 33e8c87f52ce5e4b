/*
 * Prepares an item's display object for icon capture. Item data is copied in, the textured
 * renderers and side sprites are filled or hidden, a screen recorder on the main camera is asked
 * to capture the object, and the resulting sprite is loaded back into the icon child. The texture
 * group and the icon child are shown one at a time. The icon and prefab paths are built from the
 * item type and the GameObject name, so the name must be set before either path is used.
 * ItemPrefabData holds the serializable fields that feed this object and builds a blueprint name
 * from type and gender.
 */
using UnityEngine;
using System;
using System.Collections;



#region Type ItemPrefab
public class ItemPrefab : MonoBehaviour {
	
	/// <summary>
	/// Item category; its name is the folder segment in both the icon path and the prefab path.
	/// </summary>
	public PrimaryType type;
	
	/// <summary>
	/// A null texture here makes resetEmptyTexturesAndSprites hide the matching renderer's object.
	/// </summary>
	public Texture2D mainTexture;
	public Texture2D leftTexture;
	public Texture2D rightTexture;
	
	public Sprite leftSprite;
	public Sprite rightSprite;
	
	public Renderer mainRenderer;
	public Renderer leftRenderer; 
	public Renderer rightRenderer; 
	
	public SpriteRenderer leftSpriteRenderer;
	public SpriteRenderer rightSpriteRenderer;
	
	/// <summary>
	/// Parent of every textured renderer and sprite; it is always toggled opposite to icon.
	/// </summary>
	public GameObject texturesAndSprites;
	public GameObject icon;

	// Use this for initialization
	void Start () {
	
	}
	

	public void enableIcon()
	{
		texturesAndSprites.SetActive(false);
		icon.SetActive (true);
	}
	
	public void enableTexturesAndSprites()
	{
		texturesAndSprites.SetActive(true);
		icon.SetActive (false);
	}
	
	public void resetEmptyTexturesAndSprites()
	{
		// This only deactivates. A part hidden by an earlier call stays hidden after its texture
		// is assigned, because nothing here or in loadTexturesAndSprites reactivates the
		// individual renderer objects.
		if (mainRenderer != null && mainTexture == null)
			mainRenderer.gameObject.SetActive(false);
		
		if (leftRenderer != null && leftTexture == null)
			leftRenderer.gameObject.SetActive(false);
		
		if (rightRenderer != null && rightTexture == null)
			rightRenderer.gameObject.SetActive(false);
		
		if (leftSpriteRenderer != null && leftSprite == null)
			leftSpriteRenderer.gameObject.SetActive(false);
		
		if (rightSpriteRenderer != null && rightSprite == null)
			rightSpriteRenderer.gameObject.SetActive(false);
	}
	
	public void loadTexturesAndSprites()
	{
		
		// The root is activated first and the empty slots are hidden next, so only slots that have
		// content remain visible when they are filled below.
		enableTexturesAndSprites ();
		resetEmptyTexturesAndSprites();
		
		if (mainRenderer != null && mainTexture != null) 
			H.changeMaterialSoft(mainRenderer,mainTexture,false);
		
		if(leftRenderer != null && leftTexture != null)
			H.changeMaterialSoft(leftRenderer,leftTexture,false);
		
		if(rightRenderer != null && rightTexture != null)
			H.changeMaterialSoft(rightRenderer,rightTexture,false);
		
		if(leftSpriteRenderer != null && leftSprite != null)
			leftSpriteRenderer.sprite = leftSprite;;
		
		if(rightSpriteRenderer != null && rightSprite != null)
			rightSpriteRenderer.sprite = rightSprite;
		
	}
	
	public IEnumerator createIcon()
	{
		// Needs a ScreenRecorder component on the main camera; the coroutine waits until
		// saveItemPrefab finishes with this object.
		ScreenRecorder screenRecorder = Camera.main.gameObject.GetComponent<ScreenRecorder>();
		yield return StartCoroutine ( screenRecorder.saveItemPrefab ( this ) );
	}

	public SpriteRenderer getIconSpriteRenderer()
	{
		return icon.GetComponent<SpriteRenderer>();
	}

	public string getIconPath ()
	{
		// This path is relative to a Resources folder and has no extension, as Resources.Load
		// expects; for example, type Ring and name Gold give ItemIcons/Ring/Gold.
		return "ItemIcons/"+ type.ToString () + "/" + this.gameObject.name;
	}

	public string getPrefabPath()
	{
		// This is a project asset path with the .prefab extension, so it is not usable with
		// Resources.Load.
		return "Assets/Resources/ItemPrefabs/" + type.ToString () + "/" + this.gameObject.name + ".prefab";
	}

	public IEnumerator createIconAndSavePrefab()
	{

		yield return StartCoroutine (createIcon ());

		// The texture group is hidden and the icon child is shown before the captured sprite is
		// assigned to it.
		enableIcon ();

		yield return null;
		
		// Loads the icon by the same type and name path that getIconPath builds, one frame after
		// the capture coroutine has finished.
		getIconSpriteRenderer ().sprite= Resources.Load<Sprite> (getIconPath ());
		
		yield return null;
		yield return null;
	}

	public void loadFromItemPrefabData (ItemPrefabData itemPrefabData)
	{
		type = itemPrefabData.type;
		mainTexture = itemPrefabData.mainTexture;
		leftTexture = itemPrefabData.leftTexture;
		rightTexture = itemPrefabData.rightTexture;
		leftSprite = itemPrefabData.leftSprite;
		rightSprite = itemPrefabData.rightSprite;
		// This sets the GameObject name, which getIconPath and getPrefabPath both read.
		name = itemPrefabData.name;
	}
	
}
#endregion


/// <summary>
/// Plain serializable data for one item display; ItemPrefab.loadFromItemPrefabData copies every
/// field except gender.
/// </summary>
[Serializable]
public class ItemPrefabData {

	public enum Gender{ None, Male, Female };

	public string 						name;
	public PrimaryType 					type;
	public Gender 						gender;
	public Texture2D			 		mainTexture;
	public Texture2D					leftTexture;
	public Texture2D					rightTexture;
	public Sprite 						leftSprite;
	public Sprite 						rightSprite;
	/// <summary>
	/// Empty hook; the glove subclass overrides it and calls this base first.
	/// </summary>
	public virtual void popuplateItemPrefab(ItemPrefab itemPrefab)
	{
	}

	public string getBlueprintName()
	{
		// For example, ChestArmor with Female gives Blueprint_ChestArmor_f, while Gender.None
		// gives Blueprint_ChestArmor_ with a trailing underscore.
		return "Blueprint_" + type.ToString () + "_" + getGenderSuffix();
	}

	public string getGenderSuffix()
	{
		if (gender == Gender.Female) 
			return "f";
		else if (gender == Gender.Male)
			return "m";
		else
			return string.Empty;
	}
}



public class ItemPrefabDataChestArmor: MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}



public class ItemPrefabDataFeetArmor: MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

public class ItemPrefabDataGloveArmor: ItemPrefabData
{
	public override void popuplateItemPrefab(ItemPrefab itemPrefab)
	{
		base.popuplateItemPrefab (itemPrefab);

	}
}



public class ItemPrefabDataHandHeld: MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

public class ItemPrefabDataLegArmor: MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
