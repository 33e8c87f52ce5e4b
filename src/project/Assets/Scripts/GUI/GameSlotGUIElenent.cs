/*
 * Shows one save slot on the start screen, either filled from a ProfileBasicData or empty. It
 * passes presses and long presses to StartScreenController with itself as the argument.
 * setProfileData and setEmptySlot switch the same child objects in opposite ways and set isEmpty,
 * so the controller can tell the slot's state. profileID is assigned only when a slot is filled.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Globalization;

public class GameSlotGUIElenent : MonoBehaviour {
	public UISprite backsprite;
	public UI2DSprite emptySlotSprite;
	public UITexture profileTexture;
	public UILabel emptySlotLabel;
	public UILabel nameLabel;
	public UILabel lvlLabel;
	public UISprite skullSprite;
	[HideInInspector]
	public bool isEmpty;
	[HideInInspector]
	public string profileID;
	[HideInInspector]
	public StartScreenController controller;
	void Start () {
	}

	public void slotLongPress()
	{
		controller.slotLongClicked(this);
	}

	public void slotPressed()
	{
		controller.slotClicked(this);
	}

	public void setProfileData(ProfileBasicData profileBasicData, Color color)
	{
		// ToTitleCase capitalizes the first letter of each word of the lineage's enum name in the
		// current culture. It leaves words that are already all upper case unchanged.
		nameLabel.text = profileBasicData.playerName + " of " + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(profileBasicData.lineage.ToString()) ;
		lvlLabel.text = "LVL " + profileBasicData.lvl;
		backsprite.color = color;
		emptySlotSprite.gameObject.SetActive(false);
		emptySlotLabel.gameObject.SetActive(false);
		profileTexture.gameObject.SetActive(true);
		nameLabel.gameObject.SetActive(true);
		lvlLabel.gameObject.SetActive(true);

		byte[] bytes = ObscuredPrefs.GetByteArray(profileBasicData.profileID + "pic");
		H.print("read bytes for profile " + profileBasicData.profileID + ": " + bytes.Length);
		if(ObscuredPrefs.HasKey(profileBasicData.profileID + "pic")){
			// The stored picture is loaded as raw 256x256 ARGB32 pixels at 4 bytes each, so it
			// must supply 262144 bytes. Apply then uploads the pixels so the UITexture can draw
			// them.
			Texture2D texture = new Texture2D(256,256,TextureFormat.ARGB32,false);
			texture.LoadRawTextureData(bytes);
			texture.Apply ();
			profileTexture.mainTexture = texture;
		}else{
			profileTexture.gameObject.SetActive(false);
			emptySlotSprite.gameObject.SetActive(true);
		}

		// A skull is shown once the game is finished or the profile has been reset at least once.
		// The sprite name embeds the index that H.GetSkullIndex returns.
		if(profileBasicData.finishedGame || profileBasicData.ResetCount > 0){
			skullSprite.gameObject.SetActive(true);
			skullSprite.spriteName = string.Format("ng+_{0}_small",H.GetSkullIndex(profileBasicData.ResetCount,profileBasicData.finishedGame));

		}else{
			skullSprite.gameObject.SetActive(false);
		}

		isEmpty = false;
		this.profileID = profileBasicData.profileID;
	}

	public void setEmptySlot(Color color)
	{
		backsprite.color = color;
		if(profileTexture != null)profileTexture.gameObject.SetActive(false);
		nameLabel.gameObject.SetActive(false);
		lvlLabel.gameObject.SetActive(false);
		emptySlotSprite.gameObject.SetActive(true);
		emptySlotLabel.gameObject.SetActive(true);
		isEmpty = true;
	}
}
