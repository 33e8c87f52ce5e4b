/*
 * Over-turn effect that gives a fixed total of focus to a PlayerData target, spread across the
 * start and later ticks. Each payment is an even share of what remains, and the final tick pays
 * out the leftover. Enhancing adds another full amount and another full duration on top of what
 * remains.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AddFocusOverTimeEffect : OverTurnsEffect
{
    public ObscuredInt regenAmount;
    /// <summary>
    /// The focus still to be paid out. Reset from regenAmount at start.
    /// </summary>
    ObscuredInt regenAmountLeft;

    public List<DamageType> resistances; // unused right now

    /// <summary>
    /// Set from overTurns at effectStart. It can grow past overTurns when the effect is enhanced.
    /// </summary>
    public int overTurns;

    public int turnsLeft;

    public AddFocusOverTimeEffect(PlayerController battleController)
    {
        this.creatureController = battleController;
    }

    /// <summary>
    /// The target is expected to be a PlayerData. Example: regenAmount 10 and overTurns 3 pay
    /// 10/3=3, then 7/2=3, then 4/1=4; at 0 turns the remaining 0 is paid, for 10 in total.
    /// </summary>
    void addFocus(CreatureData target)
    {
        PlayerData pd = target as PlayerData;
        int amount = turnsLeft > 0 ? regenAmountLeft / turnsLeft : (int)regenAmountLeft;
        regenAmountLeft -= amount;
        pd.AddFocus(amount);
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        regenAmountLeft = regenAmount;
        H.print("effectStart in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);
        addFocus(target);

        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);

        // The count goes down before paying, so the tick that reaches zero pays the whole
        // remainder.
        turnsLeft--;
        addFocus(target);
        if (turnsLeft <= 0)
        {
            yield return this.creatureController.StartCoroutine(this.effectEnd(caster, target));
            this.effectEnded = true;
        }
        else
        {
            this.effectEnded = false; // sanity flag.
        }
    }

    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        // Both the duration and the remaining amount are added to, so later shares are recomputed
        // from the larger remainder.
        turnsLeft += overTurns;
        regenAmountLeft += regenAmount;
        H.print("effectEnhance in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);

        yield break;
    }
}
