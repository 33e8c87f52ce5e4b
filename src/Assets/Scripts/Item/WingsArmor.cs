/*
 * Wings armor with base scalar 1. Wearing it runs the base wear logic first, then applies the
 * prefab's main texture to the wings mesh with white color.
 */
using UnityEngine;

public class WingsArmor : Item
{

    public WingsArmor()
    {
        PrimaryType = PrimaryType.WingsArmor;
    }

    public override float getBaseScalar()
    {
        return 1f;
    }

    public override void wear(CharacterAppearanceController cac)
    {
        base.wear(cac);
        ItemPrefab item = GetPrefab(cac.character).GetComponent<ItemPrefab>();
        Color tempColor = Color.white;
        H.changeMaterialSoft(cac.wingsMesh, tempColor, item.mainTexture, false);
    }
}
