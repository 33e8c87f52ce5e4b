/*
 * Usable item type whose constructor copies whatever Name holds at that moment into Prefab.
 */
using UnityEngine;

public class UsableItem : Item {

    public UsableItem()
    {
        PrimaryType = PrimaryType.UsableItem;
        Prefab = Name;
    }
}
