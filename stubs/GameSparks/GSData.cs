// Stand-in for GameSparks' GSData (GameSparks.Core): a JSON object of the server's, read by key.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSData
	{
		internal readonly JObject data;
		internal GSData(JObject data) { this.data = data; }

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public string GetString(string key) { JToken t = data[key]; return t == null || t.Type == JTokenType.Null ? null : t is JValue ? (string)t : t.ToString(Formatting.None); }
		public int? GetInt(string key) { return (int?)data[key]; }
		public long? GetLong(string key) { return (long?)data[key]; }
		public double? GetNumber(string key) { return (double?)data[key]; }
		public bool? GetBoolean(string key) { return (bool?)data[key]; }
		public GSData GetGSData(string key) { return data[key] is JObject o ? new GSData(o) : null; }
		public List<GSData> GetGSDataList(string key) { return (data[key] as JArray)?.OfType<JObject>().Select(o => new GSData(o)).ToList(); }
		public string JSON { get { return data.ToString(Formatting.None); } }
		public override string ToString() { return JSON; }
	}
}
