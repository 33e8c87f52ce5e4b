// Stand-in for Unity's player loop (UnityEngine): life cycle by reflection, frames, Invoke, Destroy, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const string DontDestroyScene = "DontDestroyOnLoad";
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static bool suspendWake;
		internal static string buildingScene;

		internal class Inv { public MonoBehaviour owner; public string method; public float time, rate; }

		internal static void Register(GameObject go)
		{
			go.sceneName = buildingScene ?? SceneManagement.SceneManager.activeName;
			Objects.Add(go);
		}

		internal static MethodInfo[] FindMethods(Type t, string name)
		{
			var key = (t, name);
			if (methods.TryGetValue(key, out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(Object); b = b.BaseType)
				list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethodDefinition));
			return methods[key] = list.ToArray();
		}
		internal static MethodInfo FindMethod(Type t, string name) { return FindMethods(t, name).FirstOrDefault(); }

		// Calls a life-cycle or message method by name; exceptions are logged as Unity does. True if the method exists.
		internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
		{
			foreach (MethodInfo m in FindMethods(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length > 1 || (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))) continue;
				object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				try
				{
					if (m.Invoke(mb, args) is IEnumerator e && mb.gameObject.activeInHierarchy) Coroutine.Start(mb, e, name);
				}
				catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
				return true;
			}
			return false;
		}
		static void Call(Behaviour b, string name) { if (b is MonoBehaviour mb) CallMessage(mb, name, null); }

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || suspendWake || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			}
			if (b.enabled && !b.live)
			{
				b.live = true;
				if (b is MonoBehaviour mb) Live.Add(mb);
				Call(b, "OnEnable");
				// Nothing is culled here: a script beside an enabled renderer is seen by the camera once it is live.
				if (b.live && b.gameObject.GetComponents<Renderer>().FirstOrDefault() is Renderer r && r.enabled) Call(b, "OnBecameVisible");
			}
		}
		internal static void Sleep(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			if (b is MonoBehaviour mb) Live.Remove(mb);
			Call(b, "OnDisable");
			if (b.gameObject.GetComponents<Renderer>().FirstOrDefault() is Renderer r && r.enabled) Call(b, "OnBecameInvisible");
		}
		internal static void ActivationChanged(GameObject go, bool now)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (now) Wake(c);
				else if (c is Behaviour b) { Sleep(b); if (b is MonoBehaviour mb) mb.StopAllCoroutines(); }
			}
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.activeSelf && !ch.gameObject.destroyed) ActivationChanged(ch.gameObject, now);
		}
		internal static void WakeTree(GameObject go)
		{
			if (go.activeInHierarchy) ActivationChanged(go, true);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new Inv { owner = mb, method = method, time = Time.time + time, rate = rate });
		}

		internal static void DestroyLater(Object obj, float t) { if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				Physics2D.Destroying(go);
				foreach (Component c in go.components) if (c is Behaviour b) Sleep(b);
				foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
				foreach (Component c in go.components.ToArray()) Gone(c);
				go.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				Objects.Remove(go);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c)
			{
				if (c is Behaviour b) Sleep(b);
				Gone(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Gone(Component c)
		{
			if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); invokes.RemoveAll(i => i.owner == mb); }
		}

		static void Each(string name, Func<MonoBehaviour, bool> when = null)
		{
			foreach (MonoBehaviour mb in Live.ToArray())
				if (mb.live && !mb.destroyed && (when == null || when(mb))) CallMessage(mb, name, null);
		}

		internal static void Frame() { MainThread.Run(FrameBody); }

		static void FrameBody()
		{
			Time.Advance();
			Each("Start", mb => { if (mb.started) return false; mb.started = true; return true; });
			Each("FixedUpdate", mb => mb.started);
			Physics2D.Step();
			Each("Update", mb => mb.started);
			foreach (Inv i in invokes.ToArray())
			{
				if (i.time > Time.time + 1e-5f || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.time += Math.Max(i.rate, 1e-4f);
				if (i.owner != null && !CallMessage(i.owner, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			foreach (Coroutine c in Coroutine.all.ToArray()) if (!c.done && c.Ready(false)) c.Step();
			Animator.StepAll();
			Each("LateUpdate", mb => mb.started);
			foreach (Coroutine c in Coroutine.all.ToArray()) if (!c.done && c.Ready(true)) c.Step();
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time + 1e-5f) { doomed.Remove(d); DestroyNow(d.Key); }
			SceneManagement.SceneManager.ProcessPending();
		}

		internal static void Clear()
		{
			foreach (GameObject go in Objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
			Objects.Clear(); Live.Clear(); invokes.Clear(); doomed.Clear(); Coroutine.all.Clear(); MainThread.Clear();
			suspendWake = false; buildingScene = null;
		}
	}
}
