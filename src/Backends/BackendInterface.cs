/*
 * Contract for an online backend covering player registration, game settings, chat, PvP
 * matchmaking and turns, cloud saves and purchase reporting. Almost every operation reports its
 * outcome through a callback instead of a return value, so callers continue their flow inside that
 * callback. PlayerIsAuthenticated is the only member that returns a value directly.
 * SendPurchaseData takes no callback, so its caller gets no result back.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public interface BackendInterface
{
    void RegisterPlayer(Action<bool> callback);
    void LoadGameSettings(Action<bool> callback);
    void GetDevNews(Action<bool> callback);
    bool PlayerIsAuthenticated();
    void VersionIsOK(Action<bool> callback);
    void GetMPName(Action<string> callback);
    void RegisterMPName(string mpname, Action<bool> callback);
    /// <summary>
    /// failedToConnect defaults to null, so callers may omit a connection-failure handler.
    /// </summary>
    void GetCurrentTime(Action<long> callback, Action failedToConnect = null);
    void RedeemCode(Action<Redeem, string> callback, string code);
    void SendGlobalChatMessage(string message, Action<SendGlobalChatResponse> callback);
    /// <summary>
    /// The timestamp defaults to zero when the caller passes none.
    /// </summary>
    void GetGlobalChatMessages(Action<List<ChatMessageDTO>> callback, long timestamp = 0);
    void UpdatePlayerPVPCharacter(Action<bool> callback);
    void UpdatePlayerPVPStatus(Action<bool> callback, bool status);
    /// <summary>
    /// Called with only a callback, this is a non-casual search with no named opponent.
    /// </summary>
    void FindMatch(Action<bool> callback, bool casualChallenge = false, string opponentName = null);
    void AbortFindMatch(Action<bool> callback);
    void PVPTakeTurn(Action<bool> callback, string actions, string outcome);
    void PVPNoTurnRecievedFromOpponent(Action<bool> callback);
    void PVPForfeit(Action<bool> callback);
    void PVPGetLeaderboards(Action<List<PVPCharData>> callback);
    void PVPGetCharData(Action<PVPCharData> callback);
    /// <summary>
    /// The callback receives both the JSON data and the summary data for the named player.
    /// </summary>
    void PVPGetCharJsonDataForPlayer(Action<PVPCharJsonData, PVPCharData> callback, string playerName );
    void SetPlayerSupporter(Action<bool> callback, SupportType supportType); 
    void GetPlayerSaves(Action<bool, SavedData> callback);
    void SavePlayerSaves(Action<bool> callback, SavedData savedData);
    void SavePlayerCharacter(Action<bool> callback, string key, SavedCharacter savedCharacter);
    void DeletePlayerSaves(Action<bool> callback);
    void DeletePlayerCharacter(Action<bool> callback, string key);
    void SendPurchaseData(Product product, string type, string source, Analytics.ParsedReceipt parsedReceipt, Analytics.PayloadAndroid payloadAndroid);
}
