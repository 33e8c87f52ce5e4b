/*
 * After 0.1 seconds, sets the TweenPosition to move from the current local position by x and y;
 * for example, an x of 10 moves ten units right.
 */
using UnityEngine;

public class PotionArrow : MonoBehaviour {

    public int x;
    public int y;
    void Start () {
        Invoke("DoTween", 0.1f);
    }

    void DoTween () {
        TweenPosition tween = GetComponent<TweenPosition>();
        tween.from = transform.localPosition;
        tween.to = new Vector3(transform.localPosition.x + x, transform.localPosition.y + y, transform.localPosition.z);
    }
}
