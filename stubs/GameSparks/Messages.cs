// Stand-in for GameSparks' messages (GameSparks.Api.Messages): what the server pushes to the static Listener of each kind.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class GSTypedMessage<T> where T : GSTypedMessage<T>, new()
	{
		public static Action<T> Listener;
		static GSTypedMessage() { GameSparksServer.resets += () => Listener = null; }

		public GSData BaseData { get; internal set; }
		public GSData ScriptData { get { return BaseData.GetGSData("scriptData"); } }
	}

	public class GSChallengeMessage<T> : GSTypedMessage<T> where T : GSChallengeMessage<T>, new()
	{
		public _Challenge Challenge { get { return new _Challenge(BaseData.GetGSData("challenge")); } }

		public class _Challenge
		{
			readonly GSData data;
			internal _Challenge(GSData data) { this.data = data; }
			public string ChallengeId { get { return data.GetString("challengeId"); } }
			public string NextPlayer { get { return data.GetString("nextPlayer"); } }
			public _PlayerDetail Challenger { get { return new _PlayerDetail(data.GetGSData("challenger")); } }
			public IEnumerable<_PlayerDetail> Challenged { get { return data.GetGSDataList("challenged").Select(d => new _PlayerDetail(d)); } }
			public GSData ScriptData { get { return data.GetGSData("scriptData"); } }
		}
		public class _PlayerDetail
		{
			readonly GSData data;
			internal _PlayerDetail(GSData data) { this.data = data; }
			public string Id { get { return data.GetString("id"); } }
		}
	}

	public class ScriptMessage : GSTypedMessage<ScriptMessage>
	{
		public GSData Data { get { return BaseData.GetGSData("data"); } }
	}
	public class MatchFoundMessage : GSTypedMessage<MatchFoundMessage> { }
	public class MatchNotFoundMessage : GSTypedMessage<MatchNotFoundMessage> { }
	public class MatchUpdatedMessage : GSTypedMessage<MatchUpdatedMessage> { }
	public class GlobalRankChangedMessage : GSTypedMessage<GlobalRankChangedMessage> { }
	public class ChallengeAcceptedMessage : GSChallengeMessage<ChallengeAcceptedMessage> { }
	public class ChallengeChangedMessage : GSChallengeMessage<ChallengeChangedMessage> { }
	public class ChallengeDeclinedMessage : GSChallengeMessage<ChallengeDeclinedMessage> { }
	public class ChallengeIssuedMessage : GSChallengeMessage<ChallengeIssuedMessage> { }
	public class ChallengeJoinedMessage : GSChallengeMessage<ChallengeJoinedMessage> { }
	public class ChallengeWaitingMessage : GSChallengeMessage<ChallengeWaitingMessage> { }
	public class ChallengeStartedMessage : GSChallengeMessage<ChallengeStartedMessage> { }
	public class ChallengeTurnTakenMessage : GSChallengeMessage<ChallengeTurnTakenMessage> { }
	public class ChallengeWonMessage : GSChallengeMessage<ChallengeWonMessage> { }
	public class ChallengeLostMessage : GSChallengeMessage<ChallengeLostMessage> { }
}
