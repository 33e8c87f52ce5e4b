/*
 * Fires combo projectiles at the player from a fixed spawn point without moving the monster, one
 * per main animation event, and splits the rolled damage evenly between them. Each projectile runs
 * in its own coroutine on the enemy controller, so several can be in flight while the act waits
 * for the animation to end.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterComboRangedAttack : MonsterAct
{
    public ObscuredInt combo = 2;
    public GameObject projectilePrefab;
    public Transform projectileSpawnPoint;
    public bool projectileRotate;
    public float projectileTImpact = 0.3f;
    bool shootDone;
    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {

        printActName();

        if (enemyController.animator != null)
            enemyController.animator.SetTrigger(triggerName);
        var combosDone = 0;

        var ad = new AttackData();
        ad.damage = H.getRandomInRangeDeterministic(damage, damageRange);

        ad.damage = ad.damage / combo;

        ad.damageType = DamageType;
        ad.isMeleeAttack = false;
        ad.isBlockable = true;
        ad.critChance = 0;
        ad.pointOfImpact = playerController.defaultMessageAnchor;
        enemyController.setCurrentAnimationNameHash();
        // Resolved once for the whole volley. Dodge is left at the AttackData default.
        playerController.playerData.BlockOrDodge(ad);

        while (combosDone < combo)
        {
            enemyController.resetAnimationTriggers();
            yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());
            // Started but not awaited: the next loop pass waits for the next main event while this
            // projectile is still travelling.
            enemyController.StartCoroutine(shootProjectile(playerController, enemyController, ad));
            combosDone++;
        }


        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());



    }

    IEnumerator shootProjectile(PlayerController playerController, EnemyController enemyController, AttackData ad)
    {
        yield return enemyController.shootProjectileAndWaitForCollision(projectilePrefab, projectileSpawnPoint, ad, projectileTImpact, projectileRotate);

        // Damage lands only after the collision, and only if the player was neither blocking nor
        // dodging and is still alive.
        if (!ad.didDodge && !ad.didBlock)
        {
            if (playerController.playerData.Health > 0)
            {
                playerController.playerData.takeDamage(ad);
                playerController.StartCoroutine(playerController.processDamageOnCreature(ad));
            }

        }

    }
}
