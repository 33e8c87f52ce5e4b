/*
 * Back-slot armour that may only be a cape or wings. The constructor rejects any other secondary
 * type, and SetIsWings switches only between those two. Wearing it applies the prefab's main
 * texture to the cape mesh for the character's gender and hides the other gender's mesh.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

public class BackArmor : Item
{

    public BackArmor(SecondaryItemType secondaryItemType)
    {
        // Any other SecondaryItemType throws a UnityException, so a BackArmor never holds a third
        // type.
        if (secondaryItemType != SecondaryItemType.Cape && secondaryItemType != SecondaryItemType.Wings)
        {
            throw new UnityException("Wrong itemtype for BackArmor");
        }

        
        this.SecondaryItemType = secondaryItemType;
        this.PrimaryType = PrimaryType.BackArmor;
    }

    public override ObscuredFloat GetItemBonusModifier()
    {
        return 3f;
    }

    public bool GetIsWings()
    {
        if (this.SecondaryItemType == SecondaryItemType.Wings)
            return true;
        return false;
    }

    public override float getBaseScalar()
    {
        return 2f;
    }

    public void SetIsWings(bool isWings)
    {
        if (isWings)
        {
            this.SecondaryItemType = SecondaryItemType.Wings;
        }
        else
        {
            this.SecondaryItemType = SecondaryItemType.Cape;
        }
    }

    public override void wear(CharacterAppearanceController cac)
    {
        base.wear(cac);
        var itemPrefab = GetPrefab(cac.character).GetComponent<ItemPrefab>();
        var color = Color.white;

        SkinnedMeshRenderer correctMesh = null;
        // Only the unused gender's cape mesh is deactivated here. The chosen mesh is then
        // retextured with a white colour.
        if (cac.character.IsFemale)
        {
            cac.capeMesh_male.gameObject.SetActive(false);
            correctMesh = cac.capeMesh_female;
        }
        else
        {
            cac.capeMesh_female.gameObject.SetActive(false);
            correctMesh = cac.capeMesh_male;
        }

        H.changeMaterialSoft(correctMesh, color, itemPrefab.mainTexture, false);


    }
}
