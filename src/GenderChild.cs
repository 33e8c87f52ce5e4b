/*
 * Swaps between two child objects by gender: the male variant shows maleChild and hides
 * femaleChild, the female variant does the reverse, and either reference may be left unset.
 */
using System;
using UnityEngine;

public class GenderChild : GenderSwitch
{
    public GameObject maleChild;
    public GameObject femaleChild;

    public override void applyMaleSpecific()
    {
        if (this.maleChild != null)
            this.maleChild.SetActive(true);
        if (this.femaleChild == null)
            return;
        this.femaleChild.SetActive(false);
    }

    public override void applyFemaleSpecific()
    {
        if (this.maleChild != null)
            this.maleChild.SetActive(false);
        if (this.femaleChild == null)
            return;
        this.femaleChild.SetActive(true);
    }
}
