/*
 * Base component for one monster battle action. It holds per-act settings edited in the Inspector,
 * derives the act's base damage and damage spread from the enemy's level in Init, and leaves the
 * real behaviour to PerformAct and PerformActSecondPhase overrides, which run as coroutines. Init
 * must run before an override reads damage or damageRange, since only Init sets them.
 */
using System.Collections;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;


public class MonsterAct : MonoBehaviour
{
    public string actName;
    public ObscuredInt probability;

    public ObscuredFloat doOnlyBelowHealth;
    public ObscuredFloat doOnlyAboveHealth;
    public ObscuredInt limitPerFight;
    [HideInInspector]
    public ObscuredInt limitPerFightLeft;

    public ObscuredBool isRanged;
    public ObscuredString triggerName;
    [HideInInspector]
    public ObscuredBool isPhased;

    [HideInInspector]
    public ObscuredFloat calculatedProbability;

    public ObscuredInt damageOffset;
    public ObscuredFloat damageRangeOffset;
    protected ObscuredInt damage;
    protected ObscuredFloat damageRange;

    public DamageType DamageType;

    public virtual void Init()
    {
        // Restores the per-fight use counter from its configured limit.
        limitPerFightLeft = limitPerFight;

        int enemyLevel = (int)GetComponent<EnemyController>().enemyData.Level;

        // Example with a per-level value of 4, a base of 5, an offset of 2 and level 3: 3*4+2+5 =
        // 19. A negative result becomes 1, but a result of zero is kept.
        damage = enemyLevel * GameConstants.MonsterAttackValuePerLevel + damageOffset +
                 GameConstants.MonsterAttackValueBase;
        if (damage < 0)
            damage = 1;
        damageRange = GameConstants.MonsterDamageRangePerLevel + damageRangeOffset;

        // An act left at None deals Blunt damage.
        if (DamageType == DamageType.None)
            DamageType = DamageType.Blunt;
    }

    public virtual IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {
        //Act method must be override.
        return null;
    }
    public virtual IEnumerator PerformActSecondPhase(PlayerController playerController, EnemyController enemyController)
    {
        //2nd Phase act method must be override.
        return null;
    }

    protected virtual void printActName()
    {
        if (actName != null)
            H.print("Performing act " + actName + "!");
    }
}
