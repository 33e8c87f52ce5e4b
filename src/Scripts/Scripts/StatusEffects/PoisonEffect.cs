using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// poison causes damage after successful attacks - successful attacks add poison "ticks" to the poison meter when they hit the pop-up
// the poison meter deteriorates over the time - the player has to "manage" it

public class PoisonEffect : OverTurnsEffect
{
    public int poisonTickAmount;
    public int poisonMeterDecreaseTick = 5;
    public int poisonDamage;
    public int damageBonus;
    public int critChance;
    public int critDamage;

    public PoisonEffect(PlayerController battleController)
    {
        creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        // calculate poison damage
        poisonDamage += Mathf.RoundToInt(poisonDamage*(damageBonus/100f));

        // apply the poison tick
        applyPoisonMeterTick(target);

        // float poison amount
        FloatTextPoisonAmount(target);

        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        target.poisonMeter = 0;
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        // apply poison damage on tick
        applyPoisonDamage(caster, target);
        // Damage is computed from the meter before this tick's decay, then a short pause paces the
        // sequence.
        yield return new WaitForSeconds(0.5f);

        // decrease the poison meter slightly
        target.poisonMeter -= poisonMeterDecreaseTick;

        // The effect lasts until the meter drains, not for a fixed number of turns; at 0 or below
        // the meter is zeroed and the effect ends.
        if (target.poisonMeter <= 0)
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
        // simply apply this effect again
        applyPoisonMeterTick(target);

        // float poison amount
        FloatTextPoisonAmount(target);

        yield break;
    }

    private void applyPoisonMeterTick(CreatureData target)
    {
        // calculate resistance for this tick
        int amount = H.getDamageWithResistance(poisonTickAmount, target.GetPoisonResistance());

        // apply the resistance-calculated damage to the meter, clamping it to a minimum of 1 so that very poisonresistant mobs will not receive no poison at all
        target.poisonMeter += Mathf.Clamp(amount, 1, int.MaxValue);

        // clamp the meter to the max poison
        if (target.poisonMeter > target.poisonMeterMax)
        {
            target.poisonMeter = target.poisonMeterMax;
        }
    }

    private void applyPoisonDamage(CreatureData caster, CreatureData target)
    {
        H.print("applyPoisonDamage. poisonDamage: " + poisonDamage + ". poisonMeter: " + target.poisonMeter + ". meterMax: " + target.poisonMeterMax);

        // calculate the percentage of the tick to inflict - if there are only 10 Points of poison left in the monster's meter, only inflict 1/10th of the total poison damage
        int damage = Mathf.RoundToInt(poisonDamage*((float) target.poisonMeter/target.poisonMeterMax));

        // clamp damage to a minimum of 1 so that those mobs that evade the damage but still receive poison meter will still receive proportional damage
        damage = Mathf.Clamp(damage, 1, int.MaxValue);

        var ad = new AttackData();
        ad.damage = damage;
        ad.critChance = critChance;
        ad.CriticalHitDamage = critDamage;
        ad.damageType = DamageType.Poison;
        ad.pointOfImpact = creatureController.getOpponent().defaultMessageAnchor.transform;

        // inflict poison damage on its current poison level
        target.takeDamage(ad, true);

        // add on poison damage status
        creatureController.StartCoroutine(creatureController.getOpponent().processDamageOnCreature(ad));
    }

    private void FloatTextPoisonAmount(CreatureData target)
    {
        // Example: a meter of 37 out of 120 is 30.8, shown as 31%.
        int poisonInPercent = Mathf.RoundToInt(target.poisonMeter/(float) target.poisonMeterMax*100);
        MonoSingleton<InBattleText>.Instance.CreateText("Poison: " + poisonInPercent + "%!",
            creatureController.getOpponent().defaultMessageAnchor.transform);
    }
}
