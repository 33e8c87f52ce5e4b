using UnityEngine;
using DarkTonic.MasterAudio;
using System;

/// <summary>
/// Character hand.
/// </summary>
public class CharacterHand : MonoBehaviour
{
    /// <summary>
    /// HandHeld instance in scene.
    /// </summary>
    [HideInInspector]
    public HandHeldInScene handheldInScene;

    /// <summary>
    /// Chooses between the left and right prefab names. Every value other than Left uses the right
    /// prefab.
    /// </summary>
    public HeldInHand inHand;

    /// <summary>
    /// Receives a second copy of each hand-held, parented apart from the hand.
    /// </summary>
    public Transform detachedTransform;

    public GameObject QualityFx;

    /// <summary>
    /// Captured in equipHandHeld and read later by the delayed SetQualityFx call.
    /// </summary>
    private ItemQuality lowestQuality;

    /// <summary>
    /// Gets the prefabstring from handheld, this is actually loaded not permanentently in the disk.
    /// </summary>
    /// <returns>The prefabstring from handheld.</returns>
    /// <param name="handHeld">Hand held.</param>
    private string getPrefabstringFromHandheld(HandHeld handHeld)
    {
        string prefab = "ItemPrefabs/HandHeld/"; 
        switch (inHand)
        {
            case HeldInHand.Left:
                return prefab + handHeld.getPrefabNameLeft();
            default:
                return prefab + handHeld.getPrefabNameRight();
        }
    }

    /// <summary>
    /// Loads in the HH item in the inHand attribute char hand position(salt).
    /// </summary>
    /// <param name="handHeld">Hand held.</param>
    /// <param name="charact">Character whose equipment quality is used; the current character if null.</param>
    public void equipHandHeld(HandHeld handHeld, Character charact = null)
    {
        // first remove all past handhelds  
        NGUITools.DestroyChildren(transform);
        // Both parents are emptied first, including when the new item is null, so re-equipping
        // never leaves older copies behind.
        NGUITools.DestroyChildren(detachedTransform);

        //empty handslot, so return
        if (handHeld == null) return;

        // The Resources path is "ItemPrefabs/HandHeld/" plus the hand's prefab name. The same
        // prefab is instantiated once per parent, keeping its local transform.
        GameObject handHeldInSceneObject = Instantiate( Resources.Load(getPrefabstringFromHandheld(handHeld)) as GameObject, transform, false);
        GameObject detachedhandHeldInSceneObject = Instantiate( Resources.Load(getPrefabstringFromHandheld(handHeld)) as GameObject, detachedTransform, false);

        handheldInScene = handHeldInSceneObject.GetComponent<HandHeldInScene>();

        Rigidbody2D hhSceneRigidBody2D = handHeldInSceneObject.GetComponent<Rigidbody2D>();
        Rigidbody2D detachedRigidBody2D = detachedhandHeldInSceneObject.GetComponent<Rigidbody2D>();

        // Rigidbody2D is optional. When present, its mass is set to the item's Weight.
        if(hhSceneRigidBody2D != null)
            hhSceneRigidBody2D.mass = handHeld.Weight;
        
        if(detachedRigidBody2D != null)
            detachedRigidBody2D.mass = handHeld.Weight;

        if (charact == null)
        {
            charact = Singleton<Character>.Instance;
        }
        lowestQuality = charact.characterEquipment.GetLowestQuality();
        // The quality effect starts after a random delay of 0.8 to 1.2 seconds.
        Invoke("SetQualityFx", UnityEngine.Random.Range(0.8f, 1.2f));

    }

    private void SetQualityFx()
    {
        // Nothing happens when there is no QualityFx anchor or no FXManager.
        if (QualityFx != null && MonoSingleton<FXManager>.Instance != null)
        {
            GameObject FxObject = null;
            switch (lowestQuality) {
                // Basic quality shows no effect and plays no sound.
                case ItemQuality.Basic:
                    return;
                case ItemQuality.Improved:
                    FxObject = MonoSingleton<FXManager>.Instance.qualityFX1;
                    break;
                case ItemQuality.Superior:
                    FxObject = MonoSingleton<FXManager>.Instance.qualityFX2;
                    break;
                case ItemQuality.Pristine:
                    FxObject = MonoSingleton<FXManager>.Instance.qualityFX3;
                    break;
            }

            GameObject fxObjectInstantiate = Instantiate(FxObject, QualityFx.transform);
            ParticleSystem[] particleSystems = fxObjectInstantiate.GetComponentsInChildren<ParticleSystem>();

            // set correct transform position
            fxObjectInstantiate.transform.localPosition = new Vector3(0, 0, 0);
            MasterAudio.PlaySoundAndForget("quality_ignite");
        }
    }

    /// <summary>
    /// Stops the particle systems under QualityFx without destroying them.
    /// </summary>
    public void TurnOffQualityFx()
    {
        ParticleSystem[] variable = QualityFx.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in variable) {
            ps.Stop();
        }
    }

    /// <summary>
    /// Showing the hhItem or hiding it form the scene.
    /// </summary>
    /// <param name="showOrHide">If set to <c>true</c>
    /// item is shown else the item gets hidden.</param>
    public void showWeapon(bool showOrHide)
    {
        if (handheldInScene != null)
            handheldInScene.gameObject.SetActive(showOrHide);
    }

    public void showAlternativeView()
    {
        handheldInScene.showAlternativeView();
    }

    public void showOriginalView()
    {
        handheldInScene.showOriginalView();
    }
}
