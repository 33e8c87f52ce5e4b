// Stand-in for the JSONObject package (Defective Studios' JSONObject, global namespace): a JSON tree parsed with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	/// <summary>The elements of an array, or the values of an object (parallel to keys).</summary>
	public List<JSONObject> list;
	/// <summary>The field names of an object; null for other types.</summary>
	public List<string> keys;
	public string str;
	public double n;
	public long i;
	readonly JToken token; // what was parsed, which ToString writes back

	/// <summary>Parses str; text that is not JSON gives a NULL object, as the package does when not strict.</summary>
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		try
		{
			using (var reader = new JsonTextReader(new StringReader(str ?? "")) { DateParseHandling = DateParseHandling.None })
				token = string.IsNullOrWhiteSpace(str) ? JValue.CreateNull() : JToken.Load(reader);
		}
		catch (JsonReaderException e)
		{
			UnityEngine.Debug.LogWarning("Improper JSON formatting: " + e.Message);
			token = JValue.CreateNull();
		}
		Load();
	}

	JSONObject(JToken token) { this.token = token; Load(); }

	void Load()
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>();
				foreach (JProperty p in ((JObject)token).Properties()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
				break;
			case JTokenType.Array:
				type = Type.ARRAY; list = new List<JSONObject>();
				foreach (JToken t in (JArray)token) list.Add(new JSONObject(t));
				break;
			case JTokenType.Integer:
				type = Type.NUMBER;
				i = token.Value<long>(); n = i;
				break;
			case JTokenType.Float:
				type = Type.NUMBER;
				n = token.Value<double>(); i = (long)n;
				break;
			case JTokenType.Boolean:
				type = Type.BOOL;
				break;
			case JTokenType.Null: case JTokenType.Undefined:
				type = Type.NULL;
				break;
			default:
				type = Type.STRING; str = (string)token;
				break;
		}
	}

	public float f { get { return (float)n; } }
	public bool IsNull { get { return type == Type.NULL; } }
	public bool IsString { get { return type == Type.STRING; } }
	public bool IsObject { get { return type == Type.OBJECT; } }

	public bool HasField(string name) { return IsObject && keys.Contains(name); }

	public JSONObject GetField(string name)
	{
		if (IsObject) for (int k = 0; k < keys.Count; k++) if (keys[k] == name) return list[k];
		return null;
	}

	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	public override string ToString() { return token.ToString(Formatting.None); }
}
