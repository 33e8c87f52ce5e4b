/*
 * Ring item type whose GetItemBonusModifier always returns a fixed 3, like Necklace.
 */
using UnityEngine;

public class Ring : Item {

    public Ring()
        :base()
    {
        PrimaryType = PrimaryType.Ring;
    }

    public override CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat GetItemBonusModifier()
    {
        return 3f;
    }

}
