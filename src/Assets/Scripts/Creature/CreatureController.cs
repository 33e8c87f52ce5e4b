/*
 * Abstract base for battle creatures. Subclasses supply the attack, damage, dodge, movement and
 * animation routines. This class stores the opponent reference and provides an animation wait and
 * a camera shake scaled by damage.
 */
using UnityEngine;
using System.Collections;

public abstract class CreatureController : MonoBehaviour {
    public OverTurnsEffectManager oteManager;
    public Transform creatureTransform; // creature transform
    public Transform defaultMessageAnchor, frontAnchor, backAnchor;
    protected CreatureController opponent;  // opponent controller
    [HideInInspector]
    public Rigidbody2D rigidBody2D;
    public bool isPickedUp;
    public BattleAnchors anchors;
    public OverTimeElemntsManager oteElementsManager;

    public abstract IEnumerator doDefaultAttack (); // attack animation for creature
    public abstract IEnumerator processDamageOnCreature(AttackData attackData);
    public abstract IEnumerator processDodgeOrBlockOnCreature(AttackData attackData);
    public abstract float timeLeftOnCurrentAnimation ();//creature animator
    public abstract float timeLeftOnSavedAnimation ();
    public abstract void setCurrentAnimationNameHash (); //creature animator
    public abstract void gotHit (); //creature animator
    public abstract CreatureData getCreatureData(); 
    public abstract void turnAround();
    public abstract void runToOpponent(float runSpeed = 0f);
    public abstract void runToStartPos(float runSpeed = 0f);
    public abstract IEnumerator runToOpponentRoutine(float runSpeed = 0f);
    public abstract IEnumerator runToStartPosRoutine(float runSpeed = 0f);
    public abstract void resetVelocity();
    public abstract void setEarthDomeEffect(bool visible);

    // battle related
    protected int lastAnimationNameHash = 0;
    /// <summary>
    /// Yields for whatever time the subclass reports as left on the current animation.
    /// </summary>
    public IEnumerator waitForCurrentAnimationToFinish () {
        float waitTime = timeLeftOnCurrentAnimation();
        H.print("Wait for animation to end, "+ waitTime +" more seconds.");
        yield return new WaitForSeconds(waitTime);
    }

    /**************************************
    *** Getters and Setters
    * ************************************/
     public CreatureController getOpponent () {
        return opponent;
    }

    public void setOpponent (CreatureController creatureController) {
        opponent = creatureController;
    }

    /// <summary>
    /// Crits always shake hard. Other hits shake only for the non-enemy side, scaled by the
    /// damage's share of max health. Example with maxHealth 100: 30 damage gives 0.3, below 0.35,
    /// so 0; 50 gives 0.4; 90 gives 0.8, clamped to 0.7.
    /// </summary>
    public void cameraShake (AttackData attackData, int maxHealth, bool isEnemy) {

        if(attackData.didCrit) {
            cameraShakeCrit ();
            return;
        }
                
        if (isEnemy)
            return;

        // Damage is truncated to an int before dividing, so 49.9 counts as 49.
        float strength = (int) attackData.actualDamageTaken / (float) maxHealth;

        if (strength < 0.35f) {
            strength = 0f;
        }
        else {
            strength -= 0.1f;
        }

        strength = Mathf.Clamp (strength, 0, .7f);

        CameraShake.Shake (new Vector3 (strength, strength, 0), 0.5f);

    }

    private void cameraShakeCrit () {
        CameraShake.Shake (new Vector3 (0.9f, 0.9f, 0), 0.8f);
    }
}
