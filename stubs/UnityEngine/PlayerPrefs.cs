// Stand-in for Unity's PlayerPrefs (UnityEngine): values kept in prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;
		static Dictionary<string, object> Values
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "prefs.json");
				if (values == null || f != file)
				{
					file = f;
					values = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f)) : null;
					values = values ?? new Dictionary<string, object>();
				}
				return values;
			}
		}
		static void Set(string key, object v) { Values[key] = v; Save(); }
		static T Get<T>(string key, T d)
		{
			if (!Values.TryGetValue(key, out object v) || v == null) return d;
			try { return (T)System.Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); } catch { return d; }
		}
		public static void Save() { string json = JsonConvert.SerializeObject(Values, Formatting.Indented); File.WriteAllText(file, json); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
	}
}
