// Stand-in for the Facebook SDK for Unity (Facebook.Unity): there is no Facebook here, so nobody is logged in, a login ends cancelled with an error, app events are dropped.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public static class FB
	{
		// The SDK is there (so the game starts its login); nobody is logged in and a login ends cancelled.
		public static bool IsInitialized { get { return true; } }
		public static bool IsLoggedIn { get { return false; } }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (callback != null) callback(new LoginResult());
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }

		sealed class LoginResult : ILoginResult
		{
			public string Error { get { return "Facebook is not available"; } }
			public bool Cancelled { get { return true; } }
			public AccessToken AccessToken { get { return null; } }
		}
	}

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public string TokenString { get; private set; }
	}
}
