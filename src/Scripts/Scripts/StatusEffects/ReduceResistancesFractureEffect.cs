/*
 * Applies a stacking fracture reduction to each listed resistance type for a set number of turns,
 * showing the reduction on the turn counter element. Each reapplication reduces the fracture
 * offset again without adding turns, and when the turns run out the end step sets every listed
 * type's fracture offset back to 0, removing all stacks at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// changes the value property by a given amount and adds itself to the list in creatureController
// after the timer runs out, the value returns to its original value and removes itself from the list
public class ReduceResistancesFractureEffect : OverTurnsEffect
{
    public ObscuredInt reduceBy;
    public List<DamageType> resistances;
    public int overTurns;
    public int turnsLeft;

    public ReduceResistancesFractureEffect(PlayerController playerController)
    {
        creatureController = playerController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        // The label shows the single-application reduction as a negative number, e.g. reduceBy 10
        // shows "-10".
        startOteElementFracture(turnsLeft, (-reduceBy).ToString());

        //ensure that the resistance list is there
        if (resistances == null)
        {
            resistances = new List<DamageType>();
        }

        // reduce resistance
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            // Every DamageType in the list must have a matching Resistance on the target, or
            // FirstOrDefault yields null here.
            res.ReduceOffsetFracture(reduceBy);
        }

        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        endOteElement();

        // reset resistance
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            // Sets to 0 rather than undoing one reduction, so any stacked enhancements are cleared
            // together.
            res.OffsetFracture = 0;
        }

        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        turnsLeft--;
        if (turnsLeft <= 0)
        {
            yield return creatureController.StartCoroutine(effectEnd(caster, target));
            effectEnded = true;
        }
        else
        {
            effectEnded = false;
        }
    }

    /// <summary>
    /// Reapplying stacks the reduction but keeps the remaining turn count; the duration is not
    /// refreshed.
    /// </summary>
    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        H.print("effectEnhance in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        //ensure that the resistance list is there
        if (resistances == null)
        {
            resistances = new List<DamageType>();
        }

        // reduce resistance
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            res.ReduceOffsetFracture(reduceBy);
        }

        // The displayed total is read from the Blunt resistance only, so Blunt must be present on
        // the target for the label to be built.
        int totalReduction = Mathf.RoundToInt(target.GetResistances().FirstOrDefault(x => x.DamageType == DamageType.Blunt).OffsetFracture);
        startOteElementFracture(turnsLeft, totalReduction + "");

        yield break;
    }
}
