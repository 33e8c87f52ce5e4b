/*
 * Splits one rolled hit into combo equal strikes against the player. A melee act runs up first,
 * and the monster returns to its start position at the end. Block or dodge is decided once, before
 * the strikes, so every strike in the loop reads the same flags on the shared AttackData.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterComboAttack : MonsterAct
{
    public ObscuredInt combo = 2;

    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {

        printActName();

        if (!isRanged)
            yield return StartCoroutine(enemyController.runToOpponentRoutine(enemyController.runToEnemySpeed));
        if (enemyController.animator != null)
            enemyController.animator.SetTrigger(triggerName);

        var combosDone = 0;

        var ad = new AttackData();
        ad.damage = H.getRandomInRangeDeterministic(damage, damageRange);

        // combo must be non-zero. A roll of 30 with combo 3 gives 10 per strike.
        ad.damage = ad.damage / combo;

        ad.damageType = DamageType;
        ad.isMeleeAttack = true;
        ad.isBlockable = true;
        ad.isDodgeable = true;
        ad.critChance = 0;
        ad.pointOfImpact = playerController.defaultMessageAnchor;
        enemyController.setCurrentAnimationNameHash();
        playerController.playerData.BlockOrDodge(ad);

        for (; combosDone < combo; combosDone++)
        {
            enemyController.resetAnimationTriggers();

            yield return enemyController.StartCoroutine(enemyController.waitForAnimationOpponentCanDodgeOrBlock());

            // Not awaited here, so the loop checks the flags right away.
            playerController.StartCoroutine(playerController.processDodgeOrBlockOnCreature(ad));


            if (ad.didBlock || ad.didDodge)
                continue;



            // Once the player's health reaches zero, the remaining strikes deal no more damage.
            // The animation wait for each strike is started but not awaited.
            if (playerController.playerData.Health > 0)
            {
                yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());
                playerController.playerData.takeDamage(ad);
                playerController.StartCoroutine(playerController.processDamageOnCreature(ad));
                enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());
            }

        }

        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());
        yield return StartCoroutine(enemyController.runToStartPosRoutine());




    }
}
