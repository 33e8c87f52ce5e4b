/*
 * Shows rewarded videos through Unity Ads and keeps a five-barrel reward offer per character in
 * ObscuredPrefs. tryToShowAd remembers who offered the ad. When the default handler sees a
 * finished ad, it asks that person's BarellGiver to show its next barrel. ResetBarells writes all
 * five states and random rewards, then refreshes the BarellGiver of each of the three farseer
 * areas so they reflect the new values.
 */
using UnityEngine; 
using System.Collections.Generic;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using DarkTonic.MasterAudio;

public class Ads : Singleton<Ads> 
{
	/// <summary>
	/// Set by every tryToShowAd call and read by AwardBarell when the ad finishes. A value of 0
	/// means there is no one to reward.
	/// </summary>
	WorldObjectId personGivingAd;
	string lastAdShownAtTimeMillisKey = "lastAdShowMillisKey";
	readonly string BARRELKEY = "barrelstate";
	readonly string BARRELREWARDKEY = "barrelreward";

	private long getLastAdShownMillis()
	{
		if (!ObscuredPrefs.HasKey (lastAdShownAtTimeMillisKey)) {
			setLastAdShownMillis (H.GetCurrentMillis ());
		}
		return ObscuredPrefs.GetLong (lastAdShownAtTimeMillisKey);
	}

	private void setLastAdShownMillis(long millis)
	{
		ObscuredPrefs.SetLong (lastAdShownAtTimeMillisKey, millis);
	}

	public bool tryToShowAd(WorldObjectId personTalkingTo, Action<ShowResult> actionResult = null)
	{
		this.personGivingAd = personTalkingTo;

		H.print("tryToShowAd() called!");
		ShowOptions options = new ShowOptions();

		// A caller-supplied callback replaces HandleShowResult entirely, so that ad awards no
		// barrel and stores no show time.
		if (actionResult == null) {
			options.resultCallback = this.HandleShowResult;
		}
		else {
			options.resultCallback = actionResult;
		}
		// When no rewarded video is ready, nothing is shown and false is returned, but
		// personGivingAd has already been overwritten.
		if (Advertisement.IsReady("rewardedVideo")) 
		{
			Advertisement.Show("rewardedVideo", options);
			H.print("An Ad has been showed!");
			Analytics.Instance.setCurrentScreen(Analytics.ScreenName.World);
			return true;
		}
		else {
			H.print("There is no ad ready!");
			return false;
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Finished and Skipped both store the show time, but only Finished awards a barrel. Failed
		// only sends the analytics event.
		case ShowResult.Finished:
			H.print ("The ad was successfully shown.");
			AwardBarell ();
			Analytics.Instance.trackAd ("Finished", "Unity");
			setLastAdShownMillis (H.GetCurrentMillis ());
			break;
		case ShowResult.Skipped:
			H.print ("The ad was skipped before reaching the end.");
			Analytics.Instance.trackAd ("Skipped", "Unity");
			setLastAdShownMillis (H.GetCurrentMillis ());

			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			Analytics.Instance.trackAd ("Failed", "Unity");
			break;
		}
	}

	private void AwardBarell()
	{
		if (personGivingAd == 0) {
			return;
		}
		AreaInteractable area = AreaManager.Instance.FetchArea (personGivingAd);
		if (area == null) {
			Debug.LogError ("Could not find personGivingAd in Areamanager. Should not happen");
			return;
		}
		BarellGiver barellGiver = area.GetComponent<BarellGiver> ();
		if (barellGiver != null) {
			barellGiver.ShowNextBarell ();
		}
	}

	public void ResetBarells()
	{
		// Full-version players and any support type other than BASIC get every barrel marked Seen,
		// so no ad is offered to them.
		if (UnlockedManager.HasFullVersion () || Singleton<Character>.Instance.GetSupportType () != SupportType.BASIC) {
			SetBarellState (1, BarrelAdState.Seen);
			SetBarellState (2, BarrelAdState.Seen);
			SetBarellState (3, BarrelAdState.Seen);
			SetBarellState (4, BarrelAdState.Seen);
			SetBarellState (5, BarrelAdState.Seen);
		}
		else {
			SetBarellState (1, BarrelAdState.NotSeen);
			SetBarellState (2, BarrelAdState.NotSeen);
			SetBarellState (3, BarrelAdState.NotSeen);
			SetBarellState (4, BarrelAdState.NotSeen);
			SetBarellState (5, BarrelAdState.NotSeen);
		}

		ResetGameObjects(WorldObjectId.FarseerAvan);
		ResetGameObjects(WorldObjectId.FarseerKamengrad);
		ResetGameObjects(WorldObjectId.FarseerEasthaven);

		List<int> barrelIds = new List<int> { 1, 2, 3, 4, 5 };

		// Three barrels get reward 0 or 1, since Random.Range with int bounds excludes the upper
		// bound. Two barrels take values from this pool. Below level 30 the pool drops 3, leaving
		// 2 and 4.
		List<int> highLevelPossibleState = new List<int>{ 2, 3, 4 };

		if (Singleton<Character>.Instance.Level < 30) {
			highLevelPossibleState = new List<int>{ 2, 4 };
		}

		SetBarellReward(barrelIds.GetRandomFromListRemoveUsed(), UnityEngine.Random.Range(0, 2));
		SetBarellReward(barrelIds.GetRandomFromListRemoveUsed(), UnityEngine.Random.Range(0, 2));
		SetBarellReward(barrelIds.GetRandomFromListRemoveUsed(), UnityEngine.Random.Range(0, 2));
		SetBarellReward(barrelIds.GetRandomFromListRemoveUsed(), highLevelPossibleState.GetRandomFromListRemoveUsed());
		SetBarellReward(barrelIds.GetRandomFromListRemoveUsed(), highLevelPossibleState.GetRandomFromListRemoveUsed());
	}

	public void SetUnseenBarrelsAsSeen()
	{
		// Barrel ids run 1 to 5, matching ResetBarells.
		for (int barrelId = 1; barrelId < 6; barrelId++) {
			if (GetBarellState (barrelId) == BarrelAdState.NotSeen) {
				SetBarellState (barrelId, BarrelAdState.Seen);
			}
		}
		ResetGameObjects(WorldObjectId.FarseerAvan);
		ResetGameObjects(WorldObjectId.FarseerKamengrad);
		ResetGameObjects(WorldObjectId.FarseerEasthaven);
	}

	public bool AllAdsSeen()
	{
		for (int barrelId = 1; barrelId < 6; barrelId++) {
			if (GetBarellState (barrelId) == BarrelAdState.NotSeen) {
				return false;
			}
		}
		return true;
	}

	private void ResetGameObjects(WorldObjectId person)
	{
		// TryFetchArea is used, so an area that is not found is skipped without the error
		// AwardBarell logs.
		AreaInteractable area = AreaManager.Instance.TryFetchArea (person);
		if (area != null) {
			BarellGiver barellGiver = area.GetComponent<BarellGiver> ();
			if (barellGiver != null) {
				barellGiver.ResetBarrels ();
			}
		}
	}

	public void SetBarellState(int barrelId, BarrelAdState state)
    {
		ObscuredPrefs.SetInt (getBarrelKey (barrelId), (int)state);
    }

	public string getBarrelKey(int barrelId)
	{
		// Keys combine the prefix, the character name with special characters removed, and the
		// barrel id, so each character keeps separate barrel states and rewards.
		return BARRELKEY + H.RemoveSpecialCharacters((string) Singleton<Character>.Instance.Name) + barrelId;
	}

	public string getBarrelRewardKey(int barrelId)
	{
		return BARRELREWARDKEY + H.RemoveSpecialCharacters((string) Singleton<Character>.Instance.Name) + barrelId;
	}

	public BarrelAdState GetBarellState(int barrelId)
    {
		// A barrel never written reads as NotSeen, so a new character starts with every ad
		// available.
		if (!ObscuredPrefs.HasKey (getBarrelKey (barrelId))) {
			return BarrelAdState.NotSeen;
		}
		return (BarrelAdState)ObscuredPrefs.GetInt (getBarrelKey (barrelId));
    }

	public void SetBarellReward(int barrelId, int reward)
	{
		ObscuredPrefs.SetInt (getBarrelRewardKey (barrelId), reward);
	}

	public int GetBarellReward(int barrelId)
	{
		// An unset reward reads as 0.
		if (!ObscuredPrefs.HasKey (getBarrelRewardKey (barrelId))) {
			return 0;
		}
		return ObscuredPrefs.GetInt (getBarrelRewardKey (barrelId));
	}
}
