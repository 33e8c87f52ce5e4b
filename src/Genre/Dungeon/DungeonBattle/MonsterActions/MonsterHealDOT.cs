/*
 * Instead of healing at once, registers a heal-over-time effect for the enemy through the player
 * controller's over-turns effect manager, then shows a floating text.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class MonsterHealDOT : MonsterAct
{

    public ObscuredFloat healPercent;
    public ObscuredInt overTurns;


    public override IEnumerator PerformAct(PlayerController characterController, EnemyController enemyController)
    {

        printActName();

        enemyController.animator.SetTrigger(triggerName);
        enemyController.resetAnimationTriggers();

        yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());

        // Same amount as the direct heal: max health times healPercent, truncated. How it spreads
        // over overTurns is up to SimpleDOTHeal.
        var healAmount = (int)((int)enemyController.enemyData.maxHealth * (float)healPercent);


        var HOT = new SimpleDOTHeal(characterController);
        HOT.heal = healAmount;
        HOT.overTurns = overTurns;

        // Awaited, so the text appears only after the effect is added.
        yield return characterController.StartCoroutine(characterController.oteManager.addEffect(characterController.playerData, enemyController.enemyData, HOT));

        MonoSingleton<InBattleText>.Instance.CreateText("Heal Over Time!", enemyController.defaultMessageAnchor);

        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());

    }
}
