/*
 * Passes a gender change on to every GenderSwitch under this object, inactive ones included, so
 * one call updates a whole hierarchy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GenderMainSwitch : GenderSwitch
{
    public override void applyMaleSpecific()
    {
        // The search also returns this object's own components first, so index 0 is removed to
        // keep this switch from calling itself again.
        List<GenderSwitch> genderSwitchList = this.transform.GetComponentsInChildren<GenderSwitch>(true).ToList<GenderSwitch>();
        genderSwitchList.RemoveAt(0);
        foreach (GenderSwitch genderSwitch in genderSwitchList)
            genderSwitch.applyMaleSpecific();
    }

    public override void applyFemaleSpecific()
    {
        List<GenderSwitch> genderSwitchList = this.transform.GetComponentsInChildren<GenderSwitch>(true).ToList<GenderSwitch>();
        genderSwitchList.RemoveAt(0);
        foreach (GenderSwitch genderSwitch in genderSwitchList)
            genderSwitch.applyFemaleSpecific();
    }
}
