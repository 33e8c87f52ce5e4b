/*
 * Performs a single hit on the player. A melee act runs up first, then the attack animation plays
 * and block or dodge is resolved on one AttackData. Damage lands at the animation's main event
 * unless the player blocked or dodged, and then the monster returns to its start position. One
 * named act on one enemy id becomes an unavoidable hit.
 */
using System.Collections;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterAttack : MonsterAct
{
    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {

        printActName();
        if (!isRanged)
            yield return StartCoroutine(enemyController.runToOpponentRoutine(enemyController.runToEnemySpeed));
        if (enemyController.animator != null)
            enemyController.animator.SetTrigger(triggerName);
        enemyController.resetAnimationTriggers();

        yield return enemyController.StartCoroutine(enemyController.waitForAnimationOpponentCanDodgeOrBlock());

        var ad = new AttackData();
        // The hit is rolled from the damage and spread set in Init. Only melee hits can be dodged,
        // every hit can be blocked, and crits are off.
        ad.damage = H.getRandomInRangeDeterministic(damage, damageRange);
        ad.damageType = DamageType;
        ad.isBlockable = true;
        ad.isMeleeAttack = !isRanged;
        if (!isRanged)
            ad.isDodgeable = true;

        ad.critChance = 0;
        ad.pointOfImpact = playerController.defaultMessageAnchor;

        enemyController.setCurrentAnimationNameHash();

        // Start of wm hack
        bool isWmKillingBow = IsWmKillingBlow(enemyController);
        // For that act the hit can be neither blocked nor dodged and deals three times the
        // character's max health. The flag is also passed on to takeDamage.
        if (isWmKillingBow)
        {
            ad.isDodgeable = false;
            ad.isBlockable = false;
            ad.damage = Singleton<Character>.Instance.MaxHealth * 3;
        }

        // End of wm hack
        playerController.playerData.BlockOrDodge(ad);

        yield return playerController.StartCoroutine(playerController.processDodgeOrBlockOnCreature(ad));

        // On a block or dodge, the rest of the saved animation is waited out and no damage is
        // applied.
        if(ad.didBlock || ad.didDodge)
        {
            yield return new WaitForSeconds(enemyController.timeLeftOnSavedAnimation());
        }
        else
        {
            // Start of wm hack
            yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());
            playerController.playerData.takeDamage(ad, isWmKillingBow);
            // End of wm hack

            playerController.StartCoroutine(playerController.processDamageOnCreature(ad));

            yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());
        }

        yield return StartCoroutine(enemyController.runToStartPosRoutine());

    }

    private bool IsWmKillingBlow(EnemyController enemyController)
    {
        // True only when the act name matches exactly and the enemy id is 7.
        return actName == "Into the void" && (int)enemyController.enemyData.enemyId == 7;
    }
}

/// <summary>
/// WORDS OF MACHU PICCHU HACK:
/// Changes to make WM bow an instasucceed on player.
/// 1. Parameter passed from MonsterAttack.cs:   playerController.playerData.takeDamage(ad, isWmKillingBow)
/// 2. Check done in PlayerData.takeDamage(...)
/// </summary>
