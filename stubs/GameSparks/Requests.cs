// Stand-in for GameSparks' requests (GameSparks.Core, GameSparks.Api.Requests): JSON sent to the in-process server.
using System;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSTypedRequest<TRequest, TResponse> where TRequest : GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse, new()
	{
		readonly JObject data = new JObject();
		protected GSTypedRequest(string type) { data["@class"] = type; }
		protected TRequest Set(string key, JToken value) { data[key] = value; return (TRequest)this; }

		// The server answers on a following frame, through the callback.
		public void Send(Action<TResponse> callback, int timeout = 0)
		{
			GameSparksServer.Post(0f, () => { JObject r = GameSparksServer.Handle(data); if (callback != null) callback(new TResponse { BaseData = new GSData(r) }); });
		}
	}
}

namespace GameSparks.Api.Requests
{
	public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
	{
		// The SDK sends the device's id (Unity's SystemInfo.deviceUniqueIdentifier; here the machine's name).
		public DeviceAuthenticationRequest() : base(".DeviceAuthenticationRequest") { Set("deviceId", Environment.MachineName); }
	}
	public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
	{
		public FacebookConnectRequest() : base(".FacebookConnectRequest") { }
		public FacebookConnectRequest SetAccessToken(string token) { return Set("accessToken", token); }
		public FacebookConnectRequest SetDoNotLinkToCurrentPlayer(bool value) { return Set("doNotLinkToCurrentPlayer", value); }
		public FacebookConnectRequest SetSwitchIfPossible(bool value) { return Set("switchIfPossible", value); }
	}
	public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
	{
		public AccountDetailsRequest() : base(".AccountDetailsRequest") { }
	}
	public class ChangeUserDetailsRequest : GSTypedRequest<ChangeUserDetailsRequest, ChangeUserDetailsResponse>
	{
		public ChangeUserDetailsRequest() : base(".ChangeUserDetailsRequest") { }
		public ChangeUserDetailsRequest SetDisplayName(string name) { return Set("displayName", name); }
	}
	public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
	{
		public LogEventRequest() : base(".LogEventRequest") { }
		public LogEventRequest SetEventKey(string key) { return Set("eventKey", key); }
		public LogEventRequest SetEventAttribute(string key, string value) { return Set(key, value); }
		public LogEventRequest SetEventAttribute(string key, long value) { return Set(key, value); }
	}
	public class LogChallengeEventRequest : GSTypedRequest<LogChallengeEventRequest, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest() : base(".LogChallengeEventRequest") { }
		public LogChallengeEventRequest SetEventKey(string key) { return Set("eventKey", key); }
		public LogChallengeEventRequest SetEventAttribute(string key, string value) { return Set(key, value); }
	}
}
