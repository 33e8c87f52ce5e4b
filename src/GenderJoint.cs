/*
 * Keeps one local position per gender. The set methods record the transform's current local
 * position into the matching field, and the apply methods move the transform back to that stored
 * position.
 */
using UnityEngine;

public class GenderJoint : GenderSwitch
{
    public Vector3 localMalePosition;
    public Vector3 localFemalePosition;

    public override void applyMaleSpecific()
    {
        this.transform.localPosition = this.localMalePosition;
    }

    public override void applyFemaleSpecific()
    {
        this.transform.localPosition = this.localFemalePosition;
    }

    public override void setMaleSpecific()
    {
        this.localMalePosition = this.transform.localPosition;
    }

    public override void setFemaleSpecific()
    {
        this.localFemalePosition = this.transform.localPosition;
    }
}
