// Stand-in for Easy Save 2's ES2 static class (global namespace): saves and loads values by name in files under Application.persistentDataPath.
// A file is one JSON object that holds its one value under the tag "".
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
	static string FilePath(string identifier)
	{
		return Path.IsPathRooted(identifier) ? identifier : Path.Combine(Application.persistentDataPath, identifier);
	}

	static JObject ReadFile(string identifier)
	{
		string path = FilePath(identifier);
		if (!File.Exists(path)) return null;
		try
		{
			using (var reader = new JsonTextReader(new StreamReader(path, Encoding.UTF8)) { DateParseHandling = DateParseHandling.None })
				return JObject.Load(reader);
		}
		catch (JsonException) { return null; }
	}

	/// <summary>Replaces the file whole with param (through a temporary file, so a failed write leaves the old one).</summary>
	public static void Save<T>(T param, string identifier)
	{
		JObject file = new JObject { [""] = ES2Value.ToToken(param) };
		SaveRaw(Encoding.UTF8.GetBytes(file.ToString(Formatting.None)), identifier);
	}

	public static T Load<T>(string identifier)
	{
		JObject file = ReadFile(identifier);
		if (file == null) throw new FileNotFoundException("Easy Save 2: no file for " + identifier);
		return new ES2Reader(file).Read<T>("");
	}

	public static bool Exists(string identifier) { return File.Exists(FilePath(identifier)); }

	public static void Delete(string identifier)
	{
		string path = FilePath(identifier);
		if (File.Exists(path)) File.Delete(path);
	}

	/// <summary>The file's bytes as they are on disk.</summary>
	public static byte[] LoadRaw(string identifier) { return File.ReadAllBytes(FilePath(identifier)); }

	/// <summary>Replaces the file with these bytes (e.g. ones that LoadRaw gave).</summary>
	public static void SaveRaw(byte[] bytes, string identifier)
	{
		string path = FilePath(identifier);
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllBytes(path + ".tmp", bytes);
		File.Move(path + ".tmp", path, true);
	}
}
