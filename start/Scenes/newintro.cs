// newintro: the story's opening pictures and texts (Intro), BasicUI.
using UnityEngine;

public static partial class SceneTable
{
	[Scene("newintro")]
	static void NewIntro()
	{
		BasicUIRoot();
		Host.SceneObject("Intro", typeof(Intro));
	}
}
