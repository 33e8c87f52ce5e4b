// Stand-in for Easy Save 2's ES2 static class (global namespace): saves and loads values by name in files under Application.persistentDataPath.
// A file is one JSON object of tag -> value ("name?tag=x" names a tag; a name without a tag holds one value under the tag "").
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
	/// <summary>Splits "path?tag=x&amp;..." into the full file path and the tag ("" when none).</summary>
	static string FilePath(string identifier, out string tag)
	{
		tag = "";
		string path = identifier;
		int q = identifier.IndexOf('?');
		if (q >= 0)
		{
			path = identifier.Substring(0, q);
			foreach (string part in identifier.Substring(q + 1).Split('&'))
				if (part.StartsWith("tag=")) tag = Uri.UnescapeDataString(part.Substring(4));
		}
		return Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path);
	}

	static JObject ReadFile(string identifier)
	{
		string tag, path = FilePath(identifier, out tag);
		if (!File.Exists(path)) return null;
		try
		{
			using (var reader = new JsonTextReader(new StreamReader(path, Encoding.UTF8)) { DateParseHandling = DateParseHandling.None })
				return JObject.Load(reader);
		}
		catch (JsonException) { return null; }
	}

	/// <summary>Replaces the file whole (through a temporary file, so a failed write leaves the old one).</summary>
	static void WriteFile(string identifier, JObject data) { SaveRaw(Encoding.UTF8.GetBytes(data.ToString(Formatting.None)), identifier); }

	/// <summary>Writes param under the identifier's tag, keeping the file's other tags; without a tag the file holds only param.</summary>
	public static void Save<T>(T param, string identifier)
	{
		string tag;
		FilePath(identifier, out tag);
		JObject file = tag == "" ? new JObject() : ReadFile(identifier) ?? new JObject();
		file[tag] = ES2Value.ToToken(param);
		WriteFile(identifier, file);
	}

	public static T Load<T>(string identifier)
	{
		string tag;
		FilePath(identifier, out tag);
		JObject file = ReadFile(identifier);
		if (file == null) throw new FileNotFoundException("Easy Save 2: no file for " + identifier);
		return new ES2Reader(file).Read<T>(tag);
	}

	/// <summary>With a tag: whether the file holds it; without: whether the file (or folder) exists.</summary>
	public static bool Exists(string identifier)
	{
		string tag, path = FilePath(identifier, out tag);
		if (tag == "") return File.Exists(path) || Directory.Exists(path);
		JObject file = ReadFile(identifier);
		return file != null && file.ContainsKey(tag);
	}

	/// <summary>With a tag: removes that tag from the file; without: deletes the file (or folder).</summary>
	public static void Delete(string identifier)
	{
		string tag, path = FilePath(identifier, out tag);
		if (tag != "")
		{
			JObject file = ReadFile(identifier);
			if (file != null && file.Remove(tag)) WriteFile(identifier, file);
		}
		else if (File.Exists(path)) File.Delete(path);
		else if (Directory.Exists(path)) Directory.Delete(path, true);
	}

	/// <summary>The file's bytes as they are on disk.</summary>
	public static byte[] LoadRaw(string identifier) { string tag; return File.ReadAllBytes(FilePath(identifier, out tag)); }

	/// <summary>Replaces the file with these bytes (e.g. ones that LoadRaw gave).</summary>
	public static void SaveRaw(byte[] bytes, string identifier)
	{
		string tag, path = FilePath(identifier, out tag);
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllBytes(path + ".tmp", bytes);
		File.Move(path + ".tmp", path, true);
	}
}
