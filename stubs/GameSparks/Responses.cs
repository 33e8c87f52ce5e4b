// Stand-in for GameSparks' responses (GameSparks.Core, GameSparks.Api.Responses): views on the server's JSON answer.
using GameSparks.Core;

namespace GameSparks.Core
{
	public class GSTypedResponse
	{
		public GSData BaseData { get; internal set; }
		public GSData Errors { get { return BaseData.GetGSData("error"); } }
		public bool HasErrors { get { return Errors != null; } }
		public GSData ScriptData { get { return BaseData.GetGSData("scriptData"); } }
		public string JSONString { get { return BaseData.JSON; } }
	}
}

namespace GameSparks.Api.Responses
{
	public class AuthenticationResponse : GSTypedResponse { }
	public class AccountDetailsResponse : GSTypedResponse
	{
		public string DisplayName { get { return BaseData.GetString("displayName"); } }
	}
	public class ChangeUserDetailsResponse : GSTypedResponse { }
	public class LogEventResponse : GSTypedResponse { }
	public class LogChallengeEventResponse : GSTypedResponse { }
}
