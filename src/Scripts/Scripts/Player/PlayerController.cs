using System;
using System.Collections;
using UnityEngine;

// The player's side of a fight (and, in PVP, the opponent's): the counterpart of EnemyController.
public class PlayerController : CreatureController
{
    public PlayerData playerData;
    public CharacterAnimationController characterAnimationController;
    public CharacterAppearanceController characterAppearanceController;
    public OverWeaponActionsEffectManager owaeManager;
    public UIButton strikeButton;
    public UIButton dualStrikeButton;

    [HideInInspector]
    public BattleController battleController;

    private Animator animator
    {
        get { return characterAnimationController.animator; }
    }

    // Takes the battle controller's effect managers and wires the strike, dual strike and weapon action buttons to it.
    public void InitController(BattleController bc, PlayerData pd, Action<BattleAct> primaryClicked, Action<BattleAct, BattleAct> dualClicked, Action<BattleAct, UIButton> addActionToQueue)
    {
        battleController = bc;
        playerData = pd;
        oteManager = bc.oteManager;
        owaeManager = bc.owaeManager;
        rigidBody2D = GetComponent<Rigidbody2D>();
        playerData.transformAnchor = creatureTransform;

        Character character = pd.GetCharacter();
        HandHeldGUIElements left = characterAppearanceController.leftHandCharacterActions;
        HandHeldGUIElements right = characterAppearanceController.rightHandCharacterActions;
        left.inHand = HeldInHand.Left;
        right.inHand = HeldInHand.Right;
        left.actionClicked = addActionToQueue;
        right.actionClicked = addActionToQueue;
        left.setHandHeldActions(character.characterEquipment.GetEquipedItem(ItemSlotType.HandLeft) as HandHeld, character);
        right.setHandHeldActions(character.characterEquipment.GetEquipedItem(ItemSlotType.HandRight) as HandHeld, character, true);

        strikeButton.onClick.Clear();
        EventDelegate.Add(strikeButton.onClick, () => primaryClicked(getPrimaryDefaultAct()));
        dualStrikeButton.onClick.Clear();
        EventDelegate.Add(dualStrikeButton.onClick, () => dualClicked(right.defaultBattleAct, left.defaultBattleAct));
    }

    // The free strike of the hand that leads: the right one unless only the left still holds its weapon.
    BattleAct getPrimaryDefaultAct()
    {
        HandHeldGUIElements left = characterAppearanceController.leftHandCharacterActions;
        HandHeldGUIElements right = characterAppearanceController.rightHandCharacterActions;
        return left.isPrimaryHand && !right.isPrimaryHand ? left.defaultBattleAct : right.defaultBattleAct;
    }

    public override IEnumerator doDefaultAttack()
    {
        yield return StartCoroutine(doDefaultAttack(true));
    }

    IEnumerator doDefaultAttack(bool move)
    {
        HandHeldAct act = getPrimaryDefaultAct() as HandHeldAct;
        if (act == null)
        {
            yield break;
        }
        bool moved = act.move;
        act.move = move;
        yield return battleController.StartCoroutine(battleController.doAct(act, this, getOpponent()));
        act.move = moved;
    }

    public override CreatureData getCreatureData()
    {
        return playerData;
    }

    public override IEnumerator processDodgeOrBlockOnCreature(AttackData attackData)
    {
        if (attackData.didDodge)
        {
            characterAnimationController.dodge();
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<InBattleText>.Instance.CreateText(MonoSingleton<InBattleText>.Instance.dodgeText, attackData.pointOfImpact);
            yield return StartCoroutine(waitForCurrentAnimationToFinish());
        }
        else if (attackData.didBlock)
        {
            characterAnimationController.block();
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<InBattleText>.Instance.CreateText(MonoSingleton<InBattleText>.Instance.blockText, attackData.pointOfImpact);
            yield return StartCoroutine(waitForCurrentAnimationToFinish());
            if (attackData.didCounter && getOpponent() != null && getOpponent().getCreatureData().Health > 0)
            {
                MonoSingleton<InBattleText>.Instance.CreateText("COUNTER!", defaultMessageAnchor);
                yield return StartCoroutine(doDefaultAttack(false));
            }
        }
    }

    public override IEnumerator processDamageOnCreature(AttackData attackData)
    {
        gotHit();
        MonoSingleton<InBattleText>.Instance.CreateText(attackData.actualDamageTaken + " " + attackData.damageType.ToString().ToUpper(), attackData.pointOfImpact);
        if (attackData.didCrit)
        {
            MonoSingleton<InBattleText>.Instance.CreateText("CRITICAL HIT", attackData.pointOfImpact);
            MonoSingleton<FXManager>.Instance.spawnBloodCritFX(attackData.pointOfImpact);
        }
        else
        {
            MonoSingleton<FXManager>.Instance.spawnBloodFX(attackData.pointOfImpact);
        }

        if (attackData.didStun)
        {
            MonoSingleton<InBattleText>.Instance.CreateText("STUN!", attackData.pointOfImpact);
            playerData.stunned = true;
        }

        cameraShake(attackData, playerData.maxHealth, false);

        getOpponent().getCreatureData().CheckVampiricTouch(attackData.actualDamageTaken);
        yield break;
    }

    public override void gotHit()
    {
        characterAnimationController.gotHit(playerData);
    }

    public override float timeLeftOnCurrentAnimation()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.length * (1 - stateInfo.normalizedTime);
    }

    public override float timeLeftOnSavedAnimation()
    {
        if (lastAnimationNameHash == animator.GetCurrentAnimatorStateInfo(0).shortNameHash)
        {
            return timeLeftOnCurrentAnimation();
        }
        return 0;
    }

    public override void setCurrentAnimationNameHash()
    {
        lastAnimationNameHash = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
    }

    public override void turnAround()
    {
        characterAnimationController.flipPlayer();
    }

    public override void runToOpponent(float runSpeed = 0f)
    {
        characterAnimationController.runToEnemy(runSpeed);
    }

    public override void runToStartPos(float runSpeed = 0f)
    {
        characterAnimationController.runToStartPos(runSpeed);
    }

    public override IEnumerator runToOpponentRoutine(float runSpeed = 0f)
    {
        yield return StartCoroutine(characterAnimationController.runToEnemyRoutine(runSpeed));
    }

    public override IEnumerator runToStartPosRoutine(float runSpeed = 0f)
    {
        yield return StartCoroutine(characterAnimationController.runToStartPosRoutine(runSpeed));
    }

    public override void resetVelocity()
    {
        rigidBody2D.velocity = Vector2.zero;
    }

    public override void setEarthDomeEffect(bool visible)
    {
        characterAnimationController.setEffectEarthDome(visible);
    }
}
