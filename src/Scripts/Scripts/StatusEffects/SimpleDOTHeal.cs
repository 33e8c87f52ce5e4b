/*
 * Heals the target a fixed share of the total heal each turn for a set number of turns and ends
 * when the count reaches zero. Reapplying refreshes the remaining turns rather than stacking them.
 */
using System.Collections;

public class SimpleDOTHeal : OverTurnsEffect
{
    public int heal;
    public int overTurns;
    public int turnsLeft;

    public SimpleDOTHeal(PlayerController battleController)
    {
        creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        // only heal if the target is still alive
        if (target.Health > 0)
        {
            // Integer division: heal 10 over 3 turns gives 3 per tick, 9 in total, and the
            // remainder is dropped.
            target.heal(heal/overTurns, target.transformAnchor);
        }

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
        // Resets the count to a full duration instead of adding turns, so a reapplication with 1
        // turn left gives overTurns turns again.
        turnsLeft = overTurns;
        yield break;
    }
}
