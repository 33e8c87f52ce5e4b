/*
 * Leg armor with base scalar 1. Wearing it runs the base wear logic first, then applies the
 * prefab's main texture to the leg cloth mesh with white color.
 */
using UnityEngine;

public class LegArmor : Item {

    public LegArmor()
    {
        PrimaryType = PrimaryType.LegArmor;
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
        H.changeMaterialSoft(cac.legsClothMesh, tempColor, item.mainTexture, false);
    }
}
