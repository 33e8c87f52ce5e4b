// The console host's side of the engine stand-in (no Unity counterpart): the scene table, scene objects with their
// serialized fields filled as Unity leaves a scene whose art is missing, running frames, reset for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		const int MaxDepth = 4;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool QuitRequested;
		// Play mode inside the editor, where the makers' editor-only tools run: UNITY_EDITOR=1, or a test's setting.
		public static bool Editor = Environment.GetEnvironmentVariable("UNITY_EDITOR") == "1";
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly List<Component> sceneScripts = new List<Component>();
		static readonly List<(object owner, FieldInfo field, Component placeholder)> links = new List<(object, FieldInfo, Component)>();
		static bool inSceneObject;

		// A root object in the scene being built (or the active scene), its scripts added with their fields filled.
		public static GameObject SceneObject(string name, params Type[] scripts) { return Child(null, name, scripts); }

		// The same under a parent (e.g. the slots a grid placeholder holds in the scene).
		public static GameObject Child(Object parent, string name, params Type[] scripts)
		{
			bool was = Engine.suspendWake;
			Engine.suspendWake = true;
			inSceneObject = true;
			var go = new GameObject(name);
			Transform p = Object.GameObjectOf(parent)?.transform;
			if (p != null) go.transform.SetParent(p, false);
			var added = new List<Component>();
			try
			{
				foreach (Type t in scripts) if (t != null) added.Add(go.AddComponent(t));
				sceneScripts.AddRange(added);
				foreach (Component c in added) Fill(c);
			}
			finally { Engine.suspendWake = was; inSceneObject = false; }
			if (!was) { LinkScene(null); Engine.WakeTree(go); }
			return go;
		}

		// Makes an object the project's asset at a Resources path (missing art in its plainest working form, placed by a
		// scene or a test): Resources.Load and LoadAll of its folder give it; a GameObject leaves the scene to be a prefab.
		public static void Asset(string path, Object asset)
		{
			if (asset is GameObject go) foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) { t.gameObject.asset = true; Engine.Objects.Remove(t.gameObject); }
			asset.name = Path.GetFileName(path);
			Resources.assets[path.Trim('/')] = asset;
		}

		// Marks a placeholder (or any object) inactive, for views the code shows with SetActive(true).
		public static T Inactive<T>(T obj) where T : Object
		{
			Object.GameObjectOf(obj)?.SetActive(false);
			return obj;
		}

		public static void LoadScene(string name) { MainThread.Call(() => SceneManager.Load(name, LoadSceneMode.Single)); }
		// Runs a call into the game (a tap) on the main thread, as a frame's code runs.
		public static void OnMainThread(Action call) { MainThread.Call(call); }
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.Step));
			for (int i = 0; i < frames && !QuitRequested; i++) Engine.Frame();
		}
		// Destroys everything and clears loaded scenes, time, caches and the quit flag; the table (Scenes) stays.
		public static void Reset()
		{
			Physics2D.Reset(); // the old world goes whole, as a single scene load's: no exits into its teardown
			Engine.Clear();
			SceneManager.Reset();
			Time.Reset();
			Resources.Reset();
			Animator.ResetTable();
			sceneScripts.Clear(); links.Clear();
			QuitRequested = false;
		}

		internal static GameObject PrefabPlaceholder(string name)
		{
			var go = new GameObject(name) { placeholder = true, asset = true };
			Engine.Objects.Remove(go);
			return go;
		}

		// Fills the serialized fields of a script (or ScriptableObject, or plain [Serializable] object).
		public static void Fill(object target)
		{
			bool was = Engine.suspendWake;
			Engine.suspendWake = true;
			var made = new List<GameObject>();
			try { Fill(target, target as Component, 0, new List<Component> { target as Component }, made); }
			finally { Engine.suspendWake = was; }
			if (!was) foreach (GameObject go in made) Engine.WakeTree(go);
		}

		static void Fill(object target, Component owner, int depth, List<Component> path, List<GameObject> made)
		{
			foreach (FieldInfo f in Cloner.Serialized(target.GetType(), false))
			{
				object v = f.GetValue(target);
				Type ft = f.FieldType;
				if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); }
				else if (ft.IsArray) { if (v == null) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0)); }
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(target, Activator.CreateInstance(ft)); }
				else if (typeof(Object).IsAssignableFrom(ft)) { if (v as Object == null && depth < MaxDepth) f.SetValue(target, Ref(ft, f, target, owner, depth, path, made)); }
				else if (Cloner.PlainClass(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && depth < MaxDepth)
				{
					if (v == null && ft.GetConstructor(Type.EmptyTypes) == null) continue;
					if (v == null) f.SetValue(target, v = Activator.CreateInstance(ft));
					Fill(v, owner, depth + 1, path, made);
				}
			}
		}

		static Object Ref(Type ft, FieldInfo f, object target, Component owner, int depth, List<Component> path, List<GameObject> made)
		{
			if (ft == typeof(Object) || ft.IsAbstract) return null;
			if (typeof(Component).IsAssignableFrom(ft) && !typeof(Transform).IsAssignableFrom(ft))
			{
				Component live = path.LastOrDefault(ft.IsInstanceOfType) ?? sceneScripts.FirstOrDefault(c => ft.IsInstanceOfType(c) && c != null)
					?? (Singleton(ft) ? Object.FindObjectOfType(ft) as Component : null);
				if (live != null) return live;
			}
			if (!(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) return Resources.Placeholder(ft, f.Name);
			GameObject go;
			if (owner == null) go = PrefabPlaceholder(f.Name);
			else
			{
				go = new GameObject(f.Name);
				go.transform.SetParent(owner.transform, false);
				if (owner.gameObject.asset) { go.asset = true; Engine.Objects.Remove(go); }
			}
			made.Add(go);
			if (ft == typeof(GameObject)) { go.placeholder = true; return go; }
			Component c = go.AddComponent(ft);
			go.placeholder = true;
			if (owner != null && (inSceneObject || Engine.buildingScene != null)) links.Add((target, f, c));
			Fill(c, c, depth + 1, new List<Component>(path) { c }, made);
			return c;
		}

		// A manager type (MonoSingleton<T>): a field of that type gets the live one, not a second copy.
		static bool Singleton(Type t)
		{
			for (; t != null; t = t.BaseType) if (t.IsGenericType && t.Name.StartsWith("MonoSingleton")) return true;
			return false;
		}

		// After a scene's table ran: a field left on a placeholder whose type is a script the scene holds gets that script.
		internal static void LinkScene(string name)
		{
			foreach (var l in links)
			{
				if (l.owner == null || l.field.GetValue(l.owner) as Component != l.placeholder) continue;
				Component live = sceneScripts.FirstOrDefault(c => l.field.FieldType.IsInstanceOfType(c) && c != null);
				if (live == null) continue;
				l.field.SetValue(l.owner, live);
				Engine.DestroyNow(l.placeholder.gameObject);
			}
			links.Clear();
			if (name != null) sceneScripts.Clear();
		}
	}
}
