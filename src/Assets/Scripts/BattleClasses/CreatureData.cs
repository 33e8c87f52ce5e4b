/*
 * Holds one combatant's battle stats (health, focus, stamina, attack range, armor, avoidance and
 * crit numbers, resistances, status meters) and the shared rules that act on them. Setting Health,
 * Focus or Stamina clamps the value into its range and then raises OnCreatureDataChange, so
 * listeners always see the clamped value. InitResistance must run before any resistance lookup,
 * because it builds the Resistances list. The over-turn effects in dots and the over-weapon-action
 * effects in dows are kept here and driven by the effect managers. Subclasses fill in the empty
 * virtual hooks for damage, blocking and skills; processCritAndStunChance and processStunChance
 * give them a shared crit and stun roll.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CreatureData
{
    /// <summary>
    /// Each setter is handed to Resistance.GetDefaultResistance for its matching DamageType in
    /// InitResistance; a setter changed after that call is not read again.
    /// </summary>
    public ResitanceSetter BluntResistanceSetter;
    public ResitanceSetter PiercingResistanceSetter;
    public ResitanceSetter SlashingResistanceSetter;
    public ResitanceSetter MagicResistanceSetter;
    public ResitanceSetter DarkResistanceSetter;
    public ResitanceSetter FireResistanceSetter;
    public ResitanceSetter LightningResistancSetter;
    public ResitanceSetter PoisonResistanceSetter;
    public ResitanceSetter BleedResistanceSetter;
    public ResitanceSetter SpecialResistanceSetter;

    /// <summary>
    /// Null until InitResistance runs. After that it holds ten entries, one per DamageType, in the
    /// order blunt through special.
    /// </summary>
    protected List<Resistance> Resistances;

    public string Name;

    public ObscuredInt Level;
    public ObscuredInt LevelBeforeReset; // isn't used in game, used when wiping player data so we know their old level
    /// <summary>
    /// Raised after each Health, Focus or Stamina set, once clamping is done, even when the value
    /// did not change.
    /// </summary>
    public Action<CreatureData> OnCreatureDataChange;

    [HideInInspector]
    public ObscuredInt maxHealth = 100;

    [HideInInspector]
    public ObscuredInt maxFocus = 100;
    [HideInInspector]
    public ObscuredInt maxStamina = 100;

    /// <summary>
    /// Values kept from before the last change, so a bar can animate from the old value to the new
    /// one.
    /// </summary>
    [HideInInspector]
    public ObscuredInt previousHealthValueAnimated = 100;
    [HideInInspector]
    public ObscuredInt previousFocusValueAnimated = 100;
    [HideInInspector]
    public ObscuredInt previousStaminaValueAnimated = 100;

    /// <summary>
    /// Used only while a PvP match is active. It is a percentage that scales down stun chance, crit
    /// chance and crit damage bonus, each through its own GameSettings scalar.
    /// </summary>
    [HideInInspector]
    public ObscuredInt Resiliance;
    public Transform transformAnchor;

    [HideInInspector]
    protected ObscuredInt health = 100;
    [HideInInspector]
    protected ObscuredInt focus = 100;
    [HideInInspector]
    protected ObscuredInt stamina = 100;

    public ObscuredInt AttackMin { get; set; }
    public ObscuredInt AttackMax { get; set; }
    public ObscuredInt Armor { get; set; }

    public ObscuredInt DodgeChance;
    public ObscuredInt DodgeChancePenatly;

    public ObscuredInt CriticalHitDamage;

    public ObscuredInt BlockChance;
    public ObscuredInt BlockChancePenatly;

    public ObscuredInt RangedBlockChance;
    public ObscuredInt RangedBlockChancePenatly;

    public ObscuredInt CounterAttackChance;

    public ObscuredFloat StunningStrikeChance;

    public ObscuredBool IsBeingAttackedFromBehind;

    [HideInInspector]
    public ObscuredBool stunned;
    
    public List<OverTurnsEffect> dots = new List<OverTurnsEffect>();

    [HideInInspector]
    public ObscuredInt poisonMeter = 0;
    [HideInInspector]
    public ObscuredInt bleedMeter = 0;

    [HideInInspector]
    public ObscuredInt poisonMeterMax = 100;
    [HideInInspector]
    public ObscuredInt bleedMeterMax = 100;

    [HideInInspector]
    public List<OverWeaponActionsEffect> dows = new List<OverWeaponActionsEffect>();

    public ObscuredBool isStunnable = true;
    public ObscuredBool isCrittable = true;

    /// <summary>
    /// Rebuilds the list from scratch on each call, so any Offset that effects have already added
    /// to the old entries is dropped.
    /// </summary>
    public void InitResistance()
    {
        Resistance blunt = Resistance.GetDefaultResistance(DamageType.Blunt, BluntResistanceSetter);
        Resistance piercing = Resistance.GetDefaultResistance(DamageType.Piercing, PiercingResistanceSetter);
        Resistance slashing = Resistance.GetDefaultResistance(DamageType.Slashing, SlashingResistanceSetter);
        Resistance magic = Resistance.GetDefaultResistance(DamageType.Magic, MagicResistanceSetter);
        Resistance dark = Resistance.GetDefaultResistance(DamageType.Dark, DarkResistanceSetter);
        Resistance fire = Resistance.GetDefaultResistance(DamageType.Fire, FireResistanceSetter);
        Resistance lightning = Resistance.GetDefaultResistance(DamageType.Lightning, LightningResistancSetter);
        Resistance poison = Resistance.GetDefaultResistance(DamageType.Poison, PoisonResistanceSetter);
        Resistance bleed = Resistance.GetDefaultResistance(DamageType.Bleed, BleedResistanceSetter);
        Resistance special = Resistance.GetDefaultResistance(DamageType.Special, SpecialResistanceSetter);

        Resistances = new List<Resistance>();
        Resistances.AddRange(new Resistance[] { blunt, piercing, slashing, magic, dark, fire, lightning, poison, bleed, special });
    }

    public List<Resistance> GetResistances()
    {
        return Resistances;
    }

    /// <summary>
    /// The getter also caps at maxHealth, so lowering maxHealth below the stored health takes
    /// effect on read without a set.
    /// </summary>
    public ObscuredInt Health
    {
        get
        {
            // if health is above the max, set it at the max, sorry PVP, i'm sure u prolly got some good loot n shit
            if (health > maxHealth)
            {
                return maxHealth;
            }

            return health;
        }
        set
        {
            health = value;
            // The skill hook sees the raw assigned value, which can be negative, before any
            // clamping. It may rewrite health through the ref.
            CheckDodgeDeathSkill(ref health);
            if (health < 0)
            {
                health = 0;
            }
            else if (health > maxHealth)
            {
                health = maxHealth;
            }

            if (OnCreatureDataChange != null)
            {
                OnCreatureDataChange(this);
            }
        }
    }

    /// <summary>
    /// Empty here. Subclasses may override it to change incoming health before it is clamped to
    /// 0..maxHealth.
    /// </summary>
    public virtual void CheckDodgeDeathSkill(ref ObscuredInt health)
    {
    }

    public ObscuredInt Focus
    {
        get
        {
            return focus;
        }
        set
        {
            focus = value;
            if (focus < 0)
            {
                focus = 0;
            }
            else if (focus > maxFocus)
            {
                focus = maxFocus;
            }

            if (OnCreatureDataChange != null)
            {
                OnCreatureDataChange(this);
            }
        }
    }

    public ObscuredInt Stamina
    {
        get
        {
            return stamina;
        }
        set
        {
            stamina = value;

            if (stamina < 0)
            {
                stamina = 0;
            }
            else if (stamina > maxStamina)
            {
                stamina = maxStamina;
            }

            if (OnCreatureDataChange != null)
            {
                OnCreatureDataChange(this);
            }
        }
    }

    /// <summary>
    /// Draws a number between AttackMin and AttackMax through the deterministic random helper.
    /// </summary>
    public int getRandomAttack()
    {
        return H.RangeDeterministic(AttackMin, AttackMax);
    }

    public virtual void AddDamageFromBerserkerSkill(ref ObscuredInt rolled)
    {
    }

    public virtual bool IsBerserkerActive()
    {
        return false;
    }

    public virtual void CheckVampiricTouch(int damage)
    {
    }

    public virtual void takeDamage(AttackData attackData, bool bypassArmor = false)
    {
    }

    /// <summary>
    /// Sets the animated value too, so the bar shows no transition from the old health.
    /// </summary>
    public void healMaxInstant()
    {
        Health = maxHealth; 
        previousHealthValueAnimated = maxHealth;
    }

    public void heal(int healFor, Transform pointOfImpact)
    {
        // The pre-heal value is stored first as the start of the bar animation. The += reads the
        // capped Health and writes through the clamping setter, so overheal is cut off at
        // maxHealth.
        previousHealthValueAnimated = Health;
        Health += healFor;
        MonoSingleton<InBattleText>.Instance.CreateText("Heal for " + healFor, pointOfImpact);
    }

    /// <summary>
    /// Looks up the Bleed entry in Resistances, so InitResistance must have been called.
    /// </summary>
    public virtual float GetBleedResistance()
    {
        return Resistances.Where((x) => { return x.DamageType == DamageType.Bleed; }).FirstOrDefault().GetResistance;
    }

    public virtual float GetPoisonResistance()
    {
        return Resistances.Where((x) => { return x.DamageType == DamageType.Poison; }).FirstOrDefault().GetResistance;
    }


    /// <summary>
    /// Sets attackData.didStun on a successful roll. It never clears the flag.
    /// </summary>
    protected void processStunChance(AttackData attackData, bool withStunningStrike = false)
    {
        float chance = attackData.stunChance;
        if (isStunnable == false)
            return;

        if (stunned) // can never stun if already stunned.
            return;

        // The base stunChance is tested before the stunning strike bonus is added, so a bonus
        // alone can never cause a stun.
        if (chance <= 0)
            return;

        if (withStunningStrike)
            chance += attackData.StunningStrikeChance;	

        if (Singleton<PVPMatch>.Instance.pvpMatchIsActive())
        {
            // Example: chance 20, scalar 50, Resiliance 40 gives 20 - 20*0.5*0.4 = 16.
            chance = chance - chance * (GameSettings.get().resilianceStunScalar / 100f) * ((float)Resiliance / 100f);
        }

        if (chance > 0)
        {
            if (H.rollForNumberDeterministic(chance))
            {
                attackData.didStun = true;
            }
        }
    }

    /// <summary>
    /// Rolls for a crit first. On a crit, the stun roll gets the stunning strike bonus; otherwise
    /// it is a plain stun roll. Returns the damage, scaled up on a crit.
    /// </summary>
    protected int processCritAndStunChance(AttackData attackData, int damageAfterRes)
    {
        if (Singleton<PVPMatch>.Instance.pvpMatchIsActive())
        {
            // Writes the reduced chance back into attackData, so calling this twice on the same
            // object reduces the chance twice.
            attackData.critChance = attackData.critChance - attackData.critChance * (GameSettings.get().resilianceCritScalar / 100f) * ((float)Resiliance / 100f);
        }

        if (isCrittable && attackData.critChance > 0 && H.rollForNumberDeterministic(attackData.critChance))
        {
            attackData.didCrit = true;

            // CriticalHitDamage is a percent multiplier: 150 gives 1.5.
            float critBonusDmg = attackData.CriticalHitDamage / 100f;

            if (Singleton<PVPMatch>.Instance.pvpMatchIsActive())
            {
                // Only the bonus above 1x is reduced. Example: 1.5 with scalar 50 and Resiliance
                // 40 gives 1.5 - 0.5*0.5*0.4 = 1.4.
                critBonusDmg -= (critBonusDmg - 1) * (GameSettings.get().resilianceCritDamageScalar / 100f) * ((float)Resiliance / 100f);
            }

            // The lower bound of damageAfterRes means a crit never lowers damage, even if the
            // multiplier falls below 1. Example: 30 * 1.4 = 42.
            damageAfterRes = Mathf.Clamp(Mathf.RoundToInt(damageAfterRes * critBonusDmg), damageAfterRes, int.MaxValue);

            if (attackData.stunChance > 0)
            {
                // if crit then process stun chance with stunning strike
                processStunChance(attackData, true);
            }

            return damageAfterRes;
        }

        processStunChance(attackData);
        return damageAfterRes;
    }

    public virtual bool BlockOrDodge(AttackData attackData)
    {
        return false;
    }

}
