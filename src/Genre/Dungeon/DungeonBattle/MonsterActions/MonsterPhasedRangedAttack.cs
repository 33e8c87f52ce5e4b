/*
 * Two-phase ranged act. Init marks it as phased, and the first phase only plays its trigger and
 * waits one second without dealing damage. The second phase fires combo projectiles using a
 * boosted damage roll that is split between them. Block or dodge is resolved once for the whole
 * volley, and each projectile resolves its hit in its own coroutine.
 */
using System.Collections;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterPhasedRangedAttack : MonsterAct
{
    public ObscuredInt combo = 2;
    public GameObject projectilePrefab;
    public Transform projectileSpawnPoint;
    public bool projectileRotate;
    public float projectileTImpact = 0.3f;

    public ObscuredString secondPhaseTrigger;
    bool shootDone;
    public float phasedDamageMultiplier = 2.5f;

    // Config methods

    public override void Init()
    {
        base.Init();
        // base.Init leaves isPhased alone, so this override is the only code shown that sets it.
        isPhased = true;
    }

    // Event handlers

    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {
        printActName();

        if (enemyController.animator != null)
            enemyController.animator.SetTrigger(triggerName);

        // Fixed one-second pause. No AttackData is built in this phase.
        yield return new WaitForSeconds(1);
    }

    public override IEnumerator PerformActSecondPhase(PlayerController playerController, EnemyController enemyController)
    {
        printActName();

        if (enemyController.animator != null)
            enemyController.animator.SetTrigger(secondPhaseTrigger);

        var combosDone = 0;

        var ad = new AttackData();
        // Example: a damage of 20 times 2.5 gives 50. The spread is applied to 50 and the result
        // is split across combo, so with combo 2 each projectile carries about 25.
        int dmg = Mathf.RoundToInt(damage * phasedDamageMultiplier);
        ad.damage = H.getRandomInRangeDeterministic(dmg, damageRange);

        ad.damage = ad.damage / combo;

        ad.damageType = DamageType;
        ad.isMeleeAttack = false;
        ad.isBlockable = true;
        ad.critChance = 0;
        ad.pointOfImpact = playerController.defaultMessageAnchor;
        enemyController.setCurrentAnimationNameHash();
        playerController.playerData.BlockOrDodge(ad);

        while (combosDone < combo)
        {
            enemyController.resetAnimationTriggers();
            yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());
            // Started without waiting, so projectiles can overlap while the next main event is
            // awaited.
            enemyController.StartCoroutine(shootProjectile(playerController, enemyController, ad));
            combosDone++;
        }


        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());
    }

    IEnumerator shootProjectile(PlayerController playerController, EnemyController enemyController, AttackData ad)
    {
        yield return enemyController.shootProjectileAndWaitForCollision(projectilePrefab, projectileSpawnPoint, ad, projectileTImpact, projectileRotate);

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
