/*
 * Base class for effects that last a number of turns, run as coroutines on creatureController.
 * effectStart runs when the effect is added, effectEnhance runs when the same type is added again,
 * and effectTick runs each turn. effectTick sets effectEnded, which tells the manager to remove
 * the effect. The helpers forward turn counts to the over-time UI and do nothing when no manager
 * is set.
 */
using System.Collections;
using UnityEngine;

public class OverTurnsEffect
{
    public CreatureController creatureController;

    /// <summary>
    /// Read by OverTurnsEffectManager right after effectTick finishes; true means the effect is
    /// removed from the target's dots.
    /// </summary>
    public bool effectEnded;

    /// <summary>
    /// Optional. Each UI helper below checks it for null first.
    /// </summary>
    public OverTimeElemntsManager overTimeElementsManager;

    /// <summary>
    /// Key the over-time UI uses to find this effect's element.
    /// </summary>
    public AbilityId ability;

    /// <summary>
    /// The default coroutines wait one frame and finish without changing anything.
    /// </summary>
    public virtual IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        yield return null;
        yield break;
    }

    public virtual IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        yield return null;
        yield break;
    }

    public virtual IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        yield return null;
        yield break;
    }

    public virtual IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        yield return null;
        yield break;
    }

    /// <summary>
    /// Same as startOteElement, but also passes an armor reduction text to the UI.
    /// </summary>
    public void startOteElementFracture(int turnsLeft, string armorReduction)
    {
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.insertFracture(ability, turnsLeft,armorReduction);
        }
    }

    public void startOteElement(int turnsLeft)
    {
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.insert(ability, turnsLeft);
        }
    }

    public void updateOteElement(int turnsLeft)
    {
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.turn(ability, turnsLeft);
        }
    }

    public void endOteElement()
    {
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.removeElement(ability);
        }
    }
}
