// CharacterCreateScreen: CreateCharacterController, the character's appearance (a male and a female head, each
// with its hair, head shape, eyes, nose and lips), the lineage selector (one child a lineage), BasicUI.
using System;
using System.Linq;
using UnityEngine;

public static partial class SceneTable
{
	[Scene("CharacterCreateScreen")]
	static void CharacterCreateScreen()
	{
		BasicUIRoot();
		var c = Host.SceneObject("CreateCharacterController", typeof(CreateCharacterController)).GetComponent<CreateCharacterController>();
		c.skinColors = c.hairColors = c.eyeColors = new[] { Color.white }; // the palettes are not known: the character's default colour
		c.maleToggle = c.isMale;
		c.femaleToggle = c.isFemale;
		c.isMale.onChange.Add(new EventDelegate(c.GenderMaleToggle));
		c.isFemale.onChange.Add(new EventDelegate(c.GenderFemaleToggle));
		Host.Inactive(c.stepFace);
		Host.Inactive(c.stepLineage);
		c.lineageSelector.transform.SetParent(c.stepLineage.transform, false);
		foreach (LineageEnum l in Enum.GetValues(typeof(LineageEnum))) Host.Child(c.lineageSelector, l.ToString());

		CharacterAppearanceController a = c.characterAppearance;
		a.isStartingScene = true;
		UnityEngine.Object.DestroyImmediate(a.leftHandCharacterActions.gameObject); // no hand-held actions shown here
		UnityEngine.Object.DestroyImmediate(a.rightHandCharacterActions.gameObject);
		a.gameObject.AddComponent<GenderMainSwitch>();
		var head = Host.Child(a, "Head", typeof(GenderChild)).GetComponent<GenderChild>();
		var parts = new AppearanceCustomization[2][];
		foreach (bool female in new[] { false, true })
		{
			GameObject g = Host.Child(head, female ? "Female" : "Male");
			if (female) head.femaleChild = g; else head.maleChild = g;
			parts[female ? 1 : 0] = new[] { typeof(AppearanceHair), typeof(AppearanceHeadShape), typeof(AppearanceFace), typeof(AppearanceNose), typeof(AppearanceLips) }
				.Select(t => (AppearanceCustomization)Host.Child(g, t.Name.Substring(10), t).GetComponent(t)).ToArray();
			foreach (AppearanceCustomization p in parts[female ? 1 : 0]) p.isFemale = female;
		}
		Func<int, AppearanceCustomization[]> both = i => new[] { parts[0][i], parts[1][i] };
		c.hairstyles = a.hairCustomizations = both(0);
		c.faces = c.faceComplexions = a.faceComplexionCustomizations = both(1);
		c.faceEyes = a.faceEyesCustomizations = both(2);
		c.faceNoses = a.faceNoseCustomizations = both(3);
		c.faceLips = a.faceLipsCustomizations = both(4);
	}
}
