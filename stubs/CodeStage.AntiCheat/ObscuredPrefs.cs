// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): typed values kept encrypted in UnityEngine.PlayerPrefs' file.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		// A value is stored as base64 of the UTF-8 of "type:text" XORed with the key's bytes, so another type's read of the key gives the default.
		static byte[] Xor(byte[] data, string key)
		{
			byte[] k = Encoding.UTF8.GetBytes(key + "ACTk");
			for (int i = 0; i < data.Length; i++) data[i] ^= k[i % k.Length];
			return data;
		}

		static void Set(string key, char type, string text)
		{
			PlayerPrefs.SetString(key, Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(type + ":" + text), key)));
		}

		static string Get(string key, char type)
		{
			if (!PlayerPrefs.HasKey(key)) return null;
			try
			{
				string s = Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(key)), key));
				return s.Length > 1 && s[0] == type && s[1] == ':' ? s.Substring(2) : null;
			}
			catch (FormatException) { return null; }
		}

		static readonly CultureInfo C = CultureInfo.InvariantCulture;

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(C)); }
		public static int GetInt(string key, int defaultValue = 0) { string s = Get(key, 'i'); return s == null ? defaultValue : int.Parse(s, C); }
		public static void SetLong(string key, long value) { Set(key, 'l', value.ToString(C)); }
		public static long GetLong(string key, long defaultValue = 0) { string s = Get(key, 'l'); return s == null ? defaultValue : long.Parse(s, C); }
		public static void SetBool(string key, bool value) { Set(key, 'b', value ? "1" : "0"); }
		public static bool GetBool(string key, bool defaultValue = false) { string s = Get(key, 'b'); return s == null ? defaultValue : s == "1"; }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetByteArray(string key, byte[] value) { Set(key, 'a', Convert.ToBase64String(value ?? new byte[0])); }
		public static byte[] GetByteArray(string key) { string s = Get(key, 'a'); return s == null ? new byte[0] : Convert.FromBase64String(s); }

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
		public static void Save() { PlayerPrefs.Save(); }
	}
}
