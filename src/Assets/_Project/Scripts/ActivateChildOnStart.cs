/*
 * On Start, sets the referenced object's active state to the active flag, if one is assigned.
 */
using UnityEngine;

public class ActivateChildOnStart : MonoBehaviour {
    public GameObject activateThis;
    public bool active = true;
    // Use this for initialization
    void Start () {
        if (activateThis != null) {
            activateThis.SetActive(active);
        }
    }
}
