/*
 * Deals magic damage to the target in equal integer shares over a set number of turns and ends
 * when the count reaches zero. Reapplying has no effect, so it neither refreshes nor stacks the
 * duration.
 */
using System.Collections;
using UnityEngine;

public class SimpleDOTMagic : OverTurnsEffect
{
    public int damage;
    public int overTurns;
    public int turnsLeft;

    public SimpleDOTMagic(PlayerController playerController)
    {
        creatureController = playerController;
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
        var ad = new AttackData();
        // Integer division drops the remainder: damage 10 over 3 turns deals 3 per tick, 9 in
        // total.
        ad.damage = damage/overTurns;
        ad.damageType = DamageType.Magic;
        ad.pointOfImpact = creatureController.getOpponent().defaultMessageAnchor.transform;

        target.takeDamage(ad, false);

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
    /// Left empty, so a second application while active changes neither damage nor remaining turns.
    /// </summary>
    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        yield break;
    }
}
