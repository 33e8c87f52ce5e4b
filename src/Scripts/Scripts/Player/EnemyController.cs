/*
 * Drives a battle enemy: it picks and runs the enemy's action each turn, reacts to incoming hits
 * with animation, sound, floating text and effects, and moves the enemy between its start position
 * and the opponent. InitController must run first, because it fills the MonsterAct list that
 * getNextAttack filters by fight limits and health thresholds and then draws from with a weighted
 * roll. doActionsForTurn is the per-turn entry point: a stun uses up the turn, a phased act gets
 * its second phase on the following turn, and otherwise a new act is drawn and run. Three flags
 * are set by public callbacks, polled every frame by the waitFor coroutines and cleared together
 * by resetAnimationTriggers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using Puppet2D;
using UnityEngine;

public class EnemyController : CreatureController
{
    [HideInInspector]
    public Puppet2D_GlobalControl puppetController;

    /// <summary>
    /// Holds an act whose first phase already ran because its isPhased was set; doActionsForTurn
    /// runs its second phase on the next turn and then clears this field, so no new act is drawn
    /// that turn.
    /// </summary>
    public MonsterAct phasedMonsterAct;

    /// <summary>
    /// Fallback speed for the run routines: a runSpeed of exactly 0 is replaced by this value.
    /// </summary>
    public float runToEnemySpeed = 0.5f;

    [HideInInspector]
    public   Animator animator;

    /// <summary>
    /// Animator parameter and trigger names; these strings must match the Animator Controller's
    /// parameters, or SetInteger and SetTrigger will not reach the intended parameter.
    /// </summary>
    protected string animator_health = "health";
    protected string animator_run = "Run";
    protected string animator_idle = "Idle";
    protected string animator_gethit = "gethit";
    public EnemyData enemyData;

    /// <summary>
    /// Filled only by InitController from the MonsterAct components on this object; getNextAttack
    /// copies it into a new List, which throws if InitController has not run.
    /// </summary>
    private MonsterAct[] acts;

    /// <summary>
    /// Set by the callback methods below and read by the matching waitFor coroutines; each stays
    /// true until resetAnimationTriggers clears it.
    /// </summary>
    private bool animDodgeOrBlockTriggered;
    private bool animMainEvent1Triggered;

    private bool animMainEvent2Triggered;

    public void Start()
    {
        animator = GetComponent<Animator>();
        rigidBody2D = GetComponent<Rigidbody2D>();
        if (animator)
        {
            animator.SetInteger(animator_health, enemyData.Health);
        }
        puppetController = GetComponent<Puppet2D_GlobalControl>();
    }

    /// <summary>
    /// Pushes the current health into the animator every frame, so the animator's health parameter
    /// follows damage and healing without the damage code touching the animator.
    /// </summary>
    public void Update()
    {
        if (animator)
        {
            animator.SetInteger(animator_health, enemyData.Health);
        }
    }

    /// <summary>
    /// Links the data to this creature's transform, sets up resistances, fills health, then
    /// collects and initialises every MonsterAct on the object; the returned data is the same
    /// instance that getCreatureData hands out.
    /// </summary>
    public EnemyData InitController()
    {
        enemyData.transformAnchor = creatureTransform;
        enemyData.InitResistance();
        enemyData.healMaxInstant();
        acts = GetComponents<MonsterAct>();
        foreach (MonsterAct act in acts)
        {
            act.Init();
        }
        return enemyData;
    }

    public override IEnumerator doDefaultAttack()
    {
        // nothing to do here for now
        yield return null;
    }

    public override CreatureData getCreatureData()
    {
        return enemyData;
    }

    /// <summary>
    /// The dodge path plays an animation trigger and a sound before the text; the block path only
    /// waits and shows text. Both then wait for the current animation to finish, so the caller
    /// resumes after the reaction plays out.
    /// </summary>
    public override IEnumerator processDodgeOrBlockOnCreature(AttackData attackData)
    {
        if (attackData.didDodge)
        {
            animator.SetTrigger("dodge");
            MasterAudio.PlaySoundAndForget("dodge");
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<InBattleText>.Instance.CreateText(MonoSingleton<InBattleText>.Instance.dodgeText,
                attackData.pointOfImpact);
            
            yield return StartCoroutine(waitForCurrentAnimationToFinish());
        }
        else if (attackData.didBlock)
        {
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<InBattleText>.Instance.CreateText(MonoSingleton<InBattleText>.Instance.blockText,
                attackData.pointOfImpact);
            
            yield return StartCoroutine(waitForCurrentAnimationToFinish());
        }
    }

    /// <summary>
    /// Plays the hit reaction, floats the damage and type, then either a crit label or the
    /// effectiveness label, never both. Blood effects and camera shake scale with the hit, and the
    /// opponent's data receives the damage taken so its vampiric touch can apply.
    /// </summary>
    public override IEnumerator processDamageOnCreature(AttackData attackData)
    {
        gotHit();
        MonoSingleton<InBattleText>.Instance.CreateText(attackData.actualDamageTaken + " " + attackData.damageType.ToString().ToUpper(), attackData.pointOfImpact);
        if (attackData.didCrit)
        {
            MonoSingleton<InBattleText>.Instance.CreateText("CRITICAL HIT", attackData.pointOfImpact);
        }
        else if (attackData.effectiveness != DamageEffectiveness.NONE)
        {
            // only show text if the damage is effective (either strong or weak)
            MonoSingleton<InBattleText>.Instance.CreateText(attackData.effectiveness.ToString(), attackData.pointOfImpact);
        }

        if (attackData.didCrit)
        {
            MonoSingleton<FXManager>.Instance.spawnBloodCritFX(attackData.pointOfImpact);
        }
        else
        {
            MonoSingleton<FXManager>.Instance.spawnBloodFX(attackData.pointOfImpact);
        }

        if (attackData.didStun)
        {
            MonoSingleton<InBattleText>.Instance.CreateText("STUN!", attackData.pointOfImpact);
            // The flag is only consumed at the start of this enemy's next doActionsForTurn, so a
            // stun skips exactly one turn.
            getCreatureData().stunned = true;
        }

        cameraShake(attackData, enemyData.maxHealth, true);

        getOpponent().getCreatureData().CheckVampiricTouch(attackData.actualDamageTaken);
        yield break;
    }

    /// <summary>
    /// A stunned enemy shows text, clears the flag and waits one second instead of acting. When an
    /// act's isPhased is set, it is stored after it runs and its second phase replaces the next
    /// turn's draw.
    /// </summary>
    public IEnumerator doActionsForTurn(Transform attackEnemyAt, PlayerController playerController)
    {
        if (getCreatureData().stunned)
        {
            MonoSingleton<InBattleText>.Instance.CreateText("STUNNED!", defaultMessageAnchor);
            getCreatureData().stunned = false;
            yield return new WaitForSeconds(1f);
        }
        else
        {
            if (phasedMonsterAct != null)
            {
                yield return StartCoroutine(phasedMonsterAct.PerformActSecondPhase(playerController, this));
                phasedMonsterAct = null;
                yield break;
            }
            MonsterAct mact = getNextAttack();
            yield return StartCoroutine(mact.PerformAct(playerController, this));
            if (mact.isPhased)
            {
                phasedMonsterAct = mact;
            }
        }
    }

    /// <summary>
    /// Filters a copy of acts and keeps the original intact. Example: at 30 of 100 health the
    /// percent is 0.3; an act with doOnlyBelowHealth 0.5 stays, an act with doOnlyAboveHealth 0.5
    /// is removed, and a threshold of 0 disables that check.
    /// </summary>
    public MonsterAct getNextAttack()
    {
        float currentHealthPercent = enemyData.Health/(float) enemyData.maxHealth;
        
        List<MonsterAct> monsterActs = new List<MonsterAct>(acts);
        // remove all MonsterActs where the fight-limit is set and used up
        monsterActs.RemoveAll(x => x.limitPerFight > 0 && x.limitPerFightLeft <= 0);

        // remove all MonsterActs where the doOnlyBelow% is valid but currentEnemyHealth is higher
        monsterActs.RemoveAll(x => x.doOnlyBelowHealth > 0 && currentHealthPercent >= x.doOnlyBelowHealth);

        // remove all MonsterActs where the doOnlyAbove% is valid but currentEnemyHealth is lower
        monsterActs.RemoveAll(x => x.doOnlyAboveHealth > 0 && currentHealthPercent <= x.doOnlyAboveHealth);

        // returns a ready-to-go monsterAct
        return returnThisAttack(getRandomActFromList(monsterActs));
    }

    public override void setCurrentAnimationNameHash()
    {
        lastAnimationNameHash = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
    }


    /// <summary>
    /// This decrement is what eventually removes a limited act: with limitPerFight 2 and
    /// limitPerFightLeft 2, two picks bring the count to 0, and getNextAttack then filters the act
    /// out for the rest of the fight.
    /// </summary>
    private MonsterAct returnThisAttack(MonsterAct ma)
    {
        // check if this MonsterAct has a limitPerFight
        // if so, decrease the limitPerFight in the level's memory
        if (ma.limitPerFightLeft > 0)
        {
            ma.limitPerFightLeft--;
            H.print("Decreasing limitPerFight to " + ma.limitPerFightLeft + " for attack " + ma.actName);
        }

        // limit cannot go below zero
        if (ma.limitPerFightLeft < 0)
        {
            Debug.LogWarning("MonsterAct limit is below 0!");
        }

        return ma;
    }

    public override void gotHit()
    {
        setAnimatorTrigger(animator_gethit);
        MasterAudio.PlaySoundAndForget(getGetHitSound());
    }

    /// <summary>
    /// Maps the rig type to a sound name; any rig type not listed here gets the rat sound.
    /// </summary>
    private string getGetHitSound()
    {
        switch (enemyData.rigType)
        {
            case RigType.HUMANOID_MALE:
                return "male_npc_gethit";
            case RigType.HUMANOID_FEMALE:
                return "female_npc_gethit";
            case RigType.CANINE:
                return "canine_gethit";
            case RigType.GHOST:
                return "ghost_gethit";
            case RigType.RODENT:
                return "rat_gethit";
            case RigType.TROLL:
                return "troll_gethit";
            case RigType.SKINCRAWLER:
                return "skinwalker_gethit";
            case RigType.DRAGONLING:
                return "ghost_gethit";
            case RigType.BOAR:
                return "boar_gethit";
            case RigType.WITCHMASTER:
                return "male_npc_gethit";
        }
        return "rat_gethit";
    }

    /// <summary>
    /// Weighted draw: each act's probability is its weight, and sum is the total weight that the
    /// roll is made against.
    /// </summary>
    private MonsterAct getRandomActFromList(List<MonsterAct> acts)
    {
        int sum = 0;
        List<ObscuredInt> o = acts.Select(x => x.probability).ToList();
        foreach (ObscuredInt probability in o)
        {
            sum = sum + probability;
        }

        // Sorting ascending by weight fixes the walk order, so the same roll always lands on the
        // same act for a given set of weights.
        acts = acts.OrderBy(x => (int)x.probability).ToList();
        foreach (MonsterAct act in acts)
        {
            H.print(act.actName + " " + act.probability);
        }

        int monsterRoll = H.RangeDeterministic(0, sum);
        H.print("Sum: " + sum + ". Enemy roll: " + monsterRoll + ".");

        // Subtracts each weight from the roll until the roll falls inside one. Example: weights
        // 10, 30, 60 and roll 25; 25 is not below 10, leaving 15; 15 is below 30, so the second
        // act is chosen.
        foreach (MonsterAct act in acts)
        {
            if (monsterRoll < act.probability)
            {
                return act;
            }
            else
            {
                monsterRoll = monsterRoll - act.probability;
            }
        }

        // Reached only when no weight range holds the roll; the fallback is the first act after
        // sorting, which is the one with the lowest weight.
        string creatureName = "NULL";
        if (enemyData != null)
             creatureName = enemyData.Name;

        Debug.LogWarning("Did not find any MonsterAct for enemy " + creatureName +
                         "! Taking first act: " + acts.FirstOrDefault().actName);
        return acts.FirstOrDefault();
    }

    public override void resetVelocity()
    {
        rigidBody2D.velocity = Vector2.zero;
    }

    /// <summary>
    /// Remaining seconds of layer 0's current state: a 2-second clip at normalizedTime 0.75 gives 2
    /// × 0.25 = 0.5. Without an animator it returns 0.
    /// </summary>
    public float getTimeLeftForCurrentAnimation()
    {
        if (animator == null)
        {
            return 0;
        }
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.length*(1f - stateInfo.normalizedTime);
    }

    /// <summary>
    /// Only x is animated toward the target, and z is pinned to the creature's own z. Facing is set
    /// before the run trigger, and the idle trigger and a reset of animator speed to 1 follow
    /// arrival.
    /// </summary>
    public IEnumerator runTo(Vector3 targetPosition, float speed)
    {
        targetPosition.z = creatureTransform.position.z;
        Vector3 diff = transform.position - targetPosition;
        float curDistance = diff.sqrMagnitude;
        H.print("current distance: " + curDistance);

        // Compares squared distance, so 0.1 means about 0.316 units; closer than that, the enemy
        // stays put and no run or idle trigger fires.
        if (curDistance < 0.1f)
        {
            yield break;
        }

        // True when the target lies to the left of the enemy; the flip is set to its negation for
        // the run.
        bool leftToRight = creatureTransform.position.x > targetPosition.x;
        if (puppetController != null)
        {
            flipPlayer(true == !leftToRight);
        }
        setAnimatorTrigger(animator_run);

        yield return H.MoveToVectorRoutineJustX(creatureTransform, targetPosition,
            speed,
            x => { return; });

        if (animator != null)
        {
            animator.speed = 1;
        }
        setAnimatorTrigger(animator_idle);

        // After arriving, flip keeps its current value when the target was to the left and becomes
        // false otherwise.
        if (puppetController != null)
        {
            flipPlayer(leftToRight == true && puppetController.flip);
        }
    }

    protected void setAnimatorTrigger(string trigger)
    {
        H.print("Trying to set enemy animator trigger " + trigger);
        if (animator != null)
        {
            animator.SetTrigger(trigger);
        }
    }

    public void flipPlayer(bool flip)
    {
        puppetController.flip = flip;
    }

    public override void turnAround()
    {
        puppetController.flip = (true == !puppetController.flip);
    }

    public override void runToOpponent(float runSpeed = 0)
    {
        StartCoroutine(runToOpponentRoutine(runSpeed));
    }

    public override void runToStartPos(float runSpeed = 0f)
    {
        StartCoroutine(runToStartPosRoutine(runSpeed));
    }

    public override IEnumerator runToOpponentRoutine(float runSpeed = 0)
    {
        // Zero is the "not given" value of the default parameter and selects runToEnemySpeed.
        if (runSpeed==0f) runSpeed = runToEnemySpeed;
        yield return StartCoroutine(runTo(anchors.opponentFrontPosition.position, runSpeed));
    }

    public override IEnumerator runToStartPosRoutine(float runSpeed = 0)
    {
        if (runSpeed == 0f) runSpeed = runToEnemySpeed;
        yield return StartCoroutine(runTo(anchors.creatureStartPosition.position, runSpeed));
    }

    public override float timeLeftOnCurrentAnimation()
    {
        return animator.GetCurrentAnimatorStateInfo(0).length*(1 - animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }

    /// <summary>
    /// Meaningful only after setCurrentAnimationNameHash has stored a state; if a different state
    /// is now playing, the stored one has ended and 0 is returned.
    /// </summary>
    public override float timeLeftOnSavedAnimation()
    {
        if (lastAnimationNameHash == animator.GetCurrentAnimatorStateInfo(0).shortNameHash)
        {
            return animator.GetCurrentAnimatorStateInfo(0).length*(1 - animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        }
        return 0;
    }

    /// <summary>
    /// These three callbacks only raise flags, so the turn logic can wait on them through the
    /// coroutines below.
    /// </summary>
    public void animationOpponentCanDodgeOrBlock()
    {
        animDodgeOrBlockTriggered = true;
    }

    public void animationMainEvent1()
    {
        animMainEvent1Triggered = true;
    }

    public void animationMainEvent2()
    {
        animMainEvent2Triggered = true;
    }

    /// <summary>
    /// Polls once per frame until the flag is set. If resetAnimationTriggers was not called since
    /// the last use, the flag is still true and the wait ends immediately.
    /// </summary>
    public IEnumerator waitForAnimationOpponentCanDodgeOrBlock()
    {
        while (!animDodgeOrBlockTriggered)
        {
            yield return null;
        }
    }

    public IEnumerator waitForAnimationMainEvent1()
    {
        while (!animMainEvent1Triggered)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Turns off this enemy's physics, launches the projectile toward a point 0.3 above the
    /// opponent's center of mass so it arrives in tImpact seconds, starts the opponent's dodge or
    /// block reaction shortly before impact, then turns physics back on and destroys the projectile
    /// 5 seconds later.
    /// </summary>
    public IEnumerator shootProjectileAndWaitForCollision(GameObject prefab, Transform fromHere, AttackData ad,float tImpact=0.3f,bool rotate=false)
    {
        rigidBody2D.simulated = false;
        GameObject projectile = (GameObject) Instantiate(prefab, fromHere.position, Quaternion.identity);
        Vector2 centerOfMassEnemy = getOpponent().rigidBody2D.worldCenterOfMass;
        Vector3 hit = new Vector3(centerOfMassEnemy.x, centerOfMassEnemy.y+0.3f, projectile.transform.position.z);
        Vector2 calculatedVelocity = H.calculateBestThrowSpeed(projectile.transform.position, hit, tImpact);
        Rigidbody2D throwThis = projectile.GetComponent<Rigidbody2D>();

        // Spin scales with projectile mass: mass 2 gives scalar 0.2 and torque 400 × 0.2 = 80.
        float scalar = throwThis.mass / 10;
        throwThis.velocity = calculatedVelocity;
        if (rotate)
        {
            throwThis.AddTorque((400 * scalar), ForceMode2D.Force);
        }
     // Starts the reaction 0.2 s before impact: tImpact 0.3 waits 0.1 s, then the remaining 0.2 s.
     // For tImpact below 0.2 the first wait clamps to 0 and the whole flight time comes after the
     // reaction starts.
     float waitForBlock = Mathf.Clamp(tImpact-0.2f,0,100);
        yield return new WaitForSeconds(waitForBlock);
        StartCoroutine(getOpponent().processDodgeOrBlockOnCreature(ad));
        yield return new WaitForSeconds(tImpact-waitForBlock);
        enableSimulatedCreaturePhysics();
        Destroy(projectile, 5);
    }

    private void enableSimulatedCreaturePhysics()
    {
        rigidBody2D.simulated = true;
    }             

    public IEnumerator waitForAnimationMainEvent2()
    {
        while (!animMainEvent2Triggered)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Must be called before a new act waits on the flags, since nothing else sets them back to
    /// false.
    /// </summary>
    public void resetAnimationTriggers()
    {
        animDodgeOrBlockTriggered = false;
        animMainEvent1Triggered = false;
        animMainEvent2Triggered = false;
    }

    public override void setEarthDomeEffect(bool visible)
    {
    }
}
