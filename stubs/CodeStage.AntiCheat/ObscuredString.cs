// Stand-in for Anti-Cheat Toolkit's ObscuredString (CodeStage.AntiCheat.ObscuredTypes): a string kept XOR-encrypted in memory.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable, JsonConverter(typeof(ObscuredJsonConverter))]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		string currentCryptoKey, hiddenValue;

		// Public so that the host can fill a serialized field as Unity does (an empty string).
		public ObscuredString() : this("") { }
		ObscuredString(string value) { currentCryptoKey = ObscuredJsonConverter.NewKey().ToString("x"); hiddenValue = EncryptDecrypt(value, currentCryptoKey); }

		/// <summary>XORs each char of value with the key's chars, cycling through the key.</summary>
		public static string EncryptDecrypt(string value, string key)
		{
			if (string.IsNullOrEmpty(value)) return "";
			char[] result = new char[value.Length];
			for (int i = 0; i < value.Length; i++) result[i] = (char)(value[i] ^ key[i % key.Length]);
			return new string(result);
		}

		public string GetDecrypted() { return EncryptDecrypt(hiddenValue, currentCryptoKey); }

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value == null ? null : value.GetDecrypted(); }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return ReferenceEquals(a, b) || (a is object && b is object && a.GetDecrypted() == b.GetDecrypted()); }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

		public bool Equals(ObscuredString other) { return this == other; }
		public override bool Equals(object obj) { return obj is ObscuredString o && this == o; }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted(); }
	}
}
