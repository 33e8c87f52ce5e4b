// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): the service is gone, so a fetch completes with no remote values and the game's defaults stand.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
	public static class FirebaseRemoteConfig
	{
		/// <summary>The keys of the remote values: none.</summary>
		public static IEnumerable<string> Keys { get { return new string[0]; } }

		/// <summary>A key that is not set gives the static default value ("", false).</summary>
		public static ConfigValue GetValue(string key) { return new ConfigValue(); }

		public static Task FetchAsync(TimeSpan cacheExpiration) { return Task.CompletedTask; }

		/// <summary>Nothing was fetched, so nothing is activated.</summary>
		public static bool ActivateFetched() { return false; }
	}

	public struct ConfigValue
	{
		public string StringValue { get { return ""; } }
		public bool BooleanValue { get { return false; } }
	}
}
