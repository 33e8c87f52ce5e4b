// CharacterCreateScreen: CreateCharacterController, the character's appearance (its hair, head shape, eyes, nose and
// lips, each a male and a female kind), the lineage selector (one child a lineage), BasicUI.
using System;
using UnityEngine;

public static partial class SceneTable
{
	[Scene("CharacterCreateScreen")]
	static void CharacterCreateScreen()
	{
		BasicUIRoot();
		var c = Host.SceneObject("CreateCharacterController", typeof(CreateCharacterController)).GetComponent<CreateCharacterController>();
		c.skinColors = c.hairColors = c.eyeColors = new[] { Color.white, Color.gray, Color.black, Color.red }; // the palettes are missing: placeholders, the first the character's default
		c.maleToggle = c.isMale;
		c.femaleToggle = c.isFemale;
		c.isMale.group = c.isFemale.group = 1; // one toggle group: choosing one gender switches the other off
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
		GameObject head = Host.Child(a, "Head");
		Func<Type, AppearanceCustomization[]> both = t => // a part's male and female kind, each pair switched by its own GenderChild
		{
			var s = Host.Child(head, t.Name.Substring(10), typeof(GenderChild)).GetComponent<GenderChild>();
			s.maleChild = Host.Child(s, "Male", t);
			s.femaleChild = Host.Child(s, "Female", t);
			s.femaleChild.GetComponent<AppearanceCustomization>().isFemale = true;
			return new[] { s.maleChild.GetComponent<AppearanceCustomization>(), s.femaleChild.GetComponent<AppearanceCustomization>() };
		};
		c.hairstyles = a.hairCustomizations = both(typeof(AppearanceHair));
		c.faces = c.faceComplexions = a.faceComplexionCustomizations = both(typeof(AppearanceHeadShape));
		c.faceEyes = a.faceEyesCustomizations = both(typeof(AppearanceFace));
		c.faceNoses = a.faceNoseCustomizations = both(typeof(AppearanceNose));
		c.faceLips = a.faceLipsCustomizations = both(typeof(AppearanceLips));
	}
}
