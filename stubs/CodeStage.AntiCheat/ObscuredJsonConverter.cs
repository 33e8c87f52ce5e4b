// Part of the Anti-Cheat Toolkit stand-in (CodeStage.AntiCheat.ObscuredTypes): fresh crypto keys, and JSON of Obscured values as their plain values.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public class ObscuredJsonConverter : JsonConverter
	{
		internal static int NewKey() { return System.Random.Shared.Next(1, int.MaxValue); }

		public override bool CanConvert(Type t)
		{
			return t == typeof(ObscuredInt) || t == typeof(ObscuredLong) || t == typeof(ObscuredFloat) || t == typeof(ObscuredBool)
				|| t == typeof(ObscuredString);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			switch (value)
			{
				case null: writer.WriteNull(); break;
				case ObscuredInt v: writer.WriteValue(v.GetDecrypted()); break;
				case ObscuredLong v: writer.WriteValue(v.GetDecrypted()); break;
				case ObscuredFloat v: writer.WriteValue(v.GetDecrypted()); break;
				case ObscuredBool v: writer.WriteValue(v.GetDecrypted()); break;
				case ObscuredString v: writer.WriteValue(v.GetDecrypted()); break;
			}
		}

		public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
		{
			JToken token = JToken.Load(reader);
			if (token.Type == JTokenType.Null) return t == typeof(ObscuredString) ? null : Activator.CreateInstance(t);
			if (t == typeof(ObscuredInt)) return (ObscuredInt)token.Value<int>();
			if (t == typeof(ObscuredLong)) return (ObscuredLong)token.Value<long>();
			if (t == typeof(ObscuredFloat)) return (ObscuredFloat)token.Value<float>();
			if (t == typeof(ObscuredBool)) return (ObscuredBool)token.Value<bool>();
			return (ObscuredString)token.Value<string>();
		}
	}
}
