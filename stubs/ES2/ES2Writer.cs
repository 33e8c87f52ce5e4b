// Stand-in for Easy Save 2's ES2Writer (global namespace): writes values, tagged or in order, into one JSON object.
using Newtonsoft.Json.Linq;

public class ES2Writer
{
	internal readonly JObject data;
	int next;

	internal ES2Writer(JObject data) { this.data = data; }

	/// <summary>Writes the next value in order (read back in the same order by ES2Reader.Read&lt;T&gt;()).</summary>
	public void Write<T>(T param) { data["#" + next++] = ES2Value.ToToken(param); }

	public void Write<T>(T param, string tag) { data[tag] = ES2Value.ToToken(param); }
}
