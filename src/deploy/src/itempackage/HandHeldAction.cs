/*
 * Describes one attack a HandHeld can perform and turns the weapon's DamagePer10SP, plus the
 * wielder's level, damage bonuses and skills, into damage numbers. GetDamageFloat does the core
 * calculation, and the rounded, min, max and random variants all build on it. The max and random
 * variants also add the HardHitter and HarderHitter modifiers taken from the character's
 * SkillManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HandHeldAction
{
    public string ActionName;
    public float DamageModifier;
    public float DamageSpread;
    public int FocusCost;
    public BattleActClass BattleActClass;
    public DamageType DamageType;
    public bool isDefaultAction;

    public int GetDamage(HandHeld hh, Character character)
    {
        return Mathf.RoundToInt(GetDamageFloat(hh, character));
    }

    /// <summary>
    /// Base damage is DamagePer10SP × (cost / 10) × DamageModifier, where cost is FocusCost, or
    /// SPPerFreeStrike for a default action. Punches add a quarter of the character's level. The
    /// percentage bonus is the weapon bonus plus the matching type bonus (Poison counts as
    /// piercing, Bleed as slashing), clamped to 0–1000%. Example: 12 × 20/10 × 1.5 = 36, and a 25%
    /// bonus makes it 45.
    /// </summary>
    float GetDamageFloat(HandHeld hh, Character character)
    {
        float optDmg = 0.0f;
        if (isDefaultAction)
        {
            optDmg = (float)hh.DamagePer10SP * ((int)GameConstants.SPPerFreeStrike / 10f) * DamageModifier;
        }
        else
        {
            optDmg = (float)hh.DamagePer10SP * ((float)FocusCost / 10f) * DamageModifier;
        }

        if (BattleActClass == BattleActClass.Punch)
        {
            optDmg += (int)character.Level * 0.25f;
        }

        float percDamageBonus = 0.0f;

        percDamageBonus = character.WeaponDamageBonus;

        if (DamageType.Equals(DamageType.Blunt))
        {
            percDamageBonus += character.BluntDamageBonus;
        }
        else if (DamageType.Equals(DamageType.Piercing) || DamageType.Equals(DamageType.Poison))
        {
            percDamageBonus += character.PiercingDamageBonus;
        }
        else if (DamageType.Equals(DamageType.Slashing) || DamageType.Equals(DamageType.Bleed))
        {
            percDamageBonus += character.SlashingDamageBonus;
        }

        percDamageBonus = optDmg * Mathf.Clamp(percDamageBonus / 100f, 0f, 1000f);

        return optDmg + percDamageBonus;
    }

    /// <summary>
    /// Spread is a fraction on either side: 45 with spread 0.2 gives 36 here, and 54 plus the skill
    /// bonus in GetMaxDamage.
    /// </summary>
    public int GetMinDamage(HandHeld hh, Character character)
    {
        float randomFloatSpread = GetDamageFloat(hh,character);
        return (int)Math.Round(randomFloatSpread - randomFloatSpread * this.DamageSpread);
    }

    public int GetMaxDamage(HandHeld hh, Character character)
    {
        float max = GetDamageFloat(hh, character);
        int returnVal = (int)Math.Round(max + max * this.DamageSpread);
        SkillManager skillManager = character.skillManager;
        int hardHitterBonus = skillManager.GetSkillModifersRounded(new List<SkillId>()
    {
      SkillId.HardHitter,
      SkillId.HarderHitter
    });
        return returnVal + hardHitterBonus;
    }

    public int GetRandomDamage(HandHeld hh, Character character)
    {
        SkillManager skillManager = character.skillManager;
        int hardHitterBonus = skillManager.GetSkillModifersRounded(new List<SkillId>()
    {
      SkillId.HardHitter,
      SkillId.HarderHitter
    });

        return H.getRandomInRangeDeterministic(GetDamage(hh,character), this.DamageSpread, hardHitterBonus);
    } 

}
