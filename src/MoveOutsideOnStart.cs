/*
 * On start, reparents the object to the ancestor jumpOutLevels steps above its parent; with 1, it
 * moves from its parent to its grandparent.
 */
using UnityEngine;

public class MoveOutsideOnStart : MonoBehaviour
{
    public int jumpOutLevels = 1;

    private void Start()
    {
        Transform parent = this.transform.parent;
        for (int index = 0; index < this.jumpOutLevels; ++index)
            parent = parent.parent;
        this.transform.parent = parent;
    }
}
