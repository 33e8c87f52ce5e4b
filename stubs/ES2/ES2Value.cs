// Part of the Easy Save 2 stand-in (global namespace): turns values into JSON and back; user types go through their ES2Type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

static class ES2Value
{
	static readonly Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();
	static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

	/// <summary>The ES2Type written for t (or a base of t), found among the ES2Type subclasses of the loaded assemblies.</summary>
	static ES2Type UserType(Type t)
	{
		lock (types)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!scanned.Add(a) || a.IsDynamic) continue;
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type x in all)
					if (x.IsSubclassOf(typeof(ES2Type)) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null)
					{
						var es2 = (ES2Type)Activator.CreateInstance(x);
						types[es2.type] = es2;
					}
			}
			for (Type b = t; b != null; b = b.BaseType)
				if (types.TryGetValue(b, out ES2Type found)) return found;
			return null;
		}
	}

	static bool IsUnityStruct(Type t) { return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == "UnityEngine"; }

	internal static JToken ToToken(object value)
	{
		if (value == null) return JValue.CreateNull();
		Type t = value.GetType();
		if (t.IsEnum) return new JValue(Convert.ToInt64(value));
		if (t.IsPrimitive || value is string) return new JValue(value);
		ES2Type user = UserType(t);
		if (user != null)
		{
			var writer = new ES2Writer(new JObject());
			user.Write(value, writer);
			return writer.data;
		}
		if (value is IDictionary dict)
			return new JArray(dict.Keys.Cast<object>().Select(k => new JArray(ToToken(k), ToToken(dict[k]))));
		if (value is IEnumerable list) return new JArray(list.Cast<object>().Select(ToToken));
		if (IsUnityStruct(t))
			return new JObject(t.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => new JProperty(f.Name, ToToken(f.GetValue(value)))));
		return JToken.FromObject(value);
	}

	internal static object FromToken(JToken token, Type t)
	{
		if (token == null || token.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
		if (t.IsEnum) return Enum.ToObject(t, (long)token);
		if (t.IsPrimitive || t == typeof(string)) return token.ToObject(t);
		ES2Type user = UserType(t);
		if (user != null) return user.Read(new ES2Reader((JObject)token));
		if (t.IsArray)
		{
			Type e = t.GetElementType();
			JToken[] items = token.ToArray();
			Array array = Array.CreateInstance(e, items.Length);
			for (int i = 0; i < items.Length; i++) array.SetValue(FromToken(items[i], e), i);
			return array;
		}
		if (t.IsGenericType && typeof(IDictionary).IsAssignableFrom(t))
		{
			Type[] kv = t.GetGenericArguments();
			var dict = (IDictionary)Activator.CreateInstance(t);
			foreach (JToken pair in token) dict[FromToken(pair[0], kv[0])] = FromToken(pair[1], kv[1]);
			return dict;
		}
		if (t.IsGenericType && typeof(IList).IsAssignableFrom(t))
		{
			Type e = t.GetGenericArguments()[0];
			var list = (IList)Activator.CreateInstance(t);
			foreach (JToken item in token) list.Add(FromToken(item, e));
			return list;
		}
		if (IsUnityStruct(t))
		{
			object v = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (token[f.Name] != null) f.SetValue(v, FromToken(token[f.Name], f.FieldType));
			return v;
		}
		return token.ToObject(t);
	}
}
