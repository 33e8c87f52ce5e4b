/*
 * Bobs the object up and down between two local points, easing at each end. The offset shifts both
 * points, and the result is raised by 0.75.
 */
using UnityEngine;

public class MoveObjectBetweenPoints : MonoBehaviour
{
	private Vector3 frometh;

	private Vector3 untoeth;

	public float secondsForOneLength;

	public float movementDistance;

	public float startOffset;

	private void Start()
	{
		frometh = base.transform.localPosition + this.startOffset * Vector3.up;
		this.untoeth = base.transform.localPosition = base.transform.localPosition + Vector3.up * this.movementDistance;
		this.untoeth += this.startOffset * Vector3.up;
	}

	private void Update()
	{
		// PingPong runs from 0 to 1 and back once every two periods of secondsForOneLength.
		base.transform.localPosition = Vector2.Lerp(this.frometh, this.untoeth, Mathf.SmoothStep(0f, 1f, Mathf.PingPong(Time.time / this.secondsForOneLength, 1f))) + new Vector2(0f, 0.75f);
	}
}
