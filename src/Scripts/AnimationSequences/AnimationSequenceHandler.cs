/*
 * Starts named animation sequences, each held by a direct child with an AnimationSequencePlayer
 * and looked up by the child's name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

///Named Animation Sequences
/// -Intro
/// -WakeUpVampire
/// -WakeUpVampireSeeBlood
public class AnimationSequenceHandler : MonoSingleton<AnimationSequenceHandler>
{
	internal static string IntroAnimation = "Intro";
	internal static string WakeUpVampireAnimation = "WakeUpVampire";
	internal static string WakeUpVampireSeeBlood = "WakeUpVampireSeeBlood";
	internal static string SavaIntro = "SavaIntro";

	public AnimationSequenceHandler() { }

	public void Awake()
	{
		// Editor-only check: a sequence asset listed by more than one player, or twice by one
		// player, throws during Awake.
		if (Application.isEditor)
		{
			List<AnimationSequence> sequences = new List<AnimationSequence>();
			foreach (Transform animationSequenceObject in transform)
			{
				List<AnimationSequence> ss = animationSequenceObject.GetComponent<AnimationSequencePlayer>().GetSequences();
				foreach (AnimationSequence s in ss)
				{
					if (sequences.Contains(s))
					{
						throw new Exception("Warning duplicate sequences!");
					}
					else
					{
						sequences.Add(s);
					}
				}
			}
		}
	}

	public void StartAnimationSequence(string animationObjectName)
	{
		// Only direct children are searched, and the first name match plays. No match throws, and
		// a matching child without AnimationSequencePlayer fails on the null component.
		foreach (Transform animationObject in transform)
		{
			if (animationObject.name == animationObjectName)
			{
				animationObject.GetComponent<AnimationSequencePlayer>().PlaySequence();
				return;
			}
		}
		throw new Exception("Could not find animationSequence");
	}
}
