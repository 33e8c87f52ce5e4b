// Stand-in for Unity's Application, Screen and Input (UnityEngine): a desktop player with no touches.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static bool isEditor { get { return Host.Editor; } }
		public static bool isPlaying { get { return true; } }
		public static bool genuine { get { return true; } }
		public static bool genuineCheckAvailable { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// The device's language: the code of LANG (de_DE.UTF-8: German), English when unset; one not listed is Unknown.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.', '@')[0].ToLowerInvariant();
				return languages.TryGetValue(code, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage> {
			{ "", SystemLanguage.English }, { "c", SystemLanguage.English }, { "posix", SystemLanguage.English }, { "en", SystemLanguage.English },
			{ "zh", SystemLanguage.Chinese }, { "fr", SystemLanguage.French }, { "de", SystemLanguage.German }, { "it", SystemLanguage.Italian },
			{ "ja", SystemLanguage.Japanese }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian }, { "es", SystemLanguage.Spanish } };
		// A phone without network: GAME_OFFLINE=1 (the server stand-in is then unavailable too).
		public static NetworkReachability internetReachability { get { return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string version { get { return "1.0"; } }
		public static string identifier { get { return "com.syvito.vampiresfall2"; } }
		public static bool runInBackground { get; set; }
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Portuguese = 28, Russian = 30, Spanish = 34, Unknown = 42 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return false; }
	}
}
