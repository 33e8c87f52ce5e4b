/*
 * Holds the state of the current PVP match as a singleton: the player ids, both sides' character
 * data, ranks, the seed and the turn timing. loadFromChallengeStartedMessage fills it from a
 * server challenge message, and reset returns it to the inactive NONE state. The Mock coroutines
 * stand in for the opponent by calling Backend's turn, win and loss callbacks on timers.
 * turnsTaken advances a fixed script of opponent moves.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Api.Messages;
using GameSparks.Core;
using System.Collections;
using System.Linq;
using UnityEngine;

public class PVPMatch : Singleton<PVPMatch>
{
    /// <summary>
    /// The anti-cheat Obscured types keep these values in memory in an encoded form; they are
    /// assigned from plain values through implicit conversions.
    /// </summary>
    public ObscuredString challengeID;

    public ObscuredString myID;

    public ObscuredString opponentID;

    public ObscuredString currentTurnPlayerID;

    public PVPCharData myPVPCharData;

    public PVPCharData opponentPVPCharData;

    public PVPCharJsonData myPVPCharJsonData;

    public PVPCharJsonData opponentPVPCharJsonData;

    /// <summary>
    /// Copied from myPVPCharData.pvpRank when the match loads; the mock win and loss paths report
    /// startingRank - 1.
    /// </summary>
    public ObscuredInt startingRank;

    public ObscuredInt matchCompletedRank;

    public ObscuredBool playerWon = (ObscuredBool)false;

    public PVPMatchStatus matchResult;

    public Vector3 characterPositionBeforeFight;

    public string pvpMatchErrorMessage;

    public ObscuredBool testing = (ObscuredBool)false;

    public ObscuredLong seed;

    public ObscuredInt pvpTurnTime;

    public ObscuredInt pvpTurnTimeGrace;

    /// <summary>
    /// Selects the step in the scripted mock opponent sequence; reset does not clear it, so the
    /// script continues across matches.
    /// </summary>
    private int turnsTaken = 0;

    /// <summary>
    /// True for every status other than NONE, including WAITING, which
    /// loadFromChallengeStartedMessage sets.
    /// </summary>
    public bool pvpMatchIsActive()
    {
        return !matchResult.Equals(PVPMatchStatus.NONE);
    }

    public bool isMyTurn()
    {
        return myID.Equals(currentTurnPlayerID);
    }

    /// <summary>
    /// Reads the challenge id, the player whose turn it is and this player's id, then works out the
    /// opponent and deserializes both sides' character data.
    /// </summary>
    public void loadFromChallengeStartedMessage(ChallengeStartedMessage challengeStartedMessage)
    {
        H.print("NextPlayer: " + challengeStartedMessage.Challenge.NextPlayer);
        H.print("Player ID: " + challengeStartedMessage.BaseData.GetString("playerId"));
        H.print("Challenge ID: " + challengeStartedMessage.Challenge.ChallengeId);
        challengeID = challengeStartedMessage.Challenge.ChallengeId;
        currentTurnPlayerID = challengeStartedMessage.Challenge.NextPlayer;
        myID = challengeStartedMessage.BaseData.GetString("playerId");
        // Uses only the first challenged entry. If this player is that entry, the opponent is the
        // challenger; otherwise the opponent is the challenged player.
        if (challengeStartedMessage.Challenge.Challenged.FirstOrDefault().Id.Equals(challengeStartedMessage.BaseData.GetString("playerId")))
        {
            opponentID = challengeStartedMessage.Challenge.Challenger.Id;
        }
        else
        {
            opponentID = challengeStartedMessage.Challenge.Challenged.FirstOrDefault().Id;
        }
        // Has to run before the next line, which reads pvpRank from the myPVPCharData this call
        // sets.
        setmyPVPCharDatas(challengeStartedMessage);
        startingRank = myPVPCharData.pvpRank;
        // The seed and both turn timings come from the challenge script data keys random_seed,
        // pvp_turn_time and pvp_turn_time_grace.
        seed = (long)challengeStartedMessage.Challenge.ScriptData.GetLong("random_seed");
        pvpTurnTime = (int)challengeStartedMessage.Challenge.ScriptData.GetInt("pvp_turn_time");
        pvpTurnTimeGrace = (int)challengeStartedMessage.Challenge.ScriptData.GetInt("pvp_turn_time_grace");
        matchResult = PVPMatchStatus.WAITING;
    }

    /// <summary>
    /// Clears every match field and sets NONE, so pvpMatchIsActive returns false afterwards.
    /// </summary>
    internal void reset()
    {
        challengeID = null;
        myID = null;
        opponentID = null;
        currentTurnPlayerID = null;
        myPVPCharData = null;
        opponentPVPCharData = null;
        myPVPCharJsonData = null;
        opponentPVPCharJsonData = null;
        startingRank = (ObscuredInt)0;
        matchCompletedRank = (ObscuredInt)0;
        playerWon = (ObscuredBool)false;
        matchResult = PVPMatchStatus.NONE;
        pvpMatchErrorMessage = null;
        testing = (ObscuredBool)false;
        seed = (ObscuredLong)0L;
        pvpTurnTime = (ObscuredInt)0;
        pvpTurnTimeGrace = (ObscuredInt)0;
    }

    /// <summary>
    /// Picks which script-data entries belong to this player by the same challenged-or-challenger
    /// test as loadFromChallengeStartedMessage. It then deserializes four JSON strings into the
    /// summary and full data for each side.
    /// </summary>
    public void setmyPVPCharDatas(ChallengeStartedMessage challengeStartedMessage)
    {
        string data = null;
        string json = null;
        string data2 = null;
        string json2 = null;
        // Example: if this player's id matches the first challenged entry, the challengedCharData
        // and challengedCharJsonData entries become "my" data and the challenger entries become
        // the opponent's.
        if (challengeStartedMessage.Challenge.Challenged.FirstOrDefault().Id.Equals(challengeStartedMessage.BaseData.GetString("playerId")))
        {
            data = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengedCharData").JSON;
            json = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengedCharJsonData").JSON;
            data2 = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengerCharData").JSON;
            json2 = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengerCharJsonData").JSON;
        }
        else
        {
            data = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengerCharData").JSON;
            json = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengerCharJsonData").JSON;
            data2 = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengedCharData").JSON;
            json2 = challengeStartedMessage.Challenge.ScriptData.GetGSData("challengedCharJsonData").JSON;
        }
        H.print("Trying to deserialize: " + json);
        // Ignore makes JSON properties with no matching field get skipped instead of raising an
        // error.
        Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings
        {
            MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore
        };
        myPVPCharData = Newtonsoft.Json.JsonConvert.DeserializeObject<PVPCharData>(data, settings);
        myPVPCharJsonData = Newtonsoft.Json.JsonConvert.DeserializeObject<PVPCharJsonData>(json, settings);
        opponentPVPCharData = Newtonsoft.Json.JsonConvert.DeserializeObject<PVPCharData>(data2, settings);
        opponentPVPCharJsonData = Newtonsoft.Json.JsonConvert.DeserializeObject<PVPCharJsonData>(json2, settings);
    }

    /// <summary>
    /// Simulates a missing opponent turn: after one second it calls the callback with true, and
    /// after another second it reports a win at startingRank - 1 (for example, starting rank 10
    /// reports 9).
    /// </summary>
    public IEnumerator MockPVPNoTurnRecievedFromOpponent(System.Action<bool> callback)
    {
        yield return new WaitForSeconds(1f);
        callback(obj: true);
        yield return new WaitForSeconds(1f);
        Backend.Instance.ChallengeWonListener(Singleton<PVPMatch>.Instance.startingRank - 1, false);
    }

    /// <summary>
    /// Simulates a forfeit: after one second it calls the callback, then reports a loss at
    /// startingRank - 1.
    /// </summary>
    public IEnumerator MockPVPForfeit(System.Action<bool> callback)
    {
        yield return new WaitForSeconds(1f);
        callback(obj: true);
        Backend.Instance.ChallengeLostListener(Singleton<PVPMatch>.Instance.startingRank - 1);
    }

    /// <summary>
    /// First reports the player's own turn, built from the JSON action list and passing the turn to
    /// opponentID. After a scripted delay it reports the opponent's reply.
    /// </summary>
    public IEnumerator MockPVPTakeTurn(System.Action<bool> callback, string actions, string outcome)
    {
        System.Random rnd = new System.Random();
        // Next(0, 2) returns 0 or 1, so the first wait is zero or one second.
        yield return new WaitForSeconds(rnd.Next(0, 2));
        PVPTurnMessage turnMessage = new PVPTurnMessage();
        turnMessage.actions = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<PVPBattleCommand>>(actions);
        turnMessage.nextPlayerID = opponentID;
        turnMessage.turnSeed = H.GetCurrentMillis();
        Backend.Instance.PVPTurnTakenCallback(turnMessage);
        yield return new WaitForSeconds(waitSeconds());
        Backend.Instance.PVPTurnTakenCallback(getPVPTurnMessage());
    }

    /// <summary>
    /// Gives the delay before the scripted opponent reply: 10, 5, 4 and 8 seconds for turns 0 to 3,
    /// then 3 seconds for every later turn.
    /// </summary>
    private int waitSeconds()
    {
        switch (turnsTaken)
        {
            case 0:
                return 10;
            case 1:
                return 5;
            case 2:
                return 4;
            case 3:
                return 8;
            default:
                return 3;
        }
    }

    /// <summary>
    /// Builds the scripted opponent move for turnsTaken: FORTIFY on turn 1 and STRIKE on every
    /// other turn.
    /// </summary>
    private PVPTurnMessage getPVPTurnMessage()
    {
        PVPTurnMessage pvpTurnMessage = new PVPTurnMessage();
        switch (turnsTaken)
        {
            case 0:
                pvpTurnMessage.actions = new System.Collections.Generic.List<PVPBattleCommand> { PVPBattleCommand.STRIKE };
                break;
            case 1:
                pvpTurnMessage.actions = new System.Collections.Generic.List<PVPBattleCommand> { PVPBattleCommand.ABILITY_FORTIFY };
                break;
            case 2:
                pvpTurnMessage.actions = new System.Collections.Generic.List<PVPBattleCommand> { PVPBattleCommand.STRIKE };
                break;
            case 3:
                pvpTurnMessage.actions = new System.Collections.Generic.List<PVPBattleCommand> { PVPBattleCommand.STRIKE };
                break;
            default:
                pvpTurnMessage.actions = new System.Collections.Generic.List<PVPBattleCommand> { PVPBattleCommand.STRIKE };
                break;
        }
        // Hands the turn back to this player.
        pvpTurnMessage.nextPlayerID = myID;
        pvpTurnMessage.turnSeed = H.GetCurrentMillis();
        // Incremented after the move and, earlier, the delay are chosen, so waitSeconds and this
        // method read the same step for one reply.
        turnsTaken++;
        return pvpTurnMessage;
    }
}
