/*
 * Base component for anything in an area the player can enter, leave or interact with. Awake
 * registers it with AreaManager under its WorldObjectId, and OnDestroy unregisters it. AreaManager
 * calls the virtual hooks and uses the overlay name, overlay type and button check to drive the
 * HUD. Subclasses override the hooks; SetUpIcon attaches a floating marker prefab as a child.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AreaInteractable : MonoBehaviour {

    public WorldObjectId id;
    public bool IsDynamic = false;
    public List<GameObject> BattleBackgrounds;

    [Header("Only use this for non-dialog requirments")]
    public DialogRequirement requirment;

    private void Awake() {
        // Objects left at None are never registered, so many of them can coexist; duplicate ids
        // are rejected by AreaManager.RegisterArea.
        if (id != WorldObjectId.None) {
            MonoSingleton<AreaManager>.Instance.RegisterArea(this);
        }
        // Awake is private, so subclasses add their own startup work through OnAwake.
        OnAwake();
    }

    protected virtual void OnAwake() { }

    public virtual void OnInteract(Action OnInteractionFinished = null) {

    }

    public virtual string GetOverlayName() {
        return name;
    }

    public virtual OverlayType GetOverlayType() {
        return OverlayType.Talk;
    }

    public virtual void OnMoveOn() {
    }

    public virtual void OnEnter() {
    }

    public virtual void OnExit() {
    }

    public virtual bool ShowInteractionButton() {
        // By default the button shows only while the required active quest check passes.
        if (!requirment.IsActiveRequiredQuestActive()) {
            return false;
        }
        return true;
    }

    private void OnDestroy() {
        // The manager may already be gone during scene teardown, hence the instance check.
        if (id != WorldObjectId.None && MonoSingleton<AreaManager>.Instance != null) {
            MonoSingleton<AreaManager>.Instance.UnRegisterArea(this);
        }
    }



    /// <summary>
    /// Loads the marker prefab by its Resources name, places it at this object and parents it here.
    /// </summary>
    public void SetUpIcon(FloatingIconType iconType) {
        GameObject gameObject = null;
        switch (iconType) {
            case FloatingIconType.Heal:
                gameObject = Instantiate(Resources.Load<GameObject>("HealMark"));
                break;
            case FloatingIconType.Potion:
                gameObject = Instantiate(Resources.Load<GameObject>("PotionShopMark"));
                break;
            case FloatingIconType.Weapon:
                gameObject = Instantiate(Resources.Load<GameObject>("ArmorWeaponShopMark"));
                break;
            case FloatingIconType.Reset:
                gameObject = Instantiate(Resources.Load<GameObject>("ResetMark"));
                break;
            case FloatingIconType.Anvil:
                gameObject = Instantiate(Resources.Load<GameObject>("AnvilShopMark"));
                break;
            default:
                break;
        }
        gameObject.transform.position = transform.position;
        gameObject.transform.parent = transform;
        gameObject.transform.position += new Vector3(0,0,0);

        switch (iconType) {
            case FloatingIconType.Anvil:
                // The anvil marker is scaled to 0.3; every other marker uses 0.62.
                gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                break;
            default:
                //All others
                gameObject.transform.localScale = new Vector3(0.62f, 0.62f, 0.62f);
                break;
        }
    }
}
