// The start's scene table: which root objects and scripts each scene holds (the scenes' art is missing).
// Each scene is a [Scene("name")] method of this partial class, one file a scene under Scenes/.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

public static partial class SceneTable
{
	// Fills Host.Scenes from the [Scene] methods; safe to call more than once (tests call it too).
	public static void Register()
	{
		foreach (MethodInfo m in typeof(SceneTable).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (m.GetCustomAttribute<SceneAttribute>() is SceneAttribute s) Host.Scenes[s.Name] = (Action)Delegate.CreateDelegate(typeof(Action), m);
	}

	// The screen's top layer each scene holds: fades, loading windows and message box, hidden until shown.
	static void BasicUIRoot()
	{
		var ui = Host.SceneObject("BasicUI", typeof(BasicUI)).GetComponent<BasicUI>();
		Host.Inactive(ui.black);
		ui.messageTitle.transform.SetParent(ui.messageWindow.transform, false);
		ui.messageText.transform.SetParent(ui.messageWindow.transform, false);
		foreach (GameObject g in new[] { ui.normalBattleLoading, ui.brutalBattleLoading, ui.largeLoadingWindow, ui.smallLoadingWindow, ui.messageWindow, ui.inputBlocker }) Host.Inactive(g);
	}

	// A view's character preview, which sets itself up for the player when shown.
	static void Preview(CharacterAppearanceController preview)
	{
		preview.gameObject.AddComponent<GenderMainSwitch>();
		preview.gameObject.AddComponent<Animator>();
		preview.gameObject.AddComponent<CharacterAppearenceActivator>().characterAppearanceController = preview;
	}

	// `count` children of `parent`, named name0, name1, ..., each holding `script`.
	static T[] Children<T>(UnityEngine.Object parent, string name, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Host.Child(parent, name + i, typeof(T)).GetComponent<T>()).ToArray();
	}

	// A scene object with a script that keeps the values it is given (a widget, an act), which it returns: not a placeholder,
	// nor a stand-in for other fields.
	static T Widget<T>(UnityEngine.Object parent, string name) where T : Component { return Host.Child(parent, name).AddComponent<T>(); }

	// The game's types (src/), for the taps' script names and the tests' fresh static state.
	public static Type[] GameTypes() { return typeof(GameInitilizer).Assembly.GetTypes(); }
}
