/*
 * Casts Bat Swarm: plays the spell animation and the bat effect on the defender, pays stamina and
 * focus, then registers a Dark damage-over-time effect whose total is the ability's base value
 * raised by the Arcane Damage skill percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatSwarm : BattleAct
{
    public override AbilityId GetAbilityId()
    {
        return AbilityId.BatSwarm;
    }

    public override IEnumerator PerformAct(PlayerController attacker, CreatureController defender) {
        attacker.characterAnimationController.animator.SetTrigger("SpellPrepare");
        attacker.characterAnimationController.animator.SetTrigger("Spell01");
        ReduceStamina(attacker.playerData); ReduceFocus(attacker.playerData);   //Cost
        yield return new WaitForSeconds(0.5f);
        attacker.StartCoroutine(MonoSingleton<FXManager>.Instance.batSwarmStartFXPlay(defender.creatureTransform));
        yield return new WaitForSeconds(0.8f);

        //Figure out damage
        int dmg = ability.GetBaseValue1(character);
        var extraFromSkill = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.ArcaneDamage);
        // Example: a base of 20 and an ArcaneDamage modifier of 25 give 20 + RoundToInt(5) = 25
        // total damage.
        var totalDamage = dmg + Mathf.RoundToInt(dmg * (extraFromSkill / 100f));

        // The ArcaneMastery skill modifier becomes the crit chance of each tick.
        var critChance = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.ArcaneMastery);

        var dot = new DOTBatSwarm(attacker);
        dot.damage = totalDamage;
        dot.overTurns = (int)ability.BaseValue2;
        dot.attackData = new AttackData();
        // Integer division spreads the total over the turns and drops the remainder: 25 over 3
        // turns deals 8 per turn.
        dot.attackData.damage = totalDamage / (int)dot.overTurns;
        dot.attackData.critChance = critChance;
        dot.attackData.CriticalHitDamage = attacker.playerData.CriticalHitDamage;
        dot.attackData.damageType = DamageType.Dark;
        dot.attackData.pointOfImpact = defender.defaultMessageAnchor;
        dot.overTimeElementsManager = defender.oteElementsManager;
        dot.ability = GetAbilityId();
        // Waits until the effect manager has added the effect before showing the spell name over
        // the defender.
        yield return attacker.StartCoroutine(attacker.oteManager.addEffect(attacker.playerData, defender.getCreatureData(), dot));
        MonoSingleton<InBattleText>.Instance.CreateText("Bat Swarm", defender.defaultMessageAnchor);
        yield return new WaitForSeconds(1);
        
    }
}
