// Stand-in for Unity's SceneManager, Scene and AsyncOperation: scenes built by name from Host.Scenes (the start's table).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public event Action<AsyncOperation> completed;
		internal void Finish() { isDone = true; completed?.Invoke(this); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name { get { return sceneName; } }
		public bool isLoaded { get { return sceneName != null && SceneManager.loaded.Contains(sceneName); } }
		public int buildIndex { get { return isLoaded ? SceneManager.Index(sceneName) : -1; } }
		public GameObject[] GetRootGameObjects()
		{
			string n = sceneName;
			return Engine.Objects.Where(g => g.transform.parent == null && g.sceneName == n).ToArray();
		}
		public override string ToString() { return sceneName; }
	}

	public static class SceneManager
	{
		internal static readonly List<string> loaded = new List<string>();
		static readonly List<string> known = new List<string>();
		static readonly List<Action> pending = new List<Action>();
		internal static string activeName = "";

		internal static int Index(string name)
		{
			foreach (string k in Host.Scenes.Keys) if (!known.Contains(k)) known.Add(k);
			if (!known.Contains(name)) known.Add(name);
			return known.IndexOf(name);
		}

		public static Scene GetActiveScene() { return new Scene(activeName); }
		public static Scene GetSceneByName(string name) { return new Scene(loaded.Contains(name) ? name : null); }
		public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; activeName = scene.name; return true; }

		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			pending.Add(() => { Load(sceneName, mode); op.Finish(); });
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			if (sceneName == null || !loaded.Contains(sceneName)) return null;
			var op = new AsyncOperation();
			pending.Add(() => { Unload(sceneName); op.Finish(); });
			return op;
		}

		// Runs the loads and unloads asked for during the frame (end of frame: an AsyncOperation is done by the next frame).
		internal static void ProcessPending()
		{
			while (pending.Count > 0)
			{
				Action a = pending[0];
				pending.RemoveAt(0);
				a();
			}
		}

		static void DestroyRoots(Func<GameObject, bool> which)
		{
			foreach (GameObject g in Engine.Objects.Where(g => g.transform.parent == null && which(g)).ToArray()) Engine.DestroyNow(g);
		}
		static void Unload(string name)
		{
			DestroyRoots(g => g.sceneName == name);
			loaded.Remove(name);
			if (activeName == name) activeName = loaded.FirstOrDefault() ?? "";
		}

		internal static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				Physics2D.Reset(); // the old world goes whole: no exits into its teardown
				DestroyRoots(g => g.sceneName != Engine.DontDestroyScene);
				loaded.Clear();
				activeName = name;
			}
			if (!loaded.Contains(name)) loaded.Add(name);
			Host.Scenes.TryGetValue(name, out Action build);
			Engine.buildingScene = name;
			Engine.suspendWake = true;
			try { build?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Engine.buildingScene = null; Engine.suspendWake = false; }
			Host.LinkScene(name);
			foreach (GameObject root in new Scene(name).GetRootGameObjects()) Engine.WakeTree(root);
		}

		internal static void Reset() { loaded.Clear(); known.Clear(); pending.Clear(); activeName = ""; }
	}
}
