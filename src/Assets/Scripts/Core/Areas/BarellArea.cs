/*
 * Runs one ad-reward barrel through three states that Ads.Instance keeps under barellId. NotSeen
 * hides the barrel, Seen shows it closed with the NotOpen particles, and RewardReceived shows the
 * open model. ShowBarell moves NotSeen to Seen, and OnInteract moves Seen to RewardReceived after
 * paying the reward that Ads.Instance.GetBarellReward picks. Each of these changes is followed by
 * SetApperance, which also refreshes the shared wagon from the states of barrels 1 to 5.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using UnityEngine;

public class BarellArea : AreaInteractable
{

    public ObscuredInt barellId;
    public ParticleSystem NotOpen;
    public ParticleSystem Open;
    public GameObject openBarell;
    public GameObject emptyWagon;
    public GameObject fullWagon;



    void Start()
    {
        SetApperance();
    }

    public void ResetBarrel()
    {
        SetApperance();

    }
    /// <summary>
    /// Shows the full wagon while at least one of barrel ids 1 to 5 is still NotSeen, and the empty
    /// wagon only once all five have been shown or rewarded. For example, states Seen,
    /// RewardReceived, Seen, Seen, NotSeen give the full wagon.
    /// </summary>
    private void SetEmptyWagonApperance()
    {
        for (int i = 1; i < 6; i++)
        {
            if (Ads.Instance.GetBarellState(i) == BarrelAdState.NotSeen)
            {
                emptyWagon.SetActive(false);
                fullWagon.SetActive(true);
                return;
            }
        }

        emptyWagon.SetActive(true);
        fullWagon.SetActive(false);
    }
    /// <summary>
    /// NotSeen deactivates the barrel's own gameObject, and ShowBarell later reactivates it through
    /// this same method.
    /// </summary>
    private void SetApperance()
    {
        switch (Ads.Instance.GetBarellState(barellId))
        {
            case BarrelAdState.NotSeen:
                gameObject.SetActive(false);
                openBarell.SetActive(false);
                break;
            case BarrelAdState.Seen:
                gameObject.SetActive(true);
                openBarell.SetActive(false);
                NotOpen.Play();

                break;
            case BarrelAdState.RewardReceived:
                gameObject.SetActive(true);
                openBarell.SetActive(true);
                NotOpen.Stop();

                break;
        }

        SetEmptyWagonApperance();
    }

    /// <summary>
    /// The button appears only for a shown, unopened barrel, which is the only state in which
    /// OnInteract pays out.
    /// </summary>
    public override bool ShowInteractionButton()
    {
        return Ads.Instance.GetBarellState(barellId) == BarrelAdState.Seen;

    }

    public void ShowBarell()
    {
        // Only a hidden barrel can be shown, so repeated calls on a shown or rewarded barrel do
        // nothing.
        if (Ads.Instance.GetBarellState(barellId) != BarrelAdState.NotSeen)
        {

            return;
        }
        Ads.Instance.SetBarellState(barellId, BarrelAdState.Seen);
        SetApperance();

    }


    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        // Any state other than Seen completes the interaction without a reward.
        if (Ads.Instance.GetBarellState(barellId) != BarrelAdState.Seen)
        {

            OnInteractionFinished?.Invoke();
            return;
        }
        // GiveReward sets Open.startColor, so it must run before Open.Play below for the burst to
        // take the reward's colour. The callback runs before the new state is stored and saved.
        GiveReward();
        OnInteractionFinished?.Invoke();

        // Storing RewardReceived before saving makes the reward one-time until the barrel states
        // are reset.
        Ads.Instance.SetBarellState(barellId, BarrelAdState.RewardReceived);
        PersistenceManager.SaveData();
        Open.Play();
        SetApperance();
        // The barrel no longer offers an interaction, so the active interactable and HUD
        // indications are cleared.
        AreaManager.Instance.ForceResetActiveInteractable();

        Hud.Instance.CleanUpInteractIndications();
    }

     
    /// <summary>
    /// Pays out by reward index 0 to 4: gold, dark shards, or one of three activated crafts. Each
    /// branch queues a HUD message, plays a sound and tints the Open particles, and any other index
    /// gives nothing.
    /// </summary>
    private void GiveReward()
    {
        HudMessage hudMessage = new HudMessage();
        var reward = Ads.Instance.GetBarellReward(barellId);
        if (reward == 0)
        {
            hudMessage.Message = "Gold received";
            // Gold is five per character level, doubled when H.rollForNumber(33) returns true; at
            // level 12 this gives 60 or 120.
            hudMessage.goldData = (ObscuredInt)(Character.Instance.Level * 5);
            if (H.rollForNumber(33))
                hudMessage.goldData *= 2;
            Character.Instance.AddGold(hudMessage.goldData);
            hudMessage.MessageType = HudMessageType.Chest;

            Open.startColor = Color.yellow;
            MasterAudio.PlaySoundAndForget("coin-sell", 1);
            HUDMessageQueue.Instance.AddMessage(hudMessage);

        }
        else if (reward == 1)
        {
            hudMessage.Message = "Dark shards received";

            hudMessage.Darkshards = (ObscuredInt)GameConstants.GetDarkShardsFromBarell();
            hudMessage.MessageType = HudMessageType.Quest;
            Open.startColor = Color.grey;
            HUDMessageQueue.Instance.AddMessage(hudMessage);
            MasterAudio.PlaySoundAndForget("coin-sell", 1);
            Character.Instance.AddDarkShards((int)hudMessage.Darkshards);

        }
        else if (reward == 2)
        {
            hudMessage.Message = "Increased Chance for Dragonlings! +" + GameConstants.AdsIncreaseLepricaonChance + "%";
            Open.startColor = Color.magenta;
            Character.Instance.AddActivatedCraft(GameConstants.ImprovedDragonlingChance, 20);

            HUDMessageQueue.Instance.AddMessage(hudMessage);
            MasterAudio.PlaySoundAndForget("potion_ready_1", 1);

        }
        else if (reward == 3)
        {
            hudMessage.Message = "Improved Chance for Wild Brutals! +" + GameConstants.AdsIncreaseWildChance + "%";
            Open.startColor = Color.red;
            Character.Instance.AddActivatedCraft(GameConstants.ImprovedChanceForWildBrutals, 45);

            HUDMessageQueue.Instance.AddMessage(hudMessage);
            MasterAudio.PlaySoundAndForget("potion_ready_1", 1);
        }
        else if (reward == 4)
        {

            hudMessage.Message = "Improved Xp Gain! +" + GameConstants.AdsIncreaseXpGain + "%";
            Open.startColor = Color.blue;
            Character.Instance.AddActivatedCraft(GameConstants.ImprovedXpGain, 20);

            HUDMessageQueue.Instance.AddMessage(hudMessage);
            MasterAudio.PlaySoundAndForget("potion_ready_1", 1);
        }
    }
}
