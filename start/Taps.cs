// The start's taps: one line of input is what a player's tap would do; returns what the game printed meanwhile.
//   Type.Method arg...   calls that public method on the live, active script of that type, then runs 1 s
//   tap Name             a tap on the active object of that name (a toggle, a button), or on the words Name that a list row
//                        shows: NGUI sends it OnPress true, OnPress false, OnClick, then runs 1 s
//   drag Item Surface    a touch that drags the named item (an NGUI UIDragDropItem) and lets go over the named surface, then runs 1 s
//   wait N               runs N seconds of game time
//   screen               prints each active label (NGUI UILabel or UI Text) with text: "path: text"
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Taps
{
	public static string Run(string line)
	{
		TextWriter old = Console.Out;
		var captured = new StringWriter();
		Console.SetOut(captured);
		try { Host.OnMainThread(() => Do(line.Trim())); }
		catch (Exception e) { Console.WriteLine("Exception: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
		finally { Console.SetOut(old); }
		return captured.ToString();
	}

	static void Do(string line)
	{
		List<string> words = Split(line);
		if (words.Count == 0) return;
		if (words[0] == "wait" && words.Count == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) { Host.Run(s); return; }
		if (words[0] == "screen" && words.Count == 1) { Screen(); return; }
		if (words[0] == "tap" && words.Count == 2) { GameObject g = Named(words[1]); g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); Host.Run(1f); return; }
		if (words[0] == "drag" && words.Count == 3) { Drag(Named(words[1]), Named(words[2])); Host.Run(1f); return; }
		int dot = words[0].LastIndexOf('.');
		if (dot <= 0 || dot == words[0].Length - 1)
		{
			Console.WriteLine("Unknown tap: " + line + " (taps: Type.Method arg..., tap Name, drag Item Surface, wait N, screen)");
			return;
		}
		Call(words[0].Substring(0, dot), words[0].Substring(dot + 1), words.Skip(1).ToArray());
		Host.Run(1f);
	}

	static void Call(string typeName, string methodName, string[] args)
	{
		Type type = SceneTable.GameTypes().Concat(typeof(MonoBehaviour).Assembly.GetTypes())
			.FirstOrDefault(t => (t.Name == typeName || t.FullName == typeName) && typeof(Component).IsAssignableFrom(t));
		if (type == null) { Console.WriteLine("Unknown script type: " + typeName); return; }
		Component target = Object.FindObjectsOfType(type).Cast<Component>().OrderBy(c => c is Behaviour b && !b.isActiveAndEnabled).FirstOrDefault();
		if (target == null) { Console.WriteLine("No active " + typeName + " in the scene"); return; }
		MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length >= args.Length && x.GetParameters().Skip(args.Length).All(p => p.IsOptional));
		if (m == null) { Console.WriteLine("No public method " + typeName + "." + methodName + " taking " + args.Length + " argument(s)"); return; }
		ParameterInfo[] ps = m.GetParameters();
		var values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
		object result = m.Invoke(target, values);
		// A button's coroutine method (IEnumerator) runs as a coroutine of its script, as NGUI's EventDelegate starts it.
		if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
		else if (m.ReturnType != typeof(void)) Console.WriteLine("-> " + (result ?? "null"));
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
		{
			GameObject go = Named(s);
			return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
		}
		return System.Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
	}

	// NGUI's drag of an item: pressed, a copy of it starts to move (StartDragging), and the copy is let go over the surface.
	static void Drag(GameObject item, GameObject surface)
	{
		UIDragDropItem d = item.GetComponent<UIDragDropItem>();
		if (d == null) throw new ArgumentException(item.name + " is not a draggable item");
		item.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		d.StartDragging();
		var clone = (GameObject)typeof(UIDragDropItem).GetField("clone", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
		clone.GetComponent<UIDragDropItem>().StopDragging(surface);
	}

	// The active object of that name; else what a touch on the words s hits: the nearest object with a collider under
	// the active label that shows them (a row of a list, whose copies share one name).
	static GameObject Named(string s)
	{
		GameObject go = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(x => x.gameObject).FirstOrDefault(g => g.name == s);
		Component label = go != null ? null : Object.FindObjectsOfType(typeof(Component)).Cast<Component>()
			.FirstOrDefault(c => LabelText(c) is string text && Regex.Replace(text, @"\[[0-9A-Fa-f-]*\]", "") == s);
		for (Transform t = label?.transform; t != null && go == null; t = t.parent) if (t.GetComponent<BoxCollider>() != null) go = t.gameObject;
		return go ?? throw new ArgumentException("no active object named " + s);
	}

	static List<string> Split(string line)
	{
		var words = new List<string>();
		var cur = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line)
		{
			if (c == '"') { quoted = !quoted; any = true; }
			else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(cur.ToString()); cur.Clear(); any = false; }
			else { cur.Append(c); any = true; }
		}
		if (any) words.Add(cur.ToString());
		return words;
	}

	// The screen's words: active labels.
	static void Screen()
	{
		foreach (Component c in Object.FindObjectsOfType(typeof(Component)).Cast<Component>())
		{
			string text = LabelText(c);
			if (string.IsNullOrEmpty(text) || (c is Behaviour b && !b.enabled)) continue;
			Console.WriteLine(Path(c.transform) + ": " + text.Replace("\n", " | "));
		}
	}
	// A label's text (NGUI's UILabel or UI Text); null for any other component.
	static string LabelText(Component c) { return (c as UILabel)?.text ?? (c as UnityEngine.UI.Text)?.text; }
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
