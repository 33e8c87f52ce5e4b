// Stand-in for Anti-Cheat Toolkit's ObscuredVector3 (CodeStage.AntiCheat.ObscuredTypes): a Vector3 whose parts are kept XOR-encrypted.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredVector3 : IEquatable<ObscuredVector3>
	{
		int currentCryptoKey, x, y, z;

		ObscuredVector3(Vector3 v)
		{
			currentCryptoKey = ObscuredJsonConverter.NewKey();
			x = BitConverter.SingleToInt32Bits(v.x) ^ currentCryptoKey;
			y = BitConverter.SingleToInt32Bits(v.y) ^ currentCryptoKey;
			z = BitConverter.SingleToInt32Bits(v.z) ^ currentCryptoKey;
		}

		float Part(int hidden) { return BitConverter.Int32BitsToSingle(hidden ^ currentCryptoKey); }
		public Vector3 GetDecrypted() { return new Vector3(Part(x), Part(y), Part(z)); }

		public static implicit operator ObscuredVector3(Vector3 value) { return new ObscuredVector3(value); }
		public static implicit operator Vector3(ObscuredVector3 value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredVector3 other) { return GetDecrypted().Equals(other.GetDecrypted()); }
		public override bool Equals(object obj) { return obj is ObscuredVector3 o && Equals(o); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted().ToString(); }
	}
}
