/*
 * Moves the title-screen camera back and forth between two anchor transforms in a loop that starts
 * in Start.
 */
using System.Collections;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform moveFrom;

    public Transform moveTo;

    public float speed = 2f;

    public bool moving = true;

    private void Start()
    {
        StartCoroutine(lerpBetweenPoints());
    }

    private IEnumerator lerpBetweenPoints()
    {
        // moving is checked only after both legs finish, so setting it false stops the camera at
        // moveFrom once the current round trip completes.
        while (moving)
        {
            yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(base.transform, moveTo.position, speed));
            yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(base.transform, moveFrom.position, speed));
        }
    }
}
