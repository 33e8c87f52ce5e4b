// Stand-in for GameSparks' GS (GameSparks.Core): the connection to the server, which the in-process stand-in always has.
using System;

namespace GameSparks.Core
{
	public static class GS
	{
		static Action<bool> available;

		public static bool Available { get { return true; } }
		public static bool Authenticated { get; internal set; }

		// A subscriber hears on the next frame that the server is available, as the SDK reports its connection.
		public static event Action<bool> GameSparksAvailable
		{
			add { available += value; GameSparksServer.Post(0f, () => { if (available != null && Array.IndexOf(available.GetInvocationList(), value) >= 0) value(true); }); }
			remove { available -= value; }
		}

		internal static void Reset() { available = null; Authenticated = false; }
	}
}
