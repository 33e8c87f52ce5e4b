// Stand-in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int kept XOR-encrypted in memory.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable, JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		int currentCryptoKey, hiddenValue;

		ObscuredInt(int value) { currentCryptoKey = ObscuredJsonConverter.NewKey(); hiddenValue = value ^ currentCryptoKey; }

		public int GetDecrypted() { return hiddenValue ^ currentCryptoKey; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.GetDecrypted(); }
		public static implicit operator ObscuredFloat(ObscuredInt value) { return value.GetDecrypted(); }
		// Lets an id kept as ObscuredInt be compared with the enum member that it stands for (x.enemyId != EnemyEnum.WOLF1).
		public static bool operator ==(ObscuredInt a, Enum b) { return b is object && a.GetDecrypted() == Convert.ToInt32(b); }
		public static bool operator !=(ObscuredInt a, Enum b) { return !(a == b); }

		public bool Equals(ObscuredInt other) { return GetDecrypted() == other.GetDecrypted(); }
		public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted().ToString(); }
		public string ToString(string format) { return GetDecrypted().ToString(format); }
	}
}
