// Stand-in for GameSparks' GS (GameSparks.Core): the connection to the server, which the in-process stand-in has while the
// device has network (none under GAME_OFFLINE=1).
using System;

namespace GameSparks.Core
{
	public static class GS
	{
		static Action<bool> available;

		public static bool Available { get { return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable; } }
		public static bool Authenticated { get; internal set; }

		// A subscriber hears on the next frame that the server is available, as the SDK reports its connection (none offline).
		public static event Action<bool> GameSparksAvailable
		{
			add { available += value; GameSparksServer.Post(0f, () => { if (Available && available != null && Array.IndexOf(available.GetInvocationList(), value) >= 0) value(true); }); }
			remove { available -= value; }
		}

		internal static void Reset() { available = null; Authenticated = false; }
	}
}
