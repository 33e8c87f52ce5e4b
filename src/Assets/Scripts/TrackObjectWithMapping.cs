/*
 * Each frame, maps Target's position from the targetMin..targetMax rectangle onto the myMin..myMax
 * rectangle by linear interpolation and moves this object there, keeping its own z.
 */
using UnityEngine;

public class TrackObjectWithMapping : MonoBehaviour
{
    public Transform Target;

    public Vector2 myMin;
    public Vector2 myMax;

    public Vector2 targetMin;
    public Vector2 targetMax;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 target = Target.position;

        // The fraction along each axis is not clamped. For example, target x 15 with targetMin.x
        // 10 and targetMax.x 30 gives 0.25, and with myMin.x 0 and myMax.x 8 this object lands at
        // x 2. Equal min and max values divide by zero.
        float xProcent = (target.x - targetMin.x) / (targetMax.x - targetMin.x);
        float yProcent = (target.y - targetMin.y) / (targetMax.y - targetMin.y);

        float totalMyXDistance = myMax.x - myMin.x;
        float totalMyYDistance = myMax.y - myMin.y;

        float myX = myMin.x + totalMyXDistance * xProcent;
        float myY = myMin.y + totalMyYDistance * yProcent;

        transform.position = new Vector3(myX, myY, transform.position.z);
    }
}
