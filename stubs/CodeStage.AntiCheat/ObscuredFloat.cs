// Stand-in for Anti-Cheat Toolkit's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): a float whose bits are kept XOR-encrypted.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable, JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		int currentCryptoKey, hiddenValue;

		ObscuredFloat(float value) { currentCryptoKey = ObscuredJsonConverter.NewKey(); hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey; }

		public float GetDecrypted() { return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey); }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredFloat other) { return GetDecrypted().Equals(other.GetDecrypted()); }
		public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted().ToString(); }
		public string ToString(string format) { return GetDecrypted().ToString(format); }
	}
}
