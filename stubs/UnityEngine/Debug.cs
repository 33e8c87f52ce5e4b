// Stand-in for Unity's Debug (UnityEngine): each log call writes one line to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(kind + s.Replace("\r", "").Replace("\n", " | "));
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Trim().Split('\n')[0].Trim()); }
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void Break() { Write("", "Debug.Break"); }
	}
}
