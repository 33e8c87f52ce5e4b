/*
 * Over-turn effect that raises a PlayerData target's stamina regeneration by a percentage of its
 * base StaminaRegen. Enhancing adds another increment of the same size. The end step resets the
 * boost to zero, however many times it was stacked.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;

public class IncreaseStaminaRegenEffect : OverTurnsEffect
{
    public ObscuredInt increaseBy;

    public List<DamageType> resistances; // unused right now

    public int overTurns;

    public int turnsLeft;

    public IncreaseStaminaRegenEffect(PlayerController battleController)
    {
        this.creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);
        var player = target as PlayerData;
        // Truncates to int. Example: StaminaRegen 15 and increaseBy 50 give 7.
        player.StaminaRegenBoost = (ObscuredInt)(int)((int)player.StaminaRegen * ((float)increaseBy / 100f));
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);
        var player = target as PlayerData;
        // Sets the boost to zero instead of subtracting, which also clears any stacks added by
        // effectEnhance.
        player.StaminaRegenBoost = (ObscuredInt)0;
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);

        turnsLeft--;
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
        turnsLeft += overTurns;
        var player = target as PlayerData;
        // Adds one more increment, computed from the current StaminaRegen. Example: with 15 and 50
        // it goes from 7 to 14.
        player.StaminaRegenBoost = (ObscuredInt)(int)(player.StaminaRegenBoost + (int)((int)player.StaminaRegen * ((float)increaseBy / 100f)));
        H.print("effectEnhance in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);

        yield break;
    }
}
