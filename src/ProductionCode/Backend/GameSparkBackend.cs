/*
 * Connects the game to the GameSparks service and adapts it to the Backend interface. Start
 * subscribes one handler per push-message type. The chat, challenge-won, challenge-lost,
 * turn-taken, match-not-found and challenge-started messages are turned into game values and
 * passed to listener members; the other handlers only log. Most other methods send a
 * LogEventRequest with an event key and attributes, then report success or failure to a
 * caller-supplied callback, usually as a bool or a null result. FindMatch stores the queue type
 * and group, and AbortFindMatch reads them back to cancel the same search. Remote game settings
 * are fetched separately through Firebase Remote Config.
 */
using UnityEngine;
using System.Collections;
using GameSparks.Api.Requests;
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;
using System.Linq;
using Newtonsoft.Json;
using System.Threading.Tasks;
using UnityEngine.Purchasing;
using static Analytics;

public class GameSparkBackend : Backend
{
    /// <summary>
    /// Server time from the last successful GetCurrentTime call. It is stored before the callback
    /// receives it. A failed request leaves the previous value in place.
    /// </summary>
    long lastTime;

    /// <summary>
    /// FindMatch writes this and lastSearchGroup so that AbortFindMatch cancels the same queue. If
    /// AbortFindMatch runs before any search, it uses these defaults: a ranked queue and the group
    /// "default".
    /// </summary>
    bool lastSearchWasCasual = false;
    string lastSearchGroup = "default";

    #region Setup and Callbacks
    public GameSparkBackend()
    {

    }

    /// <summary>
    /// Must run before any push message can reach this object, because nothing else in the class
    /// subscribes the handlers. C# events keep every added delegate, so a second call would make
    /// each message run its handler twice.
    /// </summary>
    public void Start()
    {
        H.print("Starting to listen for all GS messages...");
        GameSparks.Api.Messages.ScriptMessage.Listener += gotScriptMessage;
        GameSparks.Api.Messages.MatchFoundMessage.Listener += matchFoundMessage;
        GameSparks.Api.Messages.GlobalRankChangedMessage.Listener += globalRankChangedMessage;
        GameSparks.Api.Messages.MatchNotFoundMessage.Listener += matchNotFoundMessage;
        GameSparks.Api.Messages.MatchUpdatedMessage.Listener += matchUpdatedMessage;
        GameSparks.Api.Messages.ChallengeAcceptedMessage.Listener += challengeAcceptedMessage;
        GameSparks.Api.Messages.ChallengeChangedMessage.Listener += challengeChangedMessage;
        GameSparks.Api.Messages.ChallengeDeclinedMessage.Listener += challengeDeclinedMessage;
        GameSparks.Api.Messages.ChallengeIssuedMessage.Listener += challengeIssuedMessage;
        GameSparks.Api.Messages.ChallengeJoinedMessage.Listener += challengeJoinedMessage;
        GameSparks.Api.Messages.ChallengeLostMessage.Listener += challengeLostMessage;
        GameSparks.Api.Messages.ChallengeStartedMessage.Listener += challengeStartedMessage;
        GameSparks.Api.Messages.ChallengeTurnTakenMessage.Listener += challengeTurnTakenMessage;
        GameSparks.Api.Messages.ChallengeWaitingMessage.Listener += challengeWaitingMessage;
        GameSparks.Api.Messages.ChallengeWonMessage.Listener += challengeWonMessage;
    }

    public override bool PlayerIsAuthenticated()
    {
        // Both conditions must hold. A connected but unauthenticated session still counts as not
        // authenticated.
        return GameSparks.Core.GS.Available && GameSparks.Core.GS.Authenticated;
    }

    public void matchNotFoundMessage(GameSparks.Api.Messages.MatchNotFoundMessage matchNotFoundMessage)
    {
        H.print("matchNotFoundMessage!!!!!!!!!");
        // Passes the SDK message object through unchanged, with no fields extracted.
        MatchNotFoundListener(matchNotFoundMessage);
    }
    /// <summary>
    /// Only logs. Match updates, global rank changes and waiting challenges go no further than this
    /// class.
    /// </summary>
    public void matchUpdatedMessage(GameSparks.Api.Messages.MatchUpdatedMessage matchUpdatedMessage)
    {
        H.print("matchUpdatedMessage!!!!!!!!!");
    }
    public void globalRankChangedMessage(GameSparks.Api.Messages.GlobalRankChangedMessage globalRankChangedMessage)
    {
        H.print("globalRankChangedMessage!!!!!!!!!");
    }
    public void challengeWaitingMessage(GameSparks.Api.Messages.ChallengeWaitingMessage challengeWaitingMessage)
    {
        H.print("challengeWaitingMessage!!!!!!!!!");
    }
    public void challengeWonMessage(GameSparks.Api.Messages.ChallengeWonMessage challengeWonGS )
    {
        H.print("challengeWonMessage!!!!!!!!!");

        // The forfeit flag is read from the challenge's own ScriptData, while the new rank below
        // is read from the message's ScriptData.
        bool forfeited = false;
        if (challengeWonGS.Challenge.ScriptData.GetBoolean("forfeited").HasValue)
        {
            forfeited = true;
        }

        // GetInt returns a nullable, so .Value throws if the message carries no "newrank". In that
        // case the listener is never called.
        ChallengeWonListener(challengeWonGS.ScriptData.GetInt("newrank").Value, forfeited);

    }
    public void challengeLostMessage(GameSparks.Api.Messages.ChallengeLostMessage challengeLostGS)
    {
        H.print("challengeLostMessage!!!!!!!!!");
        // Same rank lookup as for a won challenge. A missing "newrank" throws before the listener
        // runs.
        ChallengeLostListener(challengeLostGS.ScriptData.GetInt("newrank").Value);
    }
    public void challengeStartedMessage(GameSparks.Api.Messages.ChallengeStartedMessage challengeStartedMessage)
    {
        H.print("challengeStartedMessage!!!!!!!!!");
        ChallengeStartedListener(challengeStartedMessage);
    }
    public void challengeTurnTakenMessage(GameSparks.Api.Messages.ChallengeTurnTakenMessage challengeTurnTakenMessage)
    {
        H.print("challengeTurnTakenMessage!!!!!!!!!");
        // Builds one turn from the challenge state: who moves next, the outcome string, the random
        // seed, and the action list. The action list is stored on the server as a JSON string
        // under "lastAction" and is deserialized here into PVPBattleCommand objects.
        PVPTurnMessage pvpTurnMessage = new PVPTurnMessage();
        pvpTurnMessage.nextPlayerID = challengeTurnTakenMessage.Challenge.NextPlayer;
        pvpTurnMessage.outcome = challengeTurnTakenMessage.Challenge.ScriptData.GetString("outcome");
        // The seed is required. GetLong(...).Value throws when "random_seed" is absent.
        pvpTurnMessage.turnSeed = challengeTurnTakenMessage.Challenge.ScriptData.GetLong("random_seed").Value;
        string lastActionString = challengeTurnTakenMessage.Challenge.ScriptData.GetString("lastAction");
        pvpTurnMessage.actions = JsonConvert.DeserializeObject<List<PVPBattleCommand>>(lastActionString);

        // With no turn callback registered, the turn is kept in cachedPVPTurnMessage instead of
        // being dropped. That field holds a single message, so a second uncached turn replaces the
        // first.
        if (PVPTurnTakenCallback != null)
        {
            //call the delegate
            PVPTurnTakenCallback(pvpTurnMessage);
        }
        else
        {
            cachedPVPTurnMessage = pvpTurnMessage;
        }
    }
    public void challengeJoinedMessage(GameSparks.Api.Messages.ChallengeJoinedMessage challengeJoinedMessage)
    {
        H.print("challengeJoinedMessage!!!!!!!!!");
    }
    public void challengeIssuedMessage(GameSparks.Api.Messages.ChallengeIssuedMessage challengeIssuedMessage)
    {
        H.print("challengeIssuedMessage!!!!!!!!!");
    }
    public void challengeDeclinedMessage(GameSparks.Api.Messages.ChallengeDeclinedMessage challengeDeclinedMessage)
    {
        H.print("challengeDeclinedMessage!!!!!!!!!");
    }
    public void challengeChangedMessage(GameSparks.Api.Messages.ChallengeChangedMessage challengeChangedMessage)
    {
        H.print("challengeChangedMessage!!!!!!!!!");
    }
    public void challengeAcceptedMessage(GameSparks.Api.Messages.ChallengeAcceptedMessage challengeAcceptedMessage)
    {
        H.print("challengeAcceptedMessage!!!!!!!!!");
    }
    public void matchFoundMessage(GameSparks.Api.Messages.MatchFoundMessage matchFoundMessage)
    {
        H.print("matchFoundMessage!!!!!!!!!");
    }




    // All GS messages that contain ScriptData ends up here
    public void gotScriptMessage(GameSparks.Api.Messages.ScriptMessage scriptMessage)
    {
        H.print("gotScriptMessage!!!!!!!!!");
        // Every script message arrives here. It is handled as a global chat line only when its
        // data has all three keys "message", "player" and "timestamp"; any other script message is
        // ignored after the log line.
        GameSparks.Core.GSData data = scriptMessage.Data;

        if (data.ContainsKey("message") && data.ContainsKey("player") && data.ContainsKey("timestamp"))
        {
            H.print("Message is a global chatmessage");
            ChatMessageDTO dto = new ChatMessageDTO();
            dto.messageID = data.GetString("_id");
            dto.message = data.GetString("message");
            dto.playerName = data.GetString("player");
            // Guarded by the ContainsKey check above, so .Value always has a value here.
            dto.timestamp = H.MillisToDateTime(data.GetLong("timestamp").Value);
            // These fields are optional. When a key is absent the DTO member keeps whatever
            // default ChatMessageDTO gives it.
            if (data.ContainsKey("skullIndex")) dto.skullIndex = (int)data.GetInt("skullIndex");
            if (data.ContainsKey("title")) dto.playerTitle = data.GetString("title");
            if (data.ContainsKey("hasPVPCharJson")) dto.hasPVPCharJsonData = (bool)data.GetBoolean("hasPVPCharJson");
            if(data.ContainsKey("supporter"))
            {
                try
                {
                    // The parse ignores case. A supporter name that matches no SupportType member
                    // throws, and the catch only logs it. The chat message is still delivered,
                    // with supporterType left at its default.
                    dto.supporterType = (SupportType)Enum.Parse(typeof(SupportType), data.GetString("supporter"), true);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Couldn't parse support type: " + e.Message);
                }
            }
            ChatMessageListener(dto);
        }
    }
    #endregion

    /// <summary>
    /// Authenticates this device with GameSparks. The callback is optional and gets true or false.
    /// The trailing number on every Send in this class is passed as that request's timeout
    /// argument.
    /// </summary>
    public override void RegisterPlayer(Action<bool> callback = null)//completed
    {
        H.print("Calling Registerplayer in GameSparkBackend.");

        new DeviceAuthenticationRequest().Send((response) => {
            if (!response.HasErrors)
            {
                H.print("Device Authenticated Success!");
                if (callback != null) callback(true);
            }
            else
            {
                Debug.LogWarning("Error Authenticating Device...");
                Debug.LogWarning("JSON AUTH ERROR: " + response.Errors.JSON);
                if (callback != null) callback(false);
            }
        },20000);
    }

    /// <summary>
    /// Unlike RegisterPlayer, the callback is called without a null check, so it must be supplied.
    /// It receives true exactly when the response has no errors.
    /// </summary>
    public override void RegisterMPName(string mpname, Action<bool> callback)//completed
    {
        H.print("Calling RegisterMPName in GameSparkBackend.");
        new GameSparks.Api.Requests.ChangeUserDetailsRequest()
            .SetDisplayName(mpname)
            .Send((response) => {
                H.print("RegisterMPName has errors: " + response.HasErrors);
                callback(!response.HasErrors);
            });
    }


    /// <summary>
    /// Three outcomes let callers tell a failed request from a missing name. A request error gives
    /// null. A display name that is missing or shorter than two characters, such as "A", gives
    /// String.Empty. Otherwise the callback gets the name itself.
    /// </summary>
    public override void GetMPName(Action<string> callback)
    {
        new GameSparks.Api.Requests.AccountDetailsRequest().Send((response) => {
            if(response.HasErrors)
            {
                callback(null);
            }
            else if (response.DisplayName == null || response.DisplayName.Length < 2)
            {
                callback(String.Empty);
            }
            else
            {
                callback(response.DisplayName);
            }
        });
    }

    public override void SendGlobalChatMessage(string message, Action<SendGlobalChatResponse> callback)//completed
    {
        int skullIndex = H.GetSkullIndex();

        // Sends the text together with the local skull index.
        new GameSparks.Api.Requests.LogEventRequest().SetEventKey("sendglobalmessage")
            .SetEventAttribute("message", message)
            .SetEventAttribute("skullIndex", skullIndex)
            .Send((response) =>
            {
                // On success, the message id and timestamp come from the top-level ScriptData. A
                // full copy of the stored message is also parsed from the nested "messagejson"
                // object, using the same field rules as pushed chat messages.
                if (!response.HasErrors)
                {
                H.print("Global chat message sent to gamespark!");
                SendGlobalChatResponse sendGlobalChatResponse = new SendGlobalChatResponse(true);
                sendGlobalChatResponse.messageID = response.ScriptData.GetString("messageID");
                // Casting the nullable result to long throws if "timestamp" is missing from the
                // response.
                sendGlobalChatResponse.timestamp = (long)response.ScriptData.GetLong("timestamp");

                ChatMessageDTO chatMessageDTO = new ChatMessageDTO();
                chatMessageDTO.messageID = response.ScriptData.GetGSData("messagejson").GetString("_id");
                chatMessageDTO.playerName = response.ScriptData.GetGSData("messagejson").GetString("player");
                chatMessageDTO.message = response.ScriptData.GetGSData("messagejson").GetString("message");
                if (response.ScriptData.GetGSData("messagejson").ContainsKey("title")) chatMessageDTO.playerTitle = response.ScriptData.GetGSData("messagejson").GetString("title");
                if (response.ScriptData.GetGSData("messagejson").ContainsKey("hasPVPCharJson")) chatMessageDTO.hasPVPCharJsonData = (bool)response.ScriptData.GetGSData("messagejson").GetBoolean("hasPVPCharJson");
                if (response.ScriptData.GetGSData("messagejson").ContainsKey("supporter"))
                {
                    try
                    {
                        chatMessageDTO.supporterType = (SupportType)Enum.Parse(typeof(SupportType), response.ScriptData.GetGSData("messagejson").GetString("supporter"), true);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("Couldn't parse support type: " + e.Message);
                    }
                }
                if (response.ScriptData.GetGSData("messagejson").ContainsKey("skullIndex")) chatMessageDTO.skullIndex = (int)response.ScriptData.GetGSData("messagejson").GetInt("skullIndex");
                // Required, unlike title, supporter and skull index. GetLong(...).Value throws if
                // the nested record has no timestamp.
                chatMessageDTO.timestamp = H.MillisToDateTime(response.ScriptData.GetGSData("messagejson").GetLong("timestamp").Value);
                sendGlobalChatResponse.chatMessageDTO = chatMessageDTO;

                callback(sendGlobalChatResponse);                    
            }
            else
            {
               H.print("Error sending global chat message to gamespark...");
               // A failed send carries only the false flag, with no id, timestamp or DTO.
               callback(new SendGlobalChatResponse(false));
            }
            },10000);
    }

    public override void RegisterPlayerOnReady() //completed
    {
        // Returns immediately. Registration happens later, inside the coroutine.
        StartCoroutine(WaitForServiceToBeReadyAndRegister());
    }
    public override IEnumerator WaitForServiceToBeReadyAndRegister() //completed
    {
        // Waits only when the service is not yet available. This matters because
        // WaitForServiceToBeReady relies on an event that may already have fired.
        if (!GameSparks.Core.GS.Available)
        {
            yield return StartCoroutine(WaitForServiceToBeReady());
        }

        // Registers with no callback, so the outcome of this automatic registration shows up only
        // in the log.
        RegisterPlayer(null);

    }
    public override IEnumerator WaitForServiceToBeReady() //completed
    {
        H.print("Waiting For GameSpark...");
        bool ready = false;
        // The handler sets the flag whatever argument the event passes. If the service became
        // available before this subscription, the loop keeps yielding until the event fires again,
        // which is why callers check GS.Available first.
        GameSparks.Core.GS.GameSparksAvailable += (x) => { ready = true; };
        // Checks the flag once per frame. Yielding null resumes the coroutine on the next frame.
        while(!ready)
        {
            yield return null;
        }
        H.print("GameSpark Ready!");
    }

    public override void GetCurrentTime(Action<long> callback, Action failedToConnect = null)//completed
    {
        new LogEventRequest().SetEventKey("currenttime")
                        .Send((response) =>
                        {
                            if (!response.HasErrors)
                            {
                                H.print("Received time from GameSparks.");
                                // Convert.ToInt64 turns whatever numeric type the SDK returns into
                                // a long for the shared field and the callback.
                                lastTime = Convert.ToInt64(response.ScriptData.GetNumber("currenttime"));
                                callback(lastTime);
                            }
                            else
                            {
                                H.print("Error loading time from GameSparks.");
                                // Without a failure handler, the success callback gets 0, so such
                                // callers must treat 0 as "no time received". lastTime is not
                                // changed on this path.
                                if (failedToConnect != null) failedToConnect();
                                else callback(0);
                            }
                        },15000);
    }

    /// <summary>
    /// The timestamp attribute is sent as given, defaulting to 0, and its meaning is decided by the
    /// server script. Every returned record is parsed with the same optional-field rules as pushed
    /// chat messages.
    /// </summary>
    public override void GetGlobalChatMessages(Action<List<ChatMessageDTO>> callback, long timestamp = 0)//completed
    {
        H.print("GetGlobalChatMessages!");
        new GameSparks.Api.Requests.LogEventRequest().SetEventKey("getmessages")
            .SetEventAttribute("timestamp", timestamp)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Received messages from GameSparks.");
                    List<GameSparks.Core.GSData> data = response.ScriptData.GetGSDataList("messages");
                    List<ChatMessageDTO> messages = new List<ChatMessageDTO>();
                    foreach (var x in data)
                    {
                        ChatMessageDTO messageDTO = new ChatMessageDTO();
                        messageDTO.messageID = x.GetString("_id");
                        messageDTO.playerName = x.GetString("player");
                        messageDTO.message = x.GetString("message");
                        if (x.ContainsKey("skullIndex")) messageDTO.skullIndex = (int)x.GetInt("skullIndex");
                        if (x.ContainsKey("title")) messageDTO.playerTitle = x.GetString("title");
                        if (x.ContainsKey("hasPVPCharJson")) messageDTO.hasPVPCharJsonData = (bool)x.GetBoolean("hasPVPCharJson");
                        if (x.ContainsKey("supporter"))
                        {
                            try
                            {
                                messageDTO.supporterType = (SupportType)Enum.Parse(typeof(SupportType), x.GetString("supporter"), true);
                            }
                            catch (Exception e)
                            {
                                Debug.LogWarning("Couldn't parse support type: " + e.Message);
                            }
                        }
                        // The timestamp is required for each record. A record without one throws
                        // from .Value partway through the loop.
                        messageDTO.timestamp = H.MillisToDateTime(x.GetLong("timestamp").Value);
                        messages.Add(messageDTO);
                    }

                    callback(messages);
                }
                else
                {
                    H.print("Error loading messages from GameSparks.");
                    H.print(response.Errors.ToString());
                    // Errors give an empty list, so callers cannot tell a failed request from a
                    // server that has no messages.
                    callback(new List<ChatMessageDTO>());
                }
            },20000);
    }

    public override void RedeemCode(Action<Redeem,string> callback, string code)
    {
        H.print("RedeemCode called! code: " + code);

        // Rejected locally, with no request sent, unless the code has at least eight characters
        // and characters four through seven (zero-based) are all digits. For example, "ABCD1234"
        // passes because its substring is "1234", while "ABCDEFGH" or a null code fails.
        if (code != null && code.Length >= 8 && code.Substring(4, 4).All(Char.IsDigit)) { } else {
            callback(null, "Wrong redeem code!"); return;
        }

        new LogEventRequest().SetEventKey("redeemCode").SetEventAttribute("code", code)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Received redeem from GameSparks.");

                    // A server-reported code error takes precedence and ends the callback before
                    // any redeem object is read.
                    if(response.ScriptData.ContainsKey("codeError"))
                    {
                        callback(null, response.ScriptData.GetString("codeError"));
                        return;
                    }

                    if(response.ScriptData.ContainsKey("redeemObject"))
                    {
                        GameSparks.Core.GSData redeemJSON = response.ScriptData.GetGSData("redeemObject");
                        // Built by Redeem.loadFromGSData. The error string passed with it is null,
                        // which is how callers recognise success.
                        Redeem redeem = Redeem.loadFromGSData(redeemJSON);

                        callback(redeem,null);
                    }
                    else
                    {
                        callback(null, "Unknown redeem error!");
                        return;
                    }

                }
                else
                {
                    H.print("Error redeeming code from GameSparks.");
                    H.print(response.Errors.ToString());
                    
                    // Transport or script errors all collapse into this one message, so the server
                    // error details appear only in the log.
                    callback(null, "Server-side error!");
                }
            },20000);
    }

    /// <summary>
    /// Turns a callback-style call into a coroutine that finishes only once the callback has run.
    /// It yields one frame before starting the call. If the call never invokes its callback, the
    /// coroutine never ends. If the callback runs at once, the loop exits without waiting.
    /// </summary>
    public override IEnumerator makeCallAsCoroutine<T>(Action<Action<T>> call) //completed
    {
        yield return null;
        bool done = false;
        T t = default(T);
        call((response) => { done = true; t = response; });
        while (!done) yield return null;
    }

    public override void VersionIsOK(Action<bool> callback)
    {
        H.print("check if version is OK: " + Application.version);
        // Cleared before the request, so while the check is in flight versionIsOK reads false
        // rather than a stale true.
        versionIsOK = false;
        // Sends the app version, the platform name, and a stored preference flag as the string
        // "True" or "False".
        new LogEventRequest().SetEventKey("isVersionOK")
            .SetEventAttribute("version", Application.version)
            .SetEventAttribute("sentOS", Application.platform.ToString())
            .SetEventAttribute("abc", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("abc", false) ? "True" : "False")
            .Send((response) => {
                // Only the presence of errors decides the result. The response body is not
                // inspected.
                if (!response.HasErrors)
                {
                    H.print("Version response looks good!");
                    versionIsOK = true;
                    callback(true);
                }
                else
                {
                    H.print("Version response looks bad!");
                    versionIsOK = false;
                    callback(false);
                }
            },20000);
    }

    public override IEnumerator VersionIsOKRoutine()
    {
        bool callDone = false;
        // The bool result is ignored here. Code that waits on this routine has to read versionIsOK
        // once it finishes.
        VersionIsOK((ok) => { callDone = true; });
        while (callDone == false)
            yield return null;
    }

    private Task InitializeRemoteConfig()
    {
        // A cache expiration of TimeSpan.Zero makes Firebase fetch fresh values instead of reusing
        // ones it has cached.
        return Firebase.RemoteConfig.FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
    }

    public override void LoadGameSettings(Action<bool> callback)
    {
        H.print("Trying to load Firebase remote settings...");

        // WhenAll wraps a single fetch task. ContinueWith runs the continuation whatever the
        // outcome, so the callback is called exactly once on both branches.
        Task.WhenAll(new Task[]
        {
                InitializeRemoteConfig()
        }).ContinueWith(task =>
        {
            H.print("Firebase remote setting IsCompleted: " + task.IsCompleted + ", IsFaulted: " + task.IsFaulted);
            // A cancelled task counts as completed and not faulted, so cancellation takes the
            // server-settings branch.
            if (task.IsCompleted && !task.IsFaulted)
            {
                // The fetched values are activated first so that loadGameSettingsFromServer reads
                // the new values rather than the previous set.
                Firebase.RemoteConfig.FirebaseRemoteConfig.ActivateFetched();
                GameSettings.loadGameSettingsFromServer();
                callback(true);
                H.print("Firebase remote settings loaded!");
            }
            else
            {
                // On failure, settings come from the local source and the callback gets false.
                // Callers therefore learn that the game is running on local settings, not that
                // loading failed entirely.
                GameSettings.loadGameSettingsLocal();
                callback(false);
                H.print("Firebase remote settings failed, loaded local settings!");
            }
        }
    );
}

    public override void UpdatePlayerPVPCharacter(Action<bool> callback)
    {
        // Two views of the same current character are serialized to JSON strings. Both are sent in
        // one event, so the server receives them together.
        string jsonDataString = JsonConvert.SerializeObject(PVPCharJsonData.fromCharacter(Singleton<Character>.Instance));
        string datastring = JsonConvert.SerializeObject(PVPCharData.fromCharacter(Singleton<Character>.Instance));
        H.print("Sending pvpCharJsonData: " + jsonDataString);
        H.print("Sending pvpCharData: " + datastring);
        new LogEventRequest()
            .SetEventKey("updatePlayerPVPCharacter")
            .SetEventAttribute("pvpCharJsonData", jsonDataString)
            .SetEventAttribute("pvpCharData", datastring)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    H.print(response.JSONString);
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },15000);
    }

    public override void UpdatePlayerPVPStatus(Action<bool> callback, bool status)
    {
        new LogEventRequest()
            .SetEventKey("updatePlayerPVPStatus")
            .SetEventAttribute("status", status.ToString())
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },15000);
    }

    public override void FindMatch(Action<bool> callback, bool casualChallenge = false, string opponentName = null)
    {
        // Ranked is the default queue. Passing casualChallenge switches to "casualMatch".
        string match_string = "rankedMatch";

        // The group string is derived from the opponent name and saved. For example, FindMatch(cb,
        // true, name) stores casual = true, and a later AbortFindMatch then sends "casualMatch"
        // with that same group.
        lastSearchGroup = H.getGroupStringFromNames(opponentName);

        lastSearchWasCasual = casualChallenge;

        if (casualChallenge)
            match_string = "casualMatch";

        new LogEventRequest()
            .SetEventKey("findMatch")
            .SetEventAttribute("match_shortCode", match_string)
            .SetEventAttribute("game_version", Application.version)
            .SetEventAttribute("group", lastSearchGroup)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    H.print(response.JSONString);
                    // The callback only confirms that the server accepted the search. A found or
                    // missing match is reported separately through the push-message handlers.
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },20000);
    }

    /// <summary>
    /// Builds no new search parameters. It reuses the queue type and group saved by the most recent
    /// FindMatch, so it should follow that call.
    /// </summary>
    public override void AbortFindMatch(Action<bool> callback)
    {
        string match_string = "rankedMatch";

        if (lastSearchWasCasual)
            match_string = "casualMatch";

        new LogEventRequest()
            .SetEventKey("abortFindMatch")
            .SetEventAttribute("match_shortCode", match_string)
            .SetEventAttribute("game_version", Application.version)
            .SetEventAttribute("group", lastSearchGroup)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    H.print(response.JSONString);
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },20000);
    }

    public override void PVPTakeTurn(Action<bool> callback, string actions, string outcome)
    {
        // In the editor with the match's testing flag set, the turn goes to the mock coroutine and
        // nothing is sent. The same check appears in the other PVP request methods.
        if(Application.isEditor && Singleton<PVPMatch>.Instance.testing)
        {
            StartCoroutine(Singleton<PVPMatch>.Instance.MockPVPTakeTurn(callback, actions, outcome));
            return;
        }

        // Uses a challenge event request, while the no-turn and forfeit calls use a plain
        // LogEventRequest. Every one of them passes the current match's challenge id as an
        // attribute.
        new LogChallengeEventRequest()
            .SetEventKey("pvpTurn")
            .SetEventAttribute("challengeInstanceId", Singleton<PVPMatch>.Instance.challengeID)
            .SetEventAttribute("actions", actions)
            .SetEventAttribute("outcome", outcome)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    H.print(response.JSONString);
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },15000);
    }

    /// <summary>
    /// Reports to the server that the opponent's turn did not arrive. The callback gets only
    /// whether the request itself succeeded.
    /// </summary>
    public override void PVPNoTurnRecievedFromOpponent(Action<bool> callback)
    {
        if (Application.isEditor && Singleton<PVPMatch>.Instance.testing)
        {
            StartCoroutine(Singleton<PVPMatch>.Instance.MockPVPNoTurnRecievedFromOpponent(callback));
            return;
        }

        new LogEventRequest()
            .SetEventKey("pvpNoTurnRecieved")
            .SetEventAttribute("challengeInstanceId", Singleton<PVPMatch>.Instance.challengeID)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    H.print(response.JSONString);
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },15000);
    }

    public override void PVPForfeit(Action<bool> callback)
    {
        // Same editor test shortcut as PVPTakeTurn. The mock coroutine calls the callback instead
        // of the server.
        if (Application.isEditor && Singleton<PVPMatch>.Instance.testing)
        {
            StartCoroutine(Singleton<PVPMatch>.Instance.MockPVPForfeit(callback));
            return;
        }

        new LogEventRequest()
            .SetEventKey("pvpForfeit")
            .SetEventAttribute("challengeInstanceId", Singleton<PVPMatch>.Instance.challengeID)
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    H.print(response.JSONString);
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },15000);
    }
    public override void PVPGetLeaderboards(Action<List<PVPCharData>> callback)
    {
        new LogEventRequest().SetEventKey("pvpLeaderboards").SetEventAttribute("leaderboardstype", "pvp")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    // ScriptData is re-parsed as raw JSON so that Json.NET can deserialize the
                    // "pvpCharDatas" array straight into PVPCharData objects.
                    string pvpCharDatasString = JObject.Parse(response.ScriptData.JSON).SelectToken("pvpCharDatas").ToString();
                    List<PVPCharData> pvpCharDatas = JsonConvert.DeserializeObject<List<PVPCharData>>(pvpCharDatasString);
                    callback(pvpCharDatas);
                }
                else
                {
                    H.print("Looks bad!");
                    // Null means failure. A successful response with no entries would instead
                    // deserialize to a list.
                    callback(null);
                }
            },15000);
    }

    public override void PVPGetCharData(Action<PVPCharData> callback)
    {
        new LogEventRequest().SetEventKey("getPVPCharData")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    // Null is passed both when the key is absent and when the request fails, so
                    // callers cannot tell "no data stored" from an error.
                    if (response.ScriptData != null && response.ScriptData.ContainsKey("pvpCharData"))
                    {
                        H.print("Response contains pvpCharData.");
                        string pvpCharDataString = JObject.Parse(response.ScriptData.JSON).SelectToken("pvpCharData").ToString();
                        PVPCharData pvpCharData = JsonConvert.DeserializeObject<PVPCharData>(pvpCharDataString);
                        callback(pvpCharData);
                    }
                    else
                    {
                        H.print("Response does not contain pvpCharData.");
                        callback(null);
                    }
                }
                else
                {
                    H.print("Looks bad!");
                    callback(null);
                }
            },15000);
    }

    public override void PVPGetCharJsonDataForPlayer(Action<PVPCharJsonData,PVPCharData> callback, string playerName)
    {
        new LogEventRequest().SetEventKey("getPVPCharJsonDataForPlayer").SetEventAttribute("playerName", playerName)
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    // The JSON character data is required for a result. The plain PVPCharData is
                    // optional and may be null even on success.
                    if (response.ScriptData != null && response.ScriptData.ContainsKey("pvpCharJsonData"))
                    {
                        H.print("Response contains pvpCharJsonData.");

                        string pvpCharJsonDataString = JObject.Parse(response.ScriptData.JSON).SelectToken("pvpCharJsonData").ToString();

                        PVPCharJsonData pvpCharJsonData = JsonConvert.DeserializeObject<PVPCharJsonData>(pvpCharJsonDataString);

                        PVPCharData pvpCharData = null;//we only get this if its stored in the pvpCharJsonData also....
                        if (response.ScriptData.ContainsKey("pvpCharData"))
                        {
                            pvpCharData = JsonConvert.DeserializeObject<PVPCharData>(JObject.Parse(response.ScriptData.JSON).SelectToken("pvpCharData").ToString());
                        }

                        callback(pvpCharJsonData,pvpCharData);
                    }
                    else
                    {
                        H.print("Response does not contain pvpCharJsonData.");
                        callback(null,null);
                    }
                }
                else
                {
                    H.print("Looks bad!");
                    callback(null,null);
                }
            },15000);
    }

    public override void GetDevNews(Action<bool> callback)
    {
        new LogEventRequest().SetEventKey("getDevNews")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    if (response.ScriptData != null && response.ScriptData.ContainsKey("DevNews"))
                    {
                        H.print("Response contains DevNews.");

                        string devNews = JObject.Parse(response.ScriptData.JSON).SelectToken("DevNews").ToString();

                        // lastDevMessage is set on every path. It holds the news text on success
                        // and a fixed fallback sentence otherwise, and the bool tells callers
                        // which one it holds.
                        lastDevMessage = devNews;

                        callback(true);
                    }
                    else
                    {
                        H.print("Response does not contain DevNews.");
                        lastDevMessage = "Could not get developer news from server.";
                        callback(false);
                    }
                }
                else
                {
                    H.print("Looks bad!");
                    lastDevMessage = "Could not get developer news from server.";
                    callback(false);
                }
            },15000);
    }

    public override void SetPlayerSupporter(Action<bool> callback, SupportType supporterType)
    {
        new LogEventRequest().SetEventKey("setPlayerSupporter")
            .SetEventAttribute("supporterType", supporterType.ToString())
            .Send((response) => {
                if (!response.HasErrors)
                {
                    H.print("Looks good!");
                    callback(true);
                }
                else
                {
                    H.print("Looks bad!");
                    callback(false);
                }
            },20000);
    }

    /// <summary>
    /// Three outcomes: (false, null) for a request error, (true, null) when the player has nothing
    /// saved, and (true, data) when a save exists.
    /// </summary>
    public override void GetPlayerSaves(Action<bool,SavedData> callback)
    {
        new LogEventRequest().SetEventKey("getPlayerSaves")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Looks good!");
                    if (response.ScriptData != null && response.ScriptData.ContainsKey("existingData"))
                    {
                        H.print("Trying to deserialize: " + response.ScriptData.GetGSData("existingData").JSON);
                        JsonSerializerSettings settings = new JsonSerializerSettings();
                        // JSON fields with no matching SavedData member are skipped instead of
                        // failing deserialization.
                        settings.MissingMemberHandling = MissingMemberHandling.Ignore;
                        SavedData currentlySavedData = JsonConvert.DeserializeObject<SavedData>(response.ScriptData.GetGSData("existingData").JSON,settings);
                            
                        callback(true,currentlySavedData);
                    }
                    else
                    {
                        callback(true,null);
                    }
                }
                else
                {
                    Debug.Log("Looks bad!");
                    callback(false,null);
                }
            },20000);
    }

    public override void SavePlayerSaves(Action<bool> callback, SavedData savedData)
    {
        var settings = new Newtonsoft.Json.JsonSerializerSettings();
        // Null members are left out of the JSON, so fields that were never set are not sent at
        // all.
        settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
        new LogEventRequest().SetEventKey("savePlayerSaves")
            .SetEventAttribute("savedData", JsonConvert.SerializeObject(savedData, settings))
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Looks good!");
                    callback(true);
                }
                else
                {
                    Debug.Log("Looks bad!");
                    callback(false);
                }
            }, 20000);
    }

    public override void SavePlayerCharacter(Action<bool> callback, string key, SavedCharacter savedCharacter)
    {
        // A fresh SavedData holds only this one character under the given key. It goes through
        // SavePlayerSaves, so it uses the same event and null-skipping settings.
        SavedData savedData = new SavedData();
        savedData.addSavedData();
        savedData.characters = new Dictionary<string, SavedCharacter>();
        savedData.characters.Add(key,savedCharacter);
        SavePlayerSaves(callback, savedData);
    }

    public override void DeletePlayerSaves(Action<bool> callback)
    {
        new LogEventRequest().SetEventKey("deletePlayerSaves")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Looks good!");
                    callback(true);
                }
                else
                {
                    Debug.Log("Looks bad!");
                    callback(false);
                }
            }, 20000);
    }

    public override void DeletePlayerCharacter(Action<bool> callback, string key)
    {
        // The character key is sent under the attribute name "profile".
        new LogEventRequest().SetEventKey("deletePlayerCharacter").SetEventAttribute("profile", key)
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Looks good!");
                    callback(true);
                }
                else
                {
                    Debug.Log("Looks bad!");
                    callback(false);
                }
            }, 20000);
    }

    /// <summary>
    /// Reports a purchase to the server without a callback, so the result only reaches the log.
    /// parsedReceipt is dereferenced on every platform, while payloadAndroid is read only on
    /// Android.
    /// </summary>
    public override void SendPurchaseData(Product product, string type, string source, ParsedReceipt parsedReceipt, PayloadAndroid payloadAndroid)
    {
        
        LogEventRequest request = new LogEventRequest().SetEventKey("playerPurchase")
            .SetEventAttribute("type", type)
            .SetEventAttribute("source", source)
            .SetEventAttribute("hasReceipt", product.hasReceipt ? "True" : "False")
            .SetEventAttribute("receipt", product.receipt != null ? product.receipt : string.Empty)
            .SetEventAttribute("ID", product.definition.id)
            .SetEventAttribute("shortID", H.getLastPartOfPurchaseID(product.definition.id))
            .SetEventAttribute("transactionID", product.transactionID)
            .SetEventAttribute("isoCurrencyCode", product.metadata.isoCurrencyCode)
            .SetEventAttribute("localizedTitle", product.metadata.localizedTitle)
            .SetEventAttribute("localizedPriceString", product.metadata.localizedPriceString)
            .SetEventAttribute("localizedPrice", product.metadata.localizedPrice.ToString())
            ;

        // The store is sent on every platform. The extra receipt fields below are added only for
        // Android and iPhone, so other platforms send none of them.
        request.SetEventAttribute("store", parsedReceipt.Store);
        if (Application.platform == RuntimePlatform.Android)
        {
            request.SetEventAttribute("inAppPurchaseData", payloadAndroid.json);
            request.SetEventAttribute("inAppDataSignature", payloadAndroid.signature);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            request.SetEventAttribute("purchasePayload", parsedReceipt.Payload);
        }

        request.Send((response) =>
        {
            if (!response.HasErrors)
            {
                Debug.Log("Looks good!");
            }
            else
            {
                Debug.Log("Looks bad!");
            }
        }, 20000);
    }
}
