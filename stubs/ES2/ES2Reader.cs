// Stand-in for Easy Save 2's ES2Reader (global namespace): reads values, by tag or in the order written, from one JSON object.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ES2Reader
{
	readonly JObject data;
	int next;

	internal ES2Reader(JObject data) { this.data = data; }

	public bool TagExists(string tag) { return data.ContainsKey(tag); }

	JToken Next() { return Get("#" + next++); }

	JToken Get(string tag)
	{
		if (data.TryGetValue(tag, out JToken token)) return token;
		throw new KeyNotFoundException("Easy Save 2: no data with the tag '" + tag + "'.");
	}

	public T Read<T>() { return (T)ES2Value.FromToken(Next(), typeof(T)); }
	public T Read<T>(string tag) { return (T)ES2Value.FromToken(Get(tag), typeof(T)); }
	public List<T> ReadList<T>() { return Read<List<T>>(); }
	public List<T> ReadList<T>(string tag) { return Read<List<T>>(tag); }
	public T[] ReadArray<T>(string tag) { return Read<T[]>(tag); }
	public Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>(string tag) { return Read<Dictionary<TKey, TValue>>(tag); }
}
