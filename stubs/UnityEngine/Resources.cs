// Stand-in for Unity's Resources (UnityEngine): files shipped under src/Resources/ load as TextAssets, PNG files as
// textures or sprites; an asset the host placed (Host.Asset) loads as itself; anything else (missing art) is a blank
// placeholder of the asked type named after the path.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static void Reset() { cache.Clear(); assets.Clear(); }
		static bool Image(Type t) { return t == typeof(Texture2D) || t == typeof(Texture) || t == typeof(Sprite); }

		static string FindFile(string path)
		{
			string full = Path.Combine(Host.ResourcesPath, path.Replace('\\', '/').Trim('/'));
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase));
		}

		static Object LoadAs(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			if (assets.TryGetValue(path.Trim('/'), out Object o) && type.IsInstanceOfType(o)) return o;
			if (cache.TryGetValue(key, out o) && o != null) return o;
			string file = FindFile(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllBytes(file));
			else if (file != null && Image(type) && file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
			{
				var t = new Texture2D(1, 1);
				t.LoadImage(File.ReadAllBytes(file));
				o = type == typeof(Sprite) ? Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f)) : (Object)t;
			}
			else o = Placeholder(type, path);
			if (o != null) o.name = Path.GetFileName(path.TrimEnd('/'));
			return cache[key] = o;
		}

		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(Object) || type == typeof(GameObject)) return Host.PrefabPlaceholder(name);
			if (typeof(Component).IsAssignableFrom(type)) return Host.PrefabPlaceholder(name).GetComponent(type);
			if (type == typeof(Sprite)) return Sprite.Blank(name);
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(64, 64);
			if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = ScriptableObject.CreateInstance(type); Host.Fill(so); return so; }
			if (type.IsAbstract) return null;
			return (Object)Activator.CreateInstance(type, true);
		}

		public static T Load<T>(string path) where T : Object { return (T)LoadAs(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance) { return LoadAs(path, systemTypeInstance); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Object Load(string path) { return LoadAs(path, AskedType(new StackFrame(1))); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Host.ResourcesPath, path.Trim('/')), folder = path.Trim('/') + "/";
			bool text = typeof(T).IsAssignableFrom(typeof(TextAsset));
			IEnumerable<string> files = Directory.Exists(dir) && (text || Image(typeof(T))) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
			return files.Where(f => text || f.EndsWith(".png", StringComparison.OrdinalIgnoreCase)).Select(f => Load<T>(folder + Path.GetFileNameWithoutExtension(f)))
				.Concat(assets.Where(a => a.Key.StartsWith(folder) && a.Value is T).OrderBy(a => a.Key, StringComparer.Ordinal).Select(a => (T)a.Value)).ToArray();
		}

		// Load(path) without a type: the caller's cast (`as T` / `(T)`) right after the call names the asked type.
		static Type AskedType(StackFrame frame)
		{
			try
			{
				MethodBase m = frame.GetMethod();
				byte[] il = m.GetMethodBody().GetILAsByteArray();
				int start = Math.Max(0, frame.GetILOffset());
				for (int i = start; i + 9 < il.Length && i < start + 64; i++)
				{
					if ((il[i] != 0x28 && il[i] != 0x6F) || (il[i + 5] != 0x75 && il[i + 5] != 0x74)) continue;
					if (m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) is MethodInfo called && called.Name == "Load" && called.DeclaringType == typeof(Resources))
						return m.Module.ResolveType(BitConverter.ToInt32(il, i + 6), m.DeclaringType?.GetGenericArguments(), null);
				}
			}
			catch (Exception) { }
			return typeof(GameObject);
		}
	}
}
