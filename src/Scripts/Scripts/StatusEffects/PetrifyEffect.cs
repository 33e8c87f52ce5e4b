/*
 * Cuts the target's dodge chance for a number of turns by setting a dodge penalty to reduceBy
 * percent of its dodge chance. Each tick counts one turn down and updates the on-screen counter.
 * At zero it clears the penalty and ends, and reapplying adds another full duration.
 */
using System.Collections;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// changes the value property by a given amount and adds itself to the list in creatureController
// after the timer runs out, the value returns to its original value and removes itself from the list
public class PetrifyEffect : OverTurnsEffect
{
    public ObscuredInt reduceBy;
    public int overTurns;
    public int turnsLeft;

    public PetrifyEffect(PlayerController battleController)
    {
        creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in PetrifyEffect. turnsLeft: " + turnsLeft);
        // Example: DodgeChance 20 and reduceBy 50 give a penalty of 10; the penalty is set, not
        // added, so it is computed from scratch each start.
        target.DodgeChancePenatly = Mathf.RoundToInt(target.DodgeChance * ((int)reduceBy / 100f));
        startOteElement(turnsLeft);
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in PetrifyEffect. turnsLeft: " + turnsLeft);
        target.DodgeChancePenatly = 0;
        endOteElement();
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in PetrifyEffect. turnsLeft: " + turnsLeft);
        turnsLeft--;
        if (turnsLeft <= 0)
        {
            yield return creatureController.StartCoroutine(effectEnd(caster, target));
            effectEnded = true;
        }
        else
        {
            updateOteElement(turnsLeft);
            effectEnded = false;
        }
    }

    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        // Stacks duration: 1 turn left plus overTurns 3 gives 4, and the penalty value stays
        // unchanged.
        turnsLeft += overTurns;
        startOteElement(turnsLeft);
        H.print("effectEnhance in PetrifyEffect. turnsLeft: " + turnsLeft);
        yield break;
    }
}
