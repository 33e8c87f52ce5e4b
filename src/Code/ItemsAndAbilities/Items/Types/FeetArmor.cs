/*
 * Foot armour with a base scalar of 1. After the base wear runs, it puts the prefab's left and
 * right textures on the matching foot cloth meshes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

public class FeetArmor : Item
{
    public FeetArmor()
    {
        this.PrimaryType = PrimaryType.FeetArmor;
    }

    public string FeetLeftPicture { get; set; }
    public string FeetRightPicture { get; set; }

    public override float getBaseScalar()
    {
        return 1f;
    }

    public override void wear(CharacterAppearanceController cac)
    {
        base.wear(cac);

        var itemPrefab = GetPrefab(cac.character).GetComponent<ItemPrefab>();
        var color = Color.white;

        // The flag is false here, as for gloves and back armour, whereas the chest meshes pass
        // true.
        H.changeMaterialSoft(cac.leftFootClothMesh, color, itemPrefab.leftTexture, false);
        H.changeMaterialSoft(cac.rightFootClothMesh, color, itemPrefab.rightTexture, false);
    }
}
