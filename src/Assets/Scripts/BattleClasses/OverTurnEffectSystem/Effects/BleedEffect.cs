using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the target's bleedMeter on each application. It deals bleedDamage, bypassing armor, only
/// when a repeat application finds the meter at bleedMeterMax. Between applications the meter
/// decays, and the effect ends once it reaches zero.
/// </summary>
public class BleedEffect : OverTurnsEffect
{
    public int bleedTickAmount; // amount of bleed damage to add each tick
    public int bleedDamage; // amount of damage to take when bleed meter is full
    public int bleedMeterDecreaseTick; // amount to reduce from the bleedMeter every turn

    public int damageBonus;

    public int critChance;
    public int critDamage;

    public BleedEffect(CreatureController creatureController)
    {
        this.creatureController = creatureController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        // Applies the bonus in place: 40 with damageBonus 25 becomes 40 + 10 = 50.
        bleedDamage = bleedDamage + Mathf.RoundToInt(bleedDamage * (damageBonus / 100f));
        // There is no full-meter check here; only effectEnhance can trigger the burst.
        applyBleedTick(target);
        FloatTextBleedAmount(target);
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        target.bleedMeter = 0;
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        target.bleedMeter -= bleedMeterDecreaseTick;
        if (target.bleedMeter <= 0)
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
        applyBleedTick(target);

        if (target.bleedMeter >= target.bleedMeterMax)
        {
            AttackData ad = new AttackData();
            ad.damage = bleedDamage;
            ad.critChance = (float)critChance;
            ad.CriticalHitDamage = critDamage;
            ad.damageType = DamageType.Bleed;
            ad.pointOfImpact = creatureController.getOpponent().defaultMessageAnchor.transform;

            // do damage
            target.takeDamage(ad, true);
            // proc the telegraph on screen
            yield return this.creatureController.StartCoroutine(this.creatureController.getOpponent().processDamageOnCreature(ad));
            yield return new WaitForSeconds(0.2f);
            target.bleedMeter = 0;
            effectEnd(caster, target);
        }
        else
        {
            FloatTextBleedAmount(target);
        }

    }

    void FloatTextBleedAmount(CreatureData target)
    {
        // Meter as a whole percentage: 50 of 120 shows 42.
        int pct = Mathf.RoundToInt(((float)target.bleedMeter / (float)target.bleedMeterMax) * 100);

        // show text and fill of current meter for player
        MonoSingleton<InBattleText>.Instance.CreateText("Bleed: " + pct + "%!", creatureController.getOpponent().defaultMessageAnchor);
    }

    void applyBleedTick(CreatureData target)
    {
        // The Clamp below raises the meter by at least 1 even against full resistance.
        int amount = H.getDamageWithResistance(bleedTickAmount, target.GetBleedResistance());

        // amount of bleed, if the bleed reaches 100, then do damage and reset bleed
        // if the target's res is 50%, then deal half bleed, rounded up
        target.bleedMeter += Mathf.Clamp(amount, 1, int.MaxValue);
    }
}
