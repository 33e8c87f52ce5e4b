using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// changes the value property by a given amount and adds itself to the list in creatureController
// after the timer runs out, the value returns to its original value and removes itself from the list
public class ReduceResistancesEffect : OverTurnsEffect
{
    public ObscuredInt reduceBy;
    public List<DamageType> resistances;
    public int overTurns;
    public int turnsLeft;

    public ReduceResistancesEffect(PlayerController battleController)
    {
        creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in ReduceResistancesEffect. turnsLeft: " + turnsLeft);

        //ensure that the resistance list is there
        if (resistances == null)
        {
            resistances = new List<DamageType>();
        }

        // reduce resistance
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            // Each listed resistance is lowered by reduceBy, and effectEnd adds the same amount
            // back. reduceBy and the list must not change while the effect runs, or the offsets
            // will not return to where they started.
            res.Offset -= reduceBy;
        }

        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in ReduceResistancesEffect. turnsLeft: " + turnsLeft);

        // restore resistance
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            res.Offset += reduceBy;
        }

        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in ReduceResistancesEffect. turnsLeft: " + turnsLeft);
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

    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        // effectEnhance for the ReduceResistancesEffect effect is set to do nothing (since it would mess up the resistance settings)

        // some code here just to notify if this ever gets called
        H.print("effectEnhance in ReduceResistancesEffect. turnsLeft: " + turnsLeft);
        yield break;
    }
}
