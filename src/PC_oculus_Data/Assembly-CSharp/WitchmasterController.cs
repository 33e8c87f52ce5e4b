using System.Collections;
using UnityEngine;

/// <summary>
/// Moves by a teleport animation instead of running, so every runSpeed argument is ignored.
/// </summary>
public class WitchmasterController : EnemyController
{
    private string animator_teleport = "teleport";

    public float teleportSpeed = 0.2f;


    public IEnumerator runTo(Vector3 targetPosition)
    {
        // ignore the Z (because of 3D reasons)
        targetPosition.z = creatureTransform.position.z;

        Vector3 diff = transform.position - targetPosition;
        var curDistance = diff.sqrMagnitude;

        // Skips the teleport when already within sqrt(0.1), about 0.32 units (sqrMagnitude below
        // 0.1).
        if (curDistance < .1f)
            yield break;

        // toggle  animation
        setAnimatorTrigger(animator_teleport);
        resetAnimationTriggers();

        // wait until teleport animation finished
        yield return StartCoroutine(waitForAnimationMainEvent1 ());

        // set new current created anmation
        setCurrentAnimationNameHash();

        // move
        yield return H.MoveToVectorRoutineJustX(creatureTransform, targetPosition, teleportSpeed, x => { });

        // wait until idle animation is set
        yield return StartCoroutine(waitForCurrentAnimationToFinish());

        // always toggle the idle animation at the end
        setAnimatorTrigger(animator_idle);
    }

    /// <summary>
    /// Fire-and-forget: returns before the teleport finishes.
    /// </summary>
    public override void runToOpponent(float runSpeed = 0f)
    {
        StartCoroutine(runTo(anchors.opponentFrontPosition.position));
    }

    public override void runToStartPos(float runSpeed = 0f)
    {
        StartCoroutine(runTo(anchors.creatureStartPosition.position));
    }

    /// <summary>
    /// Yields until the whole teleport sequence, idle trigger included, has completed.
    /// </summary>
    public override IEnumerator runToOpponentRoutine(float runSpeed = 0f)
    {
        yield return StartCoroutine(runTo(anchors.opponentFrontPosition.position));
    }

    public override IEnumerator runToStartPosRoutine(float runSpeed = 0f)
    {
        yield return StartCoroutine(runTo(anchors.creatureStartPosition.position));
    }
}
