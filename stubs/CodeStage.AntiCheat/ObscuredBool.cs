// Stand-in for Anti-Cheat Toolkit's ObscuredBool (CodeStage.AntiCheat.ObscuredTypes): a bool kept XOR-encrypted in memory.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable, JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		const int True = 213;
		int currentCryptoKey, hiddenValue;

		ObscuredBool(bool value) { currentCryptoKey = ObscuredJsonConverter.NewKey(); hiddenValue = (value ? True : 181) ^ currentCryptoKey; }

		public bool GetDecrypted() { return (hiddenValue ^ currentCryptoKey) == True; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredBool other) { return GetDecrypted() == other.GetDecrypted(); }
		public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted().ToString(); }
	}
}
