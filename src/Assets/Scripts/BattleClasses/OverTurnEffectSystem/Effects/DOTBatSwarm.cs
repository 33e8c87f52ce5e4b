/*
 * Damage-over-turns effect. On each tick it plays a bat swarm effect at the target, deals a copy
 * of the stored attackData and updates the turn counter in the over-time UI. It ends when the
 * counter reaches zero. Enhancing extends the remaining turns.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;

public class DOTBatSwarm : OverTurnsEffect
{
    public int damage;

    public int overTurns;

    public int turnsLeft;

    /// <summary>
    /// Works as a template; each tick takes damage from a fresh copy, so results written during one
    /// hit do not carry into the next.
    /// </summary>
    public AttackData attackData;

    public DOTBatSwarm(PlayerController battleController)
    {
        this.creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        startOteElement(turnsLeft);
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        endOteElement();
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        yield return this.creatureController.StartCoroutine(MonoSingleton<FXManager>.Instance.batSwarmEnemyFXMoveToEnemy(target.transformAnchor));
        yield return new WaitForSeconds(0.1f);
        AttackData copyOfAttackData = attackData.copy();
        target.takeDamage(copyOfAttackData);

        // Started without a yield, so the damage display runs during the 0.5 second wait below.
        this.creatureController.StartCoroutine(this.creatureController.getOpponent().processDamageOnCreature(copyOfAttackData));

        yield return new WaitForSeconds(0.5f);
        yield return this.creatureController.StartCoroutine(MonoSingleton<FXManager>.Instance.batSwarmEnemyFXHide());

        // The count goes down after the hit, so overTurns 3 gives exactly three hits.
        turnsLeft--;
        if (turnsLeft <= 0)
        {
            yield return this.creatureController.StartCoroutine(this.effectEnd(caster, target));
            this.effectEnded = true;
        }
        else
        {
            this.effectEnded = false; // sanity flag.
            updateOteElement(turnsLeft);
        }
    }

    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        turnsLeft += overTurns;
        // Calls insert again with the new total, not turn, to refresh the UI element.
        startOteElement(turnsLeft);
        yield break;
    }
}
