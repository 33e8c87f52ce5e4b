using System;
using UnityEngine;

public class GenderChild : GenderSwitch
{
    public GameObject maleChild;
    public GameObject femaleChild;

    public override void applyMaleSpecific()
    {
        if ((UnityEngine.Object)this.maleChild != (UnityEngine.Object)null)
            this.maleChild.SetActive(true);
        if (!((UnityEngine.Object)this.femaleChild != (UnityEngine.Object)null))
            return;
        this.femaleChild.SetActive(false);
    }

    public override void applyFemaleSpecific()
    {
        if ((UnityEngine.Object)this.maleChild != (UnityEngine.Object)null)
            this.maleChild.SetActive(false);
        if (!((UnityEngine.Object)this.femaleChild != (UnityEngine.Object)null))
            return;
        this.femaleChild.SetActive(true);
    }
}
