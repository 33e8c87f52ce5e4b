/*
 * Moves a coin along a quadratic Bezier curve in local space. The curve runs from a start to an
 * end position through a control point picked at random in Start from a set of fixed downward
 * offsets.
 */
using UnityEngine;

public class CoinMovement : MonoBehaviour
{

    private float duration = 0.3f;

    private float currentDuration;

    private Vector3 _startPos = new Vector3(0, 0, 0);
    
    private Vector3 _endPos = new Vector3(0, 0, 0);

    private Vector3 cp;

    private bool _play;

    void Start()
    {
        
        cp = GetControlPosition();
    }

    void Update()
    {
        if (_play)
        {
            // t is elapsed time over duration. The position is computed before time advances, so
            // the first frame sits exactly at the start. Example: 0.15 of 0.3 seconds gives t 0.5,
            // which is a quarter of start plus half the control point plus a quarter of end.
            transform.localPosition = CalculateBezierPoint(currentDuration / duration, _startPos, _endPos, cp);
            currentDuration += Time.deltaTime;
        }
    }

    /// <summary>
    /// time sets the duration; note that endPos comes before startPos in the parameter list.
    /// </summary>
    public void Play(float time, Vector3 endPos, Vector3 startPos)
    {
        duration = time;
        _play = true;
        _endPos = endPos;
        _startPos = startPos;
    }

    private Vector3 CalculateBezierPoint(float t, Vector3 startPosition, Vector3 endPosition, Vector3 controlPoint)
    {
        float u = 1f - t;
        float tt = u * u;

        Vector3 p = tt * startPosition;
        p += 2f * u * t * controlPoint;
        p += t * t * endPosition;
        return p;
    }

    private Vector3 GetControlPosition()
    {
        int random = H.RangeRandom(1, 7);

        if (random == 1)
        {
            return new Vector3(0,-200,0);
        }
        if (random == 2)
        {
            return new Vector3(0, -175, 0);
        }
        if (random == 3)
        {
            return new Vector3(0, -150, 0);
        }
        if (random == 4)
        {
            return new Vector3(0, -100, 0);
        }
        if (random == 5)
        {
            return new Vector3(0, -50, 0);
        }
        if (random == 6)
        {
            return new Vector3(0, -250, 0);
        }
        if (random == 7)
        {
            return new Vector3(0, 0, 0);
        }
        return new Vector3();

    }

}
