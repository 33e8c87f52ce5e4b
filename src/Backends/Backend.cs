using System;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using UnityEngine;
using UnityEngine.Purchasing;

// The game's connection to its online services. One lives for the whole run (it survives scene loads);
// the program's backend is GameSparkBackend, created on first use.
public abstract class Backend : MonoBehaviour, BackendInterface
{
    private static Backend instance;

    public static Backend Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Backend");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GameSparkBackend>();
            }
            return instance;
        }
    }

    public bool versionIsOK;
    public string lastDevMessage;
    public string lastMPName;
    public bool registeredMPName;
    public PVPTurnMessage cachedPVPTurnMessage;

    public Action<PVPTurnMessage> PVPTurnTakenCallback;
    public Action<ChallengeStartedMessage> ChallengeStartedListener;
    public Action<MatchNotFoundMessage> MatchNotFoundListener;
    public Action<int, bool> ChallengeWonListener;
    public Action<int> ChallengeLostListener;
    public Action<ChatMessageDTO> ChatMessageListener;

    // The callback hears when the service is available.
    public static void InitializeService(Action<bool> callback)
    {
        instance = Instance; // the backend listens to the server's messages from its Start on
        GameSparks.Core.GS.GameSparksAvailable += callback;
    }

    public static void RemoveInitCallback(Action<bool> callback)
    {
        GameSparks.Core.GS.GameSparksAvailable -= callback;
    }

    public IEnumerator GetMPNameRoutine()
    {
        bool done = false;
        GetMPName((name) => { lastMPName = name; done = true; });
        while (!done) yield return null;
    }

    public IEnumerator RegisterMPNameRoutine(string mpname)
    {
        bool done = false;
        RegisterMPName(mpname, (ok) => { registeredMPName = ok; done = true; });
        while (!done) yield return null;
    }

    public abstract IEnumerator VersionIsOKRoutine();
    public abstract IEnumerator makeCallAsCoroutine<T>(Action<Action<T>> call);
    public abstract void RegisterPlayerOnReady();
    public abstract IEnumerator WaitForServiceToBeReadyAndRegister();
    public abstract IEnumerator WaitForServiceToBeReady();

    public abstract void RegisterPlayer(Action<bool> callback);
    public abstract void LoadGameSettings(Action<bool> callback);
    public abstract void GetDevNews(Action<bool> callback);
    public abstract bool PlayerIsAuthenticated();
    public abstract void VersionIsOK(Action<bool> callback);
    public abstract void GetMPName(Action<string> callback);
    public abstract void RegisterMPName(string mpname, Action<bool> callback);
    public abstract void GetCurrentTime(Action<long> callback, Action failedToConnect = null);
    public abstract void RedeemCode(Action<Redeem, string> callback, string code);
    public abstract void SendGlobalChatMessage(string message, Action<SendGlobalChatResponse> callback);
    public abstract void GetGlobalChatMessages(Action<List<ChatMessageDTO>> callback, long timestamp = 0);
    public abstract void UpdatePlayerPVPCharacter(Action<bool> callback);
    public abstract void UpdatePlayerPVPStatus(Action<bool> callback, bool status);
    public abstract void FindMatch(Action<bool> callback, bool casualChallenge = false, string opponentName = null);
    public abstract void AbortFindMatch(Action<bool> callback);
    public abstract void PVPTakeTurn(Action<bool> callback, string actions, string outcome);
    public abstract void PVPNoTurnRecievedFromOpponent(Action<bool> callback);
    public abstract void PVPForfeit(Action<bool> callback);
    public abstract void PVPGetLeaderboards(Action<List<PVPCharData>> callback);
    public abstract void PVPGetCharData(Action<PVPCharData> callback);
    public abstract void PVPGetCharJsonDataForPlayer(Action<PVPCharJsonData, PVPCharData> callback, string playerName);
    public abstract void SetPlayerSupporter(Action<bool> callback, SupportType supportType);
    public abstract void GetPlayerSaves(Action<bool, SavedData> callback);
    public abstract void SavePlayerSaves(Action<bool> callback, SavedData savedData);
    public abstract void SavePlayerCharacter(Action<bool> callback, string key, SavedCharacter savedCharacter);
    public abstract void DeletePlayerSaves(Action<bool> callback);
    public abstract void DeletePlayerCharacter(Action<bool> callback, string key);
    public abstract void SendPurchaseData(Product product, string type, string source, Analytics.ParsedReceipt parsedReceipt, Analytics.PayloadAndroid payloadAndroid);
}
