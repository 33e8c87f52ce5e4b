/*
 * At the heal animation's main event, restores part of the enemy's max health to the enemy.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterHeal : MonsterAct
{

    public ObscuredFloat healPercent;

    public override IEnumerator PerformAct(PlayerController characterController, EnemyController enemyController)
    {

        printActName();

        enemyController.animator.SetTrigger(triggerName);
        enemyController.resetAnimationTriggers();

        yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());

        // healPercent is a fraction: a max health of 200 and a healPercent of 0.25 give 50,
        // truncated to a whole number.
        var healAmount = (int)((int)enemyController.enemyData.maxHealth * (float)healPercent);
        enemyController.enemyData.heal(healAmount, enemyController.defaultMessageAnchor);

        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());

    }
}
