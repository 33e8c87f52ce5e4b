/*
 * Chest armour whose wear step retextures the left arm, right arm and torso cloth meshes from the
 * item's prefab, using a white colour.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ChestArmor : Item
{
    public ChestArmor()
    {
        this.PrimaryType = PrimaryType.ChestArmor;
    }

    public string ArmLeftPicture { get; set; }
    public string ArmRightPicture { get; set; }


    public override void LoadFromJson(JSONObject data, bool isShield = false)
    {
        // The isShield argument is ignored, and base loading is always passed false.
        base.LoadFromJson(data, false);
    }

    public override void wear(CharacterAppearanceController cac)
    {
        base.wear(cac);

        var itemPrefab = GetPrefab(cac.character).GetComponent<ItemPrefab>();
        var color = Color.white;

        // The left and right prefab textures go to the matching arm, and mainTexture goes to the
        // torso, all with the flag set to true.
        H.changeMaterialSoft(cac.leftArmClothMesh, color, itemPrefab.leftTexture, true);
        H.changeMaterialSoft(cac.rightArmClothMesh, color, itemPrefab.rightTexture, true);
        H.changeMaterialSoft(cac.torsoClothMesh, color, itemPrefab.mainTexture, true);
    }

}
