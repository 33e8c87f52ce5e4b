/*
 * Spawns a spell object at the player's start anchor at the animation's main event, then damages
 * the player five frames later. BlockOrDodge is never called, so nothing here lets the player
 * block or dodge and the damage always lands.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterSpellDamage : MonsterAct
{

    public GameObject spellPrefab;

    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {

        printActName();

        if (enemyController.animator != null)
            enemyController.animator.SetTrigger(triggerName);

        enemyController.resetAnimationTriggers();

        // Built before the main event, with damage rolled from the damage and spread set in Init.
        var ad = new AttackData();
        ad.damage = H.getRandomInRangeDeterministic(damage, damageRange);
        ad.damageType = DamageType;
        ad.isMeleeAttack = false;
        ad.critChance = 0;
        ad.pointOfImpact = playerController.defaultMessageAnchor;

        yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());
        enemyController.setCurrentAnimationNameHash();

        var projectile = (GameObject)Instantiate(spellPrefab, MonoSingleton<GlobalAnchorManager>.Instance.playerStartPosition.position, Quaternion.identity);

        // Five single-frame yields separate the spell's creation from the damage.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        playerController.playerData.takeDamage(ad);
        playerController.StartCoroutine(playerController.processDamageOnCreature(ad));
        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());
    }
}
