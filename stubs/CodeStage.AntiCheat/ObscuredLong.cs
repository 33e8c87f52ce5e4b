// Stand-in for Anti-Cheat Toolkit's ObscuredLong (CodeStage.AntiCheat.ObscuredTypes): a long kept XOR-encrypted in memory.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable, JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredLong : IEquatable<ObscuredLong>
	{
		long currentCryptoKey, hiddenValue;

		ObscuredLong(long value) { currentCryptoKey = ObscuredJsonConverter.NewKey(); hiddenValue = value ^ currentCryptoKey; }

		public long GetDecrypted() { return hiddenValue ^ currentCryptoKey; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredLong other) { return GetDecrypted() == other.GetDecrypted(); }
		public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted().ToString(); }
	}
}
