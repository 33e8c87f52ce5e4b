// Stand-in for Anti-Cheat Toolkit's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): a float whose bits are kept XOR-encrypted.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable, JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		int currentCryptoKey, hiddenValue;

		ObscuredFloat(float value) { currentCryptoKey = ObscuredJsonConverter.NewKey(); hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey; }

		public float GetDecrypted() { return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey); }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredFloat other) { return GetDecrypted().Equals(other.GetDecrypted()); }
		public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public int CompareTo(ObscuredFloat other) { return GetDecrypted().CompareTo(other.GetDecrypted()); }
		public int CompareTo(object obj) { return obj is ObscuredFloat o ? CompareTo(o) : GetDecrypted().CompareTo(obj); }
		public override string ToString() { return GetDecrypted().ToString(); }
		public string ToString(string format) { return GetDecrypted().ToString(format); }
		public string ToString(IFormatProvider provider) { return GetDecrypted().ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return GetDecrypted().ToString(format, provider); }
	}
}
