/*
 * Base for gender variants; its apply and set hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

public class GenderSwitch : MonoBehaviour
{
    public virtual void applyMaleSpecific()
    {
    }

    public virtual void applyFemaleSpecific()
    {
    }

    public virtual void setMaleSpecific()
    {
    }

    public virtual void setFemaleSpecific()
    {
    }
}
