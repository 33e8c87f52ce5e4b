/*
 * Runs the daily brutal cycle on the Character singleton's BrutalStatus. CheckForDailyBrutalReset
 * asks TimeTracker whether the stored day has passed. On a new day it breaks the streak if the
 * last monster was not killed, records the day, and rolls and saves a new monster. ChestOpened
 * pays out a reward and moves the next reward threshold past the current streak.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DailyBrutalsManager : Singleton<DailyBrutalsManager>
{
    private bool IsCheckingDailyBrutal = false;

    public void ChestOpened(ObscuredInt goldGained, ObscuredInt shardGain)
    {
        Singleton<Character>.Instance.AddGold(goldGained, false);
        Singleton<Character>.Instance.AddDarkShards(shardGain, false);


        // Steps the threshold in sevens until it is above the streak: streak 15 with threshold 7
        // moves it to 14, then 21.
        while (Singleton<Character>.Instance.brutalStatus.CurrentStreak >= Singleton<Character>.Instance.brutalStatus.CollectRewardAt)
        {
            Singleton<Character>.Instance.brutalStatus.CollectRewardAt += 7;
        }

        PersistenceManager.SaveData(null, false);
    }

    public void CheckForDailyBrutalReset(Action OnDone)
    {

        // A second call while a check is still pending returns without invoking its OnDone.
        if (IsCheckingDailyBrutal)
            return;

        IsCheckingDailyBrutal = true;
        // Below the level requirement no day check runs, but OnDone is still called.
        if (Singleton<Character>.Instance.Level < GameConstants.DailyBrutalLevelReq)
        {

            OnDone();
            IsCheckingDailyBrutal = false;
            return;
        }


        TimeTracker.IsNewDay(Singleton<Character>.Instance.brutalStatus.DayForBrutalMonster,
            (int day) =>
            {
                IsCheckingDailyBrutal = false;
                NewDayForBrutal(day);

                OnDone();
            }
            , () =>
            {
                IsCheckingDailyBrutal = false;
                OnDone();
            });




    }

    private void NewDayForBrutal(int newDay)
    {
        // If the monster was not killed before the day changed, the streak ends and the reward
        // threshold goes back to its first value of 7.
        if (!Singleton<Character>.Instance.brutalStatus.HasKilledDailyMonster)
        {
            //Here we reset streak
            Singleton<Character>.Instance.brutalStatus.CurrentStreak = 0;
            Singleton<Character>.Instance.brutalStatus.CollectRewardAt = 7;
        }

        Singleton<Character>.Instance.brutalStatus.DayForBrutalMonster = newDay;
        GenerateNewBrutal();
    }
    bool IsTimeForNewBrutal()
    {
        bool isNewDay = false;

        return isNewDay;
    }
    void GenerateNewBrutal()
    {
        Singleton<Character>.Instance.brutalStatus.HasKilledDailyMonster = false;
        Singleton<Character>.Instance.brutalStatus.GenerateNewDailyBrutal();
        PersistenceManager.SaveData(null, false);
    }
}
