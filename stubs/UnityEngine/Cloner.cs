// Stand-in for Unity's Instantiate (UnityEngine): deep-clones an object, its children and its components' fields,
// references that point inside the original pointing inside the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = Object.GameObjectOf(original);
			if (src == null)
			{
				var copy = (Object)memberwise.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = Engine.suspendWake;
			Engine.suspendWake = true;
			GameObject root;
			try
			{
				root = Structure(src, map);
				root.name = src.name + "(Clone)";
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				Transform t = root.transform;
				t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; t.localScale = src.transform.localScale;
				if (parent != null)
				{
					t.SetParent(parent, worldStays);
					if (!worldStays) { t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; }
				}
				if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			}
			finally { Engine.suspendWake = was; }
			if (!was) Engine.WakeTree(root);
			return (Object)map[original];
		}

		static GameObject Structure(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, placeholder = src.placeholder };
			go.SetActiveRaw(src.activeSelf);
			map[src] = go;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				if (c is Transform) { map[c] = c is RectTransform ? go.AddComponent<RectTransform>() : go.transform; continue; }
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(go);
				go.components.Add(n);
				map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
			}
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Transform child in s.children)
				if (!child.gameObject.destroyed) Structure(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		// What Unity's serializer keeps: public or [SerializeField] instance fields, not [NonSerialized], not readonly.
		internal static IEnumerable<FieldInfo> Serialized(Type t, bool all)
		{
			for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object) && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (all || f.IsPublic || f.IsDefined(typeof(SerializeField), true))) yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			bool all = from.GetType().Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in Serialized(from.GetType(), all)) f.SetValue(to, Map(f.GetValue(from), map, 0));
		}

		internal static bool PlainClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)
				&& !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("Newtonsoft");
		}

		static object Map(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object) return v;
			Type t = v.GetType();
			if (depth > 8) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Map(e, map, depth + 1));
				return n;
			}
			if (!PlainClass(t)) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = copy;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, Map(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}
}
