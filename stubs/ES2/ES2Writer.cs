// Stand-in for Easy Save 2's ES2Writer (global namespace): writes values, tagged or in order, into one JSON object.
using System;
using Newtonsoft.Json.Linq;

public class ES2Writer : IDisposable
{
	internal readonly JObject data;
	readonly string identifier;
	int next;

	internal ES2Writer(JObject data, string identifier = null) { this.data = data; this.identifier = identifier; }

	/// <summary>A writer whose tags are added to the file that identifier names (its other tags stay) when Save is called.</summary>
	public static ES2Writer Create(string identifier) { return new ES2Writer(ES2.ReadFile(identifier) ?? new JObject(), identifier); }

	/// <summary>Writes the next value in order (read back in the same order by ES2Reader.Read&lt;T&gt;()).</summary>
	public void Write<T>(T param) { data["#" + next++] = ES2Value.ToToken(param); }

	public void Write<T>(T param, string tag) { data[tag] = ES2Value.ToToken(param); }

	public void Save() { ES2.WriteFile(identifier, data); }

	public void Dispose() { }
}
