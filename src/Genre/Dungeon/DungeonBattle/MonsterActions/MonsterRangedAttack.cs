/*
 * Fires one projectile at the player at the animation's main event. The act coroutine and the
 * shooting coroutine run side by side and meet through the shootDone field. The act waits out the
 * animation, then loops until the projectile has hit, damage has been applied and a further 0.7
 * seconds have passed.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterRangedAttack : MonsterAct
{
    public GameObject projectilePrefab;
    public Transform projectileSpawnPoint;
    public bool projectileRotate;
    public float projectileTImpact = 0.3f;
    bool shootDone;

    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {

        printActName();
        enemyController.animator.SetTrigger(triggerName);
        enemyController.resetAnimationTriggers();

        yield return new WaitForSeconds(0.1f);

        var ad = new AttackData();
        ad.damage = H.getRandomInRangeDeterministic(damage, damageRange);

        ad.damageType = DamageType;
        ad.isMeleeAttack = false;
        ad.isBlockable = true;
        ad.critChance = 0;
        ad.pointOfImpact = playerController.defaultMessageAnchor;
        enemyController.setCurrentAnimationNameHash();
        playerController.playerData.BlockOrDodge(ad);

        // Reset here because the field keeps its value between uses of this act. Without the
        // reset, the final wait could end at once.
        shootDone = false;

        enemyController.StartCoroutine(shootProjectileAtMainEvent1(playerController, enemyController, ad));
        
        // The flags are read right after BlockOrDodge, before the projectile flies. They choose
        // between waiting out the remaining saved animation time and waiting for the whole
        // animation.
        if(ad.didBlock || ad.didDodge)
        {
            yield return new WaitForSeconds(enemyController.timeLeftOnSavedAnimation());
        }
        else
        {
            yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());
        }

        while (!shootDone)
            yield return null;
    }

    IEnumerator shootProjectileAtMainEvent1(PlayerController playerController, EnemyController enemyController, AttackData ad)
    {
        yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());
        yield return enemyController.shootProjectileAndWaitForCollision(projectilePrefab, projectileSpawnPoint, ad, projectileTImpact, projectileRotate);

        if (!ad.didDodge && !ad.didBlock)
        {

            playerController.playerData.takeDamage(ad);
            playerController.StartCoroutine(playerController.processDamageOnCreature(ad));
        }

        yield return new WaitForSeconds(0.7f);

        shootDone = true;
    }
}
