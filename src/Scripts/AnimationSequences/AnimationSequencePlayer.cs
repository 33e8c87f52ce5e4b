using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Plays its animation sequences in order (a sequence may name an index not yet played to jump to). While one plays,
// IsPlayingAnimation holds the HUD and queued actions back; at the end TinyAnimationDoneSequence is sent.
public class AnimationSequencePlayer : MonoBehaviour
{
	public static bool IsPlayingAnimation;

	public List<AnimationSequence> sequences = new List<AnimationSequence>();

	private AnimationSequence current;

	public List<AnimationSequence> GetSequences()
	{
		return sequences;
	}

	public void PlaySequence()
	{
		IsPlayingAnimation = true;
		StartCoroutine(PlayRoutine());
	}

	private IEnumerator PlayRoutine()
	{
		SequenceJumper jumper = new SequenceJumper();
		int index = 0;
		while (index < sequences.Count)
		{
			current = sequences[index];
			current.sequenceDone = false;
			jumper.indexToJumpTo = 0;
			yield return new WaitForSeconds(current.preWait);
			if (current.IsAsync)
			{
				StartCoroutine(current.PlaySequence(jumper));
			}
			else
			{
				yield return StartCoroutine(current.PlaySequence(jumper));
			}
			yield return new WaitForSeconds(current.postWait);
			jumper.AddSequencePlayed(index);
			bool jump = jumper.indexToJumpTo > 0 && !jumper.indexesPlayed.Contains(jumper.indexToJumpTo);
			index = jump ? jumper.indexToJumpTo : index + 1;
		}
		current = null;
		IsPlayingAnimation = false;
		MessageHub.Publish(new TinyAnimationDoneSequence());
	}

	private void Update()
	{
		if (current != null)
		{
			current.DoUpdate();
		}
	}
}
