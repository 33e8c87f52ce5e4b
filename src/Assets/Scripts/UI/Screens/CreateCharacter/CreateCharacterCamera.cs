/*
 * Moves the character-creation camera between far, near and very-near anchor transforms. Each
 * public move starts a coroutine that sets isMoving, moves smoothly to the anchor over moveTime
 * and then clears the flag. A request made while a move is running is ignored instead of queued.
 */
using System.Collections;
using UnityEngine;

public class CreateCharacterCamera : MonoBehaviour
{
    public Transform farPosition;

    public Transform nearPosition;

    public Transform veryNearPosition;

    /// <summary>
    /// Set for the whole length of a move; the public move methods check it so two moves never run
    /// at once.
    /// </summary>
    private bool isMoving;

    public float moveTime = 0.5f;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Ignored while another move is running.
    /// </summary>
    public void moveVeryClose()
    {
        if (!isMoving)
        {
            StartCoroutine(moveVeryCloseRoutine());
        }
    }

    public void moveClose()
    {
        if (!isMoving)
        {
            StartCoroutine(moveCloseRoutine());
        }
    }

    private IEnumerator moveCloseRoutine()
    {
        isMoving = true;
        // The routine waits for the full move to finish before clearing isMoving, so the flag
        // covers the whole move.
        yield return StartCoroutine(H.smoothMoveTo(base.transform, nearPosition.position, moveTime));
        isMoving = false;
    }

    private IEnumerator moveVeryCloseRoutine()
    {
        isMoving = true;
        yield return StartCoroutine(H.smoothMoveTo(base.transform, veryNearPosition.position, moveTime));
        isMoving = false;
    }

    public void moveFar()
    {
        if (!isMoving)
        {
            StartCoroutine(moveFarRoutine());
        }
    }

    /// <summary>
    /// Public, so a caller can start it directly, which skips the isMoving check in moveFar.
    /// </summary>
    public IEnumerator moveFarRoutine()
    {
        isMoving = true;
        yield return StartCoroutine(H.smoothMoveTo(base.transform, farPosition.position, moveTime));
        isMoving = false;
    }
}
