// Stand-in for the game's GameSparks server (gone, not rebuilt): runs in this process with this one player (and the
// players a test adds), answers each request from what the client has sent it and keeps its data in a file of the install
// (gamesparks.json under persistentDataPath), so a device signs in again as the player it was.
// Tests reach it here: Reset, AddPlayer, PlayerSays, StartChallenge, OpponentTurn, OpponentForfeits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSparks.Api.Messages;
using GameSparks.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks
{
	public static class GameSparksServer
	{
		public const int BottomRank = 254;      // a new player's total rank: rank 50 (5 teeth a rank), no tooth won; a loss never goes past it
		public const float SearchSeconds = 30f; // how long matchmaking looks for another player

		class Player { public string Id, DeviceId, Name, CharJsonData, Supporter; public JObject CharData; public int Rank = BottomRank, Wins, Losses; }
		class Pending { public int frame; public float due; public Action run; }

		static readonly List<Player> players = new List<Player>();
		static readonly List<JObject> messages = new List<JObject>();
		static readonly List<Pending> queue = new List<Pending>();
		static readonly List<string> redeemed = new List<string>(); // the codes already used
		static System.Random random = new System.Random(1); // the match seeds: the same from each reset, so a run repeats
		static Player me, opponent;
		static JObject saves;
		static string challengeId, nextPlayer;
		static bool ranked;
		static int searches, searching;
		static GameSparksUnity pump;
		internal static Action resets;

		static GameSparksServer() { Load(); }

		// Forgets every player, message, save and match, the client's session and the message listeners, then reads the install's file.
		public static void Reset()
		{
			players.Clear(); messages.Clear(); queue.Clear(); redeemed.Clear();
			me = opponent = null; saves = null; challengeId = nextPlayer = null; searching = 0;
			random = new System.Random(1);
			GS.Reset();
			if (resets != null) resets();
			Load();
		}

		// The server's data: read at the start (and each reset) from the install's file, written after each change.
		static string DataFile { get { return Path.Combine(Application.persistentDataPath, "gamesparks.json"); } }
		static void Load()
		{
			if (!File.Exists(DataFile)) return;
			JObject d = Parse(File.ReadAllText(DataFile));
			players.AddRange(d["players"].ToObject<List<Player>>()); messages.AddRange(d["messages"].ToObject<List<JObject>>());
			saves = d["saves"] as JObject; redeemed.AddRange(d["redeemed"].ToObject<List<string>>());
		}
		static void Save() { File.WriteAllText(DataFile, JsonConvert.SerializeObject(new { players, messages, saves, redeemed })); }

		// Another player that the server knows (an opponent; its name is taken). Returns the player's id.
		public static string AddPlayer(string displayName, string pvpCharDataJson = null, string pvpCharJsonDataJson = null)
		{
			Player p = NewPlayer();
			p.Name = displayName;
			p.CharData = pvpCharDataJson == null ? null : Parse(pvpCharDataJson);
			p.CharJsonData = pvpCharJsonDataJson;
			Save();
			return p.Id;
		}

		// Matchmaking pairs this player with a known one: ChallengeStartedMessage, with both players' PVP data.
		public static void StartChallenge(string opponentId, bool playerStarts = true, bool rankedMatch = true)
		{
			Player o = players.First(p => p.Id == opponentId);
			if (me == null || me.CharJsonData == null || o.CharJsonData == null) throw new InvalidOperationException("Both players need a PVP character on the server (updatePlayerPVPCharacter).");
			searching = 0; opponent = o; ranked = rankedMatch;
			challengeId = NewId(); nextPlayer = playerStarts ? me.Id : o.Id;
			JObject sd = new JObject { ["random_seed"] = random.NextInt64(), ["pvp_turn_time"] = 30, ["pvp_turn_time_grace"] = 10,
				["challengerCharData"] = CharData(me), ["challengerCharJsonData"] = Parse(me.CharJsonData),
				["challengedCharData"] = CharData(o), ["challengedCharJsonData"] = Parse(o.CharJsonData) };
			Deliver<ChallengeStartedMessage>(new JObject { ["playerId"] = me.Id, ["challenge"] = Challenge(sd) });
		}

		// The opponent's client sends its turn (pvpTurn): its commands as JSON.
		public static void OpponentTurn(string actionsJson)
		{
			if (challengeId == null || nextPlayer != opponent.Id) throw new InvalidOperationException("It is not the opponent's turn.");
			TurnTaken(actionsJson, me.Id);
		}

		public static void OpponentForfeits()
		{
			if (challengeId == null) throw new InvalidOperationException("No match is running.");
			End(true, true);
			Save();
		}

		// Another player (AddPlayer) writes in the global chat: every client hears it (ScriptMessage) and it joins the history.
		public static void PlayerSays(string playerId, string message) { Say(players.First(p => p.Id == playerId), message, 0); Save(); }

		static JObject Say(Player p, string text, JToken skullIndex)
		{
			JObject m = new JObject { ["_id"] = NewId(), ["player"] = p.Name, ["message"] = text, ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				["skullIndex"] = skullIndex, ["hasPVPCharJson"] = p.CharJsonData != null };
			if (p.Supporter != null) m["supporter"] = p.Supporter;
			messages.Add(m);
			Deliver<ScriptMessage>(new JObject { ["extCode"] = "globalMessage", ["data"] = m });
			return m;
		}

		internal static JObject Handle(JObject r) { JObject a = Respond(r); Save(); return a; }

		static JObject Respond(JObject r)
		{
			string type = (string)r["@class"];
			if (type == ".DeviceAuthenticationRequest")
			{
				me = players.FirstOrDefault(p => p.DeviceId == (string)r["deviceId"]);
				bool created = me == null;
				if (created) { me = NewPlayer(); me.DeviceId = (string)r["deviceId"]; }
				GS.Authenticated = true;
				return Answer(null, new JObject { ["userId"] = me.Id, ["displayName"] = me.Name, ["newPlayer"] = created });
			}
			if (type == ".FacebookConnectRequest") return Error("authentication", "Facebook sign-in is not available");
			if (!GS.Authenticated) return Error("authentication", "NOTAUTHORIZED");
			if (type == ".AccountDetailsRequest") return Answer(null, new JObject { ["userId"] = me.Id, ["displayName"] = me.Name });
			if (type == ".ChangeUserDetailsRequest")
			{
				string name = (string)r["displayName"];
				if (players.Any(p => p != me && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))) return Error("displayName", "TAKEN");
				me.Name = name;
				return Answer();
			}
			return Event((string)r["eventKey"], r);
		}

		static JObject Event(string key, JObject r)
		{
			Func<string, string> s = k => (string)r[k];
			switch (key)
			{
				case "currenttime": return Answer(new JObject { ["currenttime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
				case "isVersionOK": // the lowest version accepted is the server's setting SERVER_MIN_VERSION (unset: every version)
					string min = Environment.GetEnvironmentVariable("SERVER_MIN_VERSION");
					return string.IsNullOrEmpty(min) || new Version(s("version")) >= new Version(min) ? Answer() : Error("version", "OUTDATED");
				case "getDevNews": // the makers' news: the text of devnews.txt in the install's folder (none: no news)
					string news = Path.Combine(Application.persistentDataPath, "devnews.txt");
					return File.Exists(news) ? Answer(new JObject { ["DevNews"] = File.ReadAllText(news) }) : Answer();
				case "redeemCode": // the makers' codes: lines "CODE TYPE AMOUNT" of redeemcodes.txt in the install's folder; each is used once
					string codes = Path.Combine(Application.persistentDataPath, "redeemcodes.txt");
					string[] line = File.Exists(codes) ? File.ReadAllLines(codes).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).FirstOrDefault(w => w.Length == 3 && w[0] == s("code")) : null;
					if (line == null) return Answer(new JObject { ["codeError"] = "Invalid code!" });
					if (redeemed.Contains(line[0])) return Answer(new JObject { ["codeError"] = "Code already used!" });
					redeemed.Add(line[0]);
					return Answer(new JObject { ["redeemObject"] = new JObject { ["type"] = line[1], ["amount"] = int.Parse(line[2]) } });
				case "sendglobalmessage":
					if (string.IsNullOrEmpty(me.Name)) return Error("player", "NO_NAME");
					JObject m = Say(me, s("message"), r["skullIndex"]);
					return Answer(new JObject { ["messageID"] = m["_id"], ["timestamp"] = m["timestamp"], ["messagejson"] = m });
				case "getmessages":
					long since = (long?)r["timestamp"] ?? 0;
					return Answer(new JObject { ["messages"] = new JArray(messages.Where(x => (long)x["timestamp"] > since).Reverse().Take(50)) });
				case "updatePlayerPVPCharacter":
					me.CharJsonData = s("pvpCharJsonData");
					me.CharData = Parse(s("pvpCharData"));
					return Answer();
				case "updatePlayerPVPStatus": return Answer(); // whether the player is in a fight: no other player asks
				case "findMatch":
					int id = searching = ++searches;
					string code = s("match_shortCode");
					// no other player is searching: when the search time is up, the player hears that no match was found
					Post(SearchSeconds, () => { if (searching != id) return; searching = 0; Deliver<MatchNotFoundMessage>(new JObject { ["matchShortCode"] = code }); });
					return Answer();
				case "abortFindMatch": searching = 0; return Answer();
				case "pvpTurn":
					if (!InChallenge(r)) return Error("challengeInstanceId", "INVALID");
					if (nextPlayer != me.Id) return Error("challenge", "NOT_YOUR_TURN");
					if (s("outcome") == "win" || s("outcome") == "lose") End(s("outcome") == "win", false);
					else TurnTaken(s("actions"), opponent.Id);
					return Answer();
				case "pvpNoTurnRecieved":
					if (!InChallenge(r)) return Error("challengeInstanceId", "INVALID");
					if (nextPlayer != opponent.Id) return Error("challenge", "NOT_OPPONENTS_TURN");
					End(true, false); // the opponent let its turn time run out
					return Answer();
				case "pvpForfeit":
					if (!InChallenge(r)) return Error("challengeInstanceId", "INVALID");
					End(false, true);
					return Answer();
				case "pvpLeaderboards":
					return Answer(new JObject { ["pvpCharDatas"] = new JArray(players.Where(p => !string.IsNullOrEmpty(p.Name)).OrderBy(p => p.Rank).ThenByDescending(p => p.Wins).Select(CharData)) });
				case "getPVPCharData":
					return string.IsNullOrEmpty(me.Name) ? Answer() : Answer(new JObject { ["pvpCharData"] = CharData(me) });
				case "getPVPCharJsonDataForPlayer":
					Player found = players.FirstOrDefault(p => p.Name == s("playerName") && p.CharJsonData != null);
					return found == null ? Answer() : Answer(new JObject { ["pvpCharJsonData"] = Parse(found.CharJsonData), ["pvpCharData"] = CharData(found) });
				case "setPlayerSupporter": me.Supporter = s("supporterType"); return Answer();
				case "getPlayerSaves": return saves == null ? Answer() : Answer(new JObject { ["existingData"] = saves.DeepClone() });
				case "savePlayerSaves":
					// a save adds to what is stored: its characters by profile key, its other values over the old
					JObject sent = Parse(s("savedData"));
					if (saves == null) saves = sent;
					else foreach (JProperty p in sent.Properties().ToList())
							if (p.Name == "characters" && saves["characters"] is JObject chars && p.Value is JObject add)
								foreach (JProperty c in add.Properties().ToList()) chars[c.Name] = c.Value;
							else saves[p.Name] = p.Value;
					return Answer();
				case "deletePlayerSaves": saves = null; return Answer();
				case "deletePlayerCharacter": (saves?["characters"] as JObject)?.Remove(s("profile")); return Answer();
				case "playerPurchase": return Answer(); // the purchase log: no request reads it back
				default: return Error("eventKey", "INVALID");
			}
		}

		static bool InChallenge(JObject r) { return challengeId != null && (string)r["challengeInstanceId"] == challengeId; }

		static void TurnTaken(string actions, string next)
		{
			nextPlayer = next;
			Deliver<ChallengeTurnTakenMessage>(new JObject { ["challenge"] = Challenge(new JObject { ["lastAction"] = actions, ["outcome"] = "", ["random_seed"] = random.NextInt64() }) });
		}

		static void End(bool playerWon, bool forfeited)
		{
			Player winner = playerWon ? me : opponent, loser = playerWon ? opponent : me;
			if (ranked) { winner.Rank = Math.Max(0, winner.Rank - 1); loser.Rank = Math.Min(BottomRank, loser.Rank + 1); }
			winner.Wins++; loser.Losses++;
			JObject sd = new JObject();
			if (forfeited) sd["forfeited"] = true;
			JObject m = new JObject { ["challenge"] = Challenge(sd), ["scriptData"] = new JObject { ["newrank"] = me.Rank } };
			challengeId = null;
			if (playerWon) Deliver<ChallengeWonMessage>(m); else Deliver<ChallengeLostMessage>(m);
		}

		static JObject Challenge(JObject scriptData)
		{
			return new JObject { ["challengeId"] = challengeId, ["nextPlayer"] = nextPlayer, ["shortCode"] = ranked ? "rankedMatch" : "casualMatch",
				["challenger"] = Detail(me), ["challenged"] = new JArray(Detail(opponent)), ["scriptData"] = scriptData };
		}
		static JObject Detail(Player p) { return new JObject { ["id"] = p.Id, ["name"] = p.Name }; }

		static JObject CharData(Player p)
		{
			JObject d = p.CharData == null ? new JObject() : (JObject)p.CharData.DeepClone();
			d["_id"] = p.Id; d["onlineName"] = p.Name; d["pvpRank"] = p.Rank; d["wins"] = p.Wins; d["losses"] = p.Losses;
			return d;
		}

		static Player NewPlayer() { Player p = new Player { Id = NewId() }; players.Add(p); return p; }
		static string NewId() { return Guid.NewGuid().ToString("N").Substring(0, 24); }
		static JObject Answer(JObject scriptData = null, JObject fields = null) { JObject a = fields ?? new JObject(); a["scriptData"] = scriptData ?? new JObject(); return a; }
		static JObject Error(string key, string value) { return new JObject { ["error"] = new JObject { [key] = value } }; }
		static JObject Parse(string json) { using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None }) return JObject.Load(reader); }

		static void Deliver<T>(JObject message) where T : GSTypedMessage<T>, new()
		{
			message["@class"] = "." + typeof(T).Name;
			Post(0f, () => { if (GSTypedMessage<T>.Listener != null) GSTypedMessage<T>.Listener(new T { BaseData = new GSData(message) }); });
		}

		// Answers and messages reach the game from the pump's Update, on a frame after they were sent (and after a delay).
		internal static void Post(float delay, Action run)
		{
			if (pump == null)
			{
				queue.Clear(); // a pump destroyed by the host's reset takes the old run's mail with it
				GameObject go = new GameObject("GameSparks");
				UnityEngine.Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<GameSparksUnity>();
			}
			queue.Add(new Pending { frame = Time.frameCount, due = Time.time + delay, run = run });
		}

		internal static void Pump()
		{
			foreach (Pending p in queue.Where(p => p.frame < Time.frameCount && p.due <= Time.time).ToList())
			{
				queue.Remove(p);
				try { p.run(); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	// The SDK's component that hands the server's answers and messages to the game each frame.
	public class GameSparksUnity : MonoBehaviour
	{
		void Update() { GameSparksServer.Pump(); }
	}
}
