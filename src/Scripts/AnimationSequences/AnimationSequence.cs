/*
 * Base asset for one step of an animation sequence. Subclasses override its virtual hooks, and by
 * default PlaySequence waits one end of frame.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AnimationSequence : ScriptableObject
{
	public float preWait;
	public float postWait;

	public int jumpToSequence;
	public bool sequenceDone;

	public bool IsAsync;

	public virtual void DoUpdate()
	{
	}

	public virtual IEnumerator PlaySequence(SequenceJumper sequenceJumper)
	{
		yield return new WaitForEndOfFrame();
	}

	public virtual void DrawGizmo()
	{
	}

	public IEnumerator WaitForAnimationToFinish(SequenceJumper sequenceJumper)
	{
		// Sets the jump target, then polls sequenceDone every 0.05 seconds until something else
		// sets it.
		sequenceJumper.indexToJumpTo = jumpToSequence;
		while (!sequenceDone)
			yield return new WaitForSeconds(0.05f);
	}

}
