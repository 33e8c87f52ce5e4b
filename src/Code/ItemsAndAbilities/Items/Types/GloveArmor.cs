/*
 * Glove armour with a base scalar of 1. Wearing it retextures both hand cloth meshes and shows the
 * prefab's front-of-hand sprites.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

public class GloveArmor : Item
{
    public GloveArmor()
    {
        this.PrimaryType = PrimaryType.GloveArmor;
    }

    public string LeftHandFrontPicture { get; set; }
    public string LeftHandBackPicture { get; set; }
    public string RightHandFrontPicture { get; set; }
    public string RightHandBackPicture { get; set; }

    public override float getBaseScalar()
    {
        return 1f;
    }

    public override void wear(CharacterAppearanceController cac)
    {
        base.wear(cac);

        var itemPrefab = GetPrefab(cac.character).GetComponent<ItemPrefab>();
        var color = Color.white;

        H.changeMaterialSoft(cac.leftHandClothMesh, color, itemPrefab.leftTexture, false);
        H.changeMaterialSoft(cac.rightHandClothMesh, color, itemPrefab.rightTexture, false);

        // The front sprites are switched on first and then get the prefab's left and right sprites
        // with a white colour, each on its own hand.
        cac.leftHandClothFrontSprite.gameObject.SetActive(true);
        cac.rightHandClothFrontSprite.gameObject.SetActive(true);

        cac.leftHandClothFrontSprite.sprite = itemPrefab.leftSprite;
        cac.rightHandClothFrontSprite.sprite = itemPrefab.rightSprite;

        cac.leftHandClothFrontSprite.color = color;
        cac.rightHandClothFrontSprite.color = color;
    }
}
