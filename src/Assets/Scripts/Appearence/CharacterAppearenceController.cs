/*
 * Applies a character's looks to its rendered body. setup sets the gender-specific parts, skin
 * colour and face and hair customizations from the Character. Unless isStartingScene is set, it
 * then dresses armor, cosmetics and hand-held items from the character's equipment. Each armor
 * change method either hands this controller to the armor's wear method or, for an empty slot,
 * deactivates that slot's meshes; updateAppearanceForSlot routes a single slot to the matching
 * method. Hair, beard and head gear share visibility rules, so the head gear change can override
 * the beard state set just before it, and hiding toggles the mesh and sprite parents and records
 * the result in isHidden.
 */
using UnityEngine;

public class CharacterAppearanceController : MonoBehaviour
{
    public Character character;                               // referenze to the character class contains
    public GameObject meshes;                               // mesh parent group
    public GameObject[] spriteParents;                          // sprite parent group
    /// <summary>
    /// Set only by hidePlayer and showPlayer; CharacterIdleVariantController reads it to skip idle
    /// variants while the character is hidden.
    /// </summary>
    [HideInInspector]
    public bool isHidden = false;                               // inisible to non teammembers
    /// <summary>
    /// Polled every frame by Update; each change in its value is passed to showOrHidePlayer as the
    /// show flag.
    /// </summary>
    public bool setHidden;
    /// <summary>
    /// Value of setHidden at the last handled change; it starts false, so nothing happens until
    /// setHidden is first set to true.
    /// </summary>
    bool _lastSetHidden;

    /// <summary>
	/// The left hand.
	/// </summary>
	public CharacterHand leftHand;

    /// <summary>
    /// The right hand.
    /// </summary>
    public CharacterHand rightHand;

    /// <summary>
    /// The left arm.
    /// </summary>
    public SkinnedMeshRenderer leftArmClothMesh;

    /// <summary>
    /// The right arm.
    /// </summary>
    public SkinnedMeshRenderer rightArmClothMesh;

    /// <summary>
    /// The cloth torso.
    /// </summary>
    public SkinnedMeshRenderer torsoClothMesh;

    /// <summary>
    /// The drawn legs.
    /// </summary>
    public SkinnedMeshRenderer legsClothMesh;

    /// <summary>
    /// The left foot mesh
    /// </summary>
    public SkinnedMeshRenderer leftFootClothMesh;
    
    /// <summary>
    /// The right foot mesh
    /// </summary>
    public SkinnedMeshRenderer rightFootClothMesh;
    
    /// <summary>
    /// The left hand cloth mesh.
    /// </summary>
    public SkinnedMeshRenderer leftHandClothMesh;
    
    /// <summary>
    /// The right hand cloth mesh.
    /// </summary>
    public SkinnedMeshRenderer rightHandClothMesh;

    /// <summary>
    /// The left hand cloth front sprite.
    /// </summary>
    public SpriteRenderer leftHandClothFrontSprite;
    
    /// <summary>
    /// The right hand cloth front sprite.
    /// </summary>
    public SpriteRenderer rightHandClothFrontSprite;
    
    /// <summary>
    /// The head gear sprite.
    /// </summary>
    public SpriteRenderer headGearSprite;

    /// <summary>
    /// The wings mesh.
    /// </summary>
    public SkinnedMeshRenderer wingsMesh, capeMesh_male, capeMesh_female;

    /// <summary>
    /// The wings anchor.
    /// </summary>
    public GameObject wingsAnchor;

    /// <summary>
    /// The skin mesh renderers.
    /// </summary>
    public SkinnedMeshRenderer[] skinMeshRenderers;

    /// <summary>
    /// The skin sprites.
    /// </summary>
    public SpriteRenderer[] skinSprites;

    /// <summary>
    /// setup fills these only when both are assigned; if either is null, neither hand gets its
    /// actions.
    /// </summary>
    public HandHeldGUIElements leftHandCharacterActions;
    public HandHeldGUIElements rightHandCharacterActions;

    /// <summary>
    /// Every entry in each of these arrays gets setCustomization with the same chosen style index
    /// and the character.
    /// </summary>
    public AppearanceCustomization[] hairCustomizations;
    
    public AppearanceCustomization[] tattooCustomizations;

    public AppearanceCustomization[] beardCustomizations;

    public AppearanceCustomization[] faceComplexionCustomizations;
    
    public AppearanceCustomization[] faceEyesCustomizations;

    public AppearanceCustomization[] faceNoseCustomizations;
    
    public AppearanceCustomization[] faceLipsCustomizations;

    /// <summary>
    /// These receive the helmet cosmetic's ItemIndex only when head gear is actually shown.
    /// </summary>
    public AppearanceCustomization[] headGearCustomizations;

    /// <summary>
    /// configureHeadGearEquipped toggles the head gear and hair objects as opposites.
    /// </summary>
    public GameObject characterHeadGearObject;
    public GameObject characterHairObject;
    /// <summary>
    /// The tattoo and beard objects may be left unassigned; their change methods then return
    /// without doing anything.
    /// </summary>
    public GameObject characterTattooObject;
    public GameObject characterBeardObject;

    /// <summary>
    /// When set, setup applies only gender, skin and face and skips clothes, cosmetics and hand
    /// items.
    /// </summary>
    public bool isStartingScene;

    /// <summary>
    /// Expects a GenderMainSwitch on the same GameObject. The skin colour step also refreshes the
    /// face customizations with the new character before their style indexes are set below.
    /// </summary>
    public void setup(Character character) 
    {
        this.character = character;
        GenderMainSwitch genderSwitch = GetComponent<GenderMainSwitch>();
        if (character.IsFemale) 
        {
            genderSwitch.applyFemaleSpecific();
        } 
        else 
        {
            genderSwitch.applyMaleSpecific();
        }

        changeSkinColor(character.GetSkinColor());

        foreach (AppearanceCustomization ac in hairCustomizations)
        {
            ac.setCustomization(character.HairStyle, character);
        }
        
        foreach (AppearanceCustomization ac in faceComplexionCustomizations)
        {
            ac.setCustomization(character.FaceComplexion, character);
        }
        
        foreach (AppearanceCustomization ac in faceEyesCustomizations)
        {
            ac.setCustomization(character.FaceEyes, character);
        }
        
        foreach (AppearanceCustomization ac in faceNoseCustomizations)
        {
            ac.setCustomization(character.FaceNose, character);
        }

        foreach (AppearanceCustomization ac in faceLipsCustomizations)
        {
            ac.setCustomization(character.FaceLips, character);
        }

        if(!isStartingScene)
            setupClothesAndHHItems();

        // Hand items are cast to HandHeld, so an empty or non hand-held slot passes null.
        if (leftHandCharacterActions != null && rightHandCharacterActions != null)
        {
            leftHandCharacterActions.setHandHeldActions(character.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft) as HandHeld, character);
            rightHandCharacterActions.setHandHeldActions(character.characterEquipment.GetEquipedItem(ItemSlotType.HandRight) as HandHeld, character);
        }
    }

    /// <summary>
    /// Hair is shown exactly when head gear is not. The beard is touched only when head gear is
    /// shown, a helmet cosmetic is equipped or HideHelmet is set; it is then shown only if head
    /// gear is hidden and a beard is equipped. Example: helmet and beard equipped with HideHelmet
    /// true gives false here, so hair and beard both show.
    /// </summary>
    private void configureHeadGearEquipped(bool hasHeadGearEquipped) 
    {
        H.print("configureHeadGearEquipped: "+hasHeadGearEquipped);
        characterHeadGearObject.SetActive(hasHeadGearEquipped);
        characterHairObject.SetActive(!hasHeadGearEquipped);

        if (hasHeadGearEquipped || character.characterEquipment.HasEquipedCosmeticItemType(CosmeticType.Helmet) || character.HideHelmet)
            characterBeardObject.SetActive(!hasHeadGearEquipped && character.characterEquipment.HasEquipedCosmeticItemType(CosmeticType.Beard));
    }

    /// <summary>
    /// The beard is set before head gear, so configureHeadGearEquipped has the final say over beard
    /// visibility. Each hand receives the raw slot item, and changeHandItem casts it to HandHeld.
    /// </summary>
    private void setupClothesAndHHItems()
    {
        changeHairCosmeticItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.HairStyle));
        changeTattooCosmeticItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.FaceTattoos));
        changeBeardCosmeticItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Beard));

        changeBackItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Back) as BackArmor);
        changeChestItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Body) as ChestArmor);
        changeGlovesItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Glove) as GloveArmor);
        changeFeetItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Feet) as FeetArmor);
        changeLegsItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Legs) as LegArmor);
        changeWingsItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Wings));
        changeHeadGear(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet));

        changeHandItem(leftHand, character.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft), character);
        changeHandItem(rightHand, character.characterEquipment.GetEquipedItem(ItemSlotType.HandRight), character);
    }

    public void updateAppearance()
    {
        setupClothesAndHHItems();
    }

    public void updateAppearanceForCosmeticSlot(CosmeticSlot cosmeticSlot)
    {
    }

    /// <summary>
    /// Refreshes one equipment slot; slots without a case change nothing.
    /// </summary>
    public void updateAppearanceForSlot(ItemSlotType itemSlotType)
    {
        switch(itemSlotType)
        {
            case ItemSlotType.Body:
                changeChestItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Body) as ChestArmor);
            break;
            case ItemSlotType.Legs:
                changeLegsItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Legs) as LegArmor); 
            break;
            case ItemSlotType.Feet:
                changeFeetItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Feet) as FeetArmor);
            break;
            case ItemSlotType.HandLeft:
                changeHandItem(leftHand, character.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft), character);   
            break;
            case ItemSlotType.HandRight:
                changeHandItem(rightHand, character.characterEquipment.GetEquipedItem(ItemSlotType.HandRight), character);
            break;
            case ItemSlotType.Back:
                changeBackItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Back) as BackArmor);
            break;
            case ItemSlotType.Glove:
                changeGlovesItem(character.characterEquipment.GetEquipedItem(ItemSlotType.Glove) as GloveArmor);
            break;
            default:
            break;
        }
    }

    void Update()
    {
        // Reacts only to a change, so the show or hide work runs once per toggle rather than every
        // frame.
        if(_lastSetHidden != setHidden)
        {
            showOrHidePlayer(setHidden);
            _lastSetHidden = setHidden;
        }
    }

    public void setPlayerHidden()
    {
        if (setHidden)
        {
            showPlayer();
        }
        else
        {
            hidePlayer();
        }
    }

    /// <summary>
    /// Changes the colour of the skin.
    /// </summary>
    /// <param name='color'>
    /// Skin color.
    /// </param>
    public void changeSkinColor(Color color)
    {
        // Sprites get the colour directly, and skinned meshes get it through H.changeMaterialSoft.
        // The face part loops then re-run each customization's specific changes with the
        // character, so the face parts follow the new look.
        foreach (SpriteRenderer spriteR in skinSprites)
        {
            spriteR.color = color;
        }
        foreach (SkinnedMeshRenderer skinnedMeshR in skinMeshRenderers)
        {
            H.changeMaterialSoft(skinnedMeshR, color);
        }

        // change all faceparts colors

        foreach (AppearanceCustomization ac in faceComplexionCustomizations)
        {
            ac.doSpecificCustomizationsOnAllChildren(character);
        }
        
        foreach (AppearanceCustomization ac in faceEyesCustomizations)
        {
            ac.doSpecificCustomizationsOnAllChildren(character);
        }
        
        foreach (AppearanceCustomization ac in faceNoseCustomizations)
        {
            ac.doSpecificCustomizationsOnAllChildren(character);
        }

        foreach (AppearanceCustomization ac in faceLipsCustomizations)
        {
            ac.doSpecificCustomizationsOnAllChildren(character);
        }
    }

    /// <summary>
    /// Re-runs the specific changes of every hair customization using the character.
    /// </summary>
    public void changeHairColor(Color color)
    {
        foreach (AppearanceCustomization ac in hairCustomizations)
        {
            ac.doSpecificCustomizationsOnAllChildren(character);
        }
    }
    
    public void changeEyeColor(Color color)
    {
        foreach (AppearanceCustomization ac in faceEyesCustomizations)
        {
            ac.doSpecificCustomizationsOnAllChildren(character);
        }
    }

    /// <summary>
    /// Non-null armor applies itself through wear with this controller; null hides the torso mesh
    /// and both arm cloth meshes.
    /// </summary>
    public void changeChestItem(ChestArmor chestArmor)
    {
        if (chestArmor != null)
        {
            chestArmor.wear(this);
        }
        else
        {
            torsoClothMesh.gameObject.SetActive(false);
            leftArmClothMesh.gameObject.SetActive(false);
            rightArmClothMesh.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Null gloves hide both hand cloth meshes and both front sprites.
    /// </summary>
    public void changeGlovesItem(GloveArmor glovesArmor)
    {
        if (glovesArmor != null)
        {
            glovesArmor.wear(this);
        }
        else
        {
            leftHandClothMesh.gameObject.SetActive(false);
            rightHandClothMesh.gameObject.SetActive(false);
            leftHandClothFrontSprite.gameObject.SetActive(false);
            rightHandClothFrontSprite.gameObject.SetActive(false);
        }
    }

    public void changeLegsItem(LegArmor legsArmor)
    {
        if (legsArmor != null)
        {
            legsArmor.wear(this);
        }
        else
        {
            legsClothMesh.gameObject.SetActive(false);
        }
    }

    public void changeWingsItem(CosmeticItem wingsItem)
    {
        // CosmeticId.none counts as nothing equipped, the same as null. An equipped item's icon
        // texture is applied to the wings mesh with a white tint.
        if(wingsItem != null && wingsItem.Id != CosmeticId.none)
        {
            Color wingsColor = Color.white;
            H.changeMaterialSoft(wingsMesh, wingsColor, wingsItem.GetIconTexture());
        }
        else
        {
            wingsMesh.gameObject.SetActive(false);
        }
    }

    public void changeHairCosmeticItem(CosmeticItem hairItem)
    {
        // With no hair cosmetic, the customizations fall back to the character's own HairStyle.
        bool hasItemEquiped = (hairItem != null && hairItem.Id != CosmeticId.none);

        if(hasItemEquiped)
        {
            foreach (AppearanceCustomization ac in hairCustomizations)
            {
                ac.setCustomization((int)hairItem.ItemIndex, character);
            }
        }
        else
        {
            foreach (AppearanceCustomization ac in hairCustomizations)
            {
                ac.setCustomization(character.HairStyle, character);
            }
        }        
    }

    public void changeTattooCosmeticItem(CosmeticItem tattooItem)
    {
        if(characterTattooObject == null) return;

        // The tattoo object is shown with the item's index applied; for null or none it is hidden.
        if(tattooItem != null && tattooItem.Id != CosmeticId.none)
        {
            characterTattooObject.SetActive(true);
            foreach (AppearanceCustomization ac in tattooCustomizations)
            {
                ac.setCustomization((int)tattooItem.ItemIndex, character);
            }
        }
        else
        {
            characterTattooObject.SetActive(false);
        }        
    }

    public void changeBeardCosmeticItem(CosmeticItem beardItem)
    {
        if(characterBeardObject == null) return;

        bool hasItemEquiped = (beardItem != null && beardItem.Id != CosmeticId.none);

        // Visibility is set here unless a beard is equipped while a helmet cosmetic is also
        // equipped; in that case configureHeadGearEquipped decides. The index is applied whenever
        // a beard is equipped, even if the beard stays hidden.
        if(!hasItemEquiped || !character.characterEquipment.HasEquipedCosmeticItemType(CosmeticType.Helmet))
        {
            characterBeardObject.SetActive(hasItemEquiped);
        }

        if(hasItemEquiped)
        {
            foreach (AppearanceCustomization ac in beardCustomizations)
            {
                ac.setCustomization((int)beardItem.ItemIndex, character);
            }
        }
    }

    public void changeHeadGear(CosmeticItem headGear)
    {
        bool hasItemEquiped = (headGear != null && headGear.Id != CosmeticId.none);
        
        // HideHelmet treats an equipped helmet as absent, so hair shows and the helmet index is
        // not applied.
        if(character.HideHelmet)
            hasItemEquiped = false;
        
        configureHeadGearEquipped(hasItemEquiped);

        if(hasItemEquiped)
        {
            foreach (AppearanceCustomization ac in headGearCustomizations)
            {
                ac.setCustomization((int)headGear.ItemIndex, character);
            }
        }
    }

    /// <summary>
    /// cGear must not be null, since its Type is read; types without a case are ignored.
    /// </summary>
    public void changeCosmeticGear(CosmeticItem cGear)
    {
        switch(cGear.Type)
        {
            case CosmeticType.Wings:
                changeWingsItem(cGear);
                break;
            case CosmeticType.Helmet:
                changeHeadGear(cGear);
                break;
            case CosmeticType.HairStyle:
                changeHairCosmeticItem(cGear);
                break;
            case CosmeticType.FaceTattoos:
                changeTattooCosmeticItem(cGear);
                break;
            case CosmeticType.Beard:
                changeBeardCosmeticItem(cGear);
                break;
        }
    }

    public void resetCosmeticsGear()
    {
        // Clears the temporary preview colour first, then re-applies every equipped cosmetic.
        // Unlike setupClothesAndHHItems, head gear runs before the beard here, so the beard method
        // decides beard visibility.
        character.tmpPreviewColor = null;

        changeWingsItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Wings));
        changeHeadGear(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet));
        changeHairCosmeticItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.HairStyle));
        changeBeardCosmeticItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Beard));
        changeTattooCosmeticItem(character.characterEquipment.GetEquipedCosmeticItem(CosmeticType.FaceTattoos));
    }

    public void changeFeetItem(FeetArmor feetArmor)
    {
        if (feetArmor != null)
        {
            feetArmor.wear(this);
        }
        else
        {
            leftFootClothMesh.gameObject.SetActive(false);
            rightFootClothMesh.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Null back armor hides both the male and the female cape mesh.
    /// </summary>
    public void changeBackItem(BackArmor backArmor)
    {
        if (backArmor == null)
        {
            capeMesh_male.gameObject.SetActive(false);
            capeMesh_female.gameObject.SetActive(false);
        }
        else
        {
            backArmor.wear(this);
        }
    }

    /// <summary>
    /// A null item, or one that is not a HandHeld, reaches equipHandHeld as null, and the hand is
    /// then just cleared. If charact is null, CharacterHand uses the Character singleton's
    /// equipment.
    /// </summary>
    public void changeHandItem(CharacterHand hand, Item item, Character charact = null)
    {
        hand.equipHandHeld(item as HandHeld, charact);
    }

    /// <summary>
    /// Both shield views act on the left hand's in-scene handheld, which must exist.
    /// </summary>
    public void swapToShieldFront()
    {
        leftHand.showAlternativeView();
    }

    public void swapToShieldBack()
    {
        leftHand.showOriginalView();
    }

    /// <summary>
    /// hidePlayer and showPlayer mirror each other: each sets isHidden and toggles the mesh parent
    /// and every sprite parent.
    /// </summary>
    public void hidePlayer()
    {
        isHidden = true;
        meshes.SetActive(false);

        foreach (GameObject spriteParent in spriteParents)
        {
            spriteParent.SetActive(false);
        }
    }

    public void showPlayer()
    {
        isHidden = false;
        meshes.SetActive(true);

        foreach (GameObject spriteParent in spriteParents)
        {
            spriteParent.SetActive(true);
        }
    }

    public void showOrHidePlayer(bool show)
    {
        if (show)
        {
            showPlayer();
        }
        else
        {
            hidePlayer();
        }
    }

    /// <summary>
    /// Needs an Animator on this GameObject; the flag goes into its WeaponsEquipped parameter.
    /// </summary>
    public void showOrHideWeapons(bool show)
    {
        Animator anim = transform.GetComponent<Animator>();
        anim.SetBool("WeaponsEquipped", show);
    }
}
