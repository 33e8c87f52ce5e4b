/*
 * Necklace item type whose GetItemBonusModifier always returns a fixed value of 3.
 */
using UnityEngine;

public class Necklace : Item {

    public Necklace()
    {
        PrimaryType = PrimaryType.Necklace;
    }

    public override CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat GetItemBonusModifier()
    {
        return 3f;
    }
}
