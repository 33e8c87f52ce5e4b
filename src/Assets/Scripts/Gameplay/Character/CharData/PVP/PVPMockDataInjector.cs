/*
 * In the editor, fills the PVPMatch singleton from a JSON TextAsset so a PVP battle can run
 * without a server challenge. In any other build it disables itself and returns before touching
 * the match.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

public class PVPMockDataInjector : MonoBehaviour
{
    public TextAsset matchStartedJSON;

    private void Start()
    {
        if (!Application.isEditor)
        {
            base.enabled = false;
            return;
        }

        // The JSON must deserialize into PVPMockData; its challenged side becomes this player.
        var mockData = JsonConvert.DeserializeObject<PVPMockData>(matchStartedJSON.text);

        H.print($"type: {mockData.GetType()}");

        Singleton<PVPMatch>.Instance.challengeID = "mock";
        // The player is the challenged side and also takes the first turn, so isMyTurn starts
        // true.
        Singleton<PVPMatch>.Instance.currentTurnPlayerID = mockData.challengedId;
        Singleton<PVPMatch>.Instance.myID = mockData.challengedId; 
        Singleton<PVPMatch>.Instance.opponentID = mockData.challengerId;
        Singleton<PVPMatch>.Instance.myPVPCharData = mockData.challengedCharData;
        Singleton<PVPMatch>.Instance.myPVPCharJsonData = mockData.challengedCharJsonData;
        Singleton<PVPMatch>.Instance.opponentPVPCharData = mockData.challengerCharData;
        Singleton<PVPMatch>.Instance.opponentPVPCharJsonData = mockData.challengerCharJsonData;
        Singleton<PVPMatch>.Instance.seed = mockData.random_seed;
        // The turn time of 20 and grace of 5 are fixed here instead of being read from the JSON.
        Singleton<PVPMatch>.Instance.pvpTurnTime = 20;
        Singleton<PVPMatch>.Instance.pvpTurnTimeGrace = 5;
        // WAITING makes pvpMatchIsActive true; testing marks the match as injected.
        Singleton<PVPMatch>.Instance.matchResult = PVPMatchStatus.WAITING;
        Singleton<PVPMatch>.Instance.testing = true;
    }
}
