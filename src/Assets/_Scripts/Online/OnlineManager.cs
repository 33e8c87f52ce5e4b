/*
 * Runs the in-game online panel: global chat, PVP matchmaking, player previews and dev news. Start
 * sets up the backend service, and GSInitialized loads the chat history once GameSparks reports
 * authentication; only then is the live chat listener attached. Every later message, whether sent,
 * pushed live or caught up after a pause, goes through pushMessageToUI, which skips duplicates,
 * trims old rows and may raise the new-messages badge. openChatWindow only shows the window after
 * the terms, authentication and online-name steps succeed. Matchmaking registers the backend
 * listeners, updates the player's PVP character, then searches; challengeStarted or matchNotFound
 * ends the search, coordinated by the searchingForMatch and processingFindMatchClick flags.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class OnlineManager : MonoSingleton<OnlineManager> {

	public GameObject chatConditions;
	public GameObject newMessagesNotif;
	public bool chatWindowOpen;
	private GameObject chatInner;
	public UILabel playerMPName;
	public ChangeNameUI changeNameUI;
	public UILabel chatInputLabel;
	public UILabel gmtTime;

	public UIInput chatInput;
	public UITable chatMessagesTable;
	public UIScrollView scrollView;
	public UIScrollBar scrollBar;
	public GameObject ChatEntryRowPrefab;
    public Color DevColor;
    public Color AdminColor;
    public Color SupporterColor;
    public Color PatronColor;
    public Color GuardianColor;

    /// <summary>
    /// Rows in the order they were added, oldest at the head, so Dequeue removes the oldest and
    /// Last() is the newest.
    /// </summary>
    public Queue<ChatEntryRow> insertedMessages = new Queue<ChatEntryRow>();
	/// <summary>
	/// Trimming in pushMessageToUIRoutine runs only when the count is above this value, so the
	/// queue settles at one more than this.
	/// </summary>
	public int maximumMessages = 50;
	public bool chatIsInitialized;

	public UIButton[] tabButtons;
	public GameObject[] tabContents;
	public Color tabDisabledColor;
	public Color tabEnabledColor;

	public UIButton chatTabButton;
	public GameObject chatTabContent;
	public UIButton pvpFightTabButton;
	public GameObject pvpFightTabContent;
	public UIButton pvpTabButton;
	public GameObject pvpInsideArena;
	public GameObject pvpOutsideArena;

	public bool isInsideArena;
	public UILabel pvpOnlineCountLabel;
	public UILabel PvpSearchLabel;
	public UILabel PvpStatusLabel;
	public UILabel PvpPlayerRankLabel;
	public UILabel PvpPlayerActualRankLabel;
	public UILabel PvpPlayerWinsLabel;
	public UILabel PvpPlayerLossesLabel;
	public UILabel PvpPlayerWinRate;
	public PVPRankTooth[] teethSymbols;
	/// <summary>
	/// True from a successful FindMatch callback until an abort, challengeStarted, matchNotFound or
	/// app resume. findMatch reads it to choose between searching and aborting.
	/// </summary>
	bool searchingForMatch = false;

	public UILabel searchMatchButtonLabel;

	string AutoScrollTooglePrefs = "AutoScroll";

	public GameObject ChatLanguageBad;
	public GameObject ChatLanguageOK;
	public GameObject ChatDisabled;

	public UILabel devNews;
	public UILabel devNewsHeading;

	/// <summary>
	/// Subtracted from the table height in repositionTableRoutine to get the spring target;
	/// yScrollStrenght is the spring strength.
	/// </summary>
	public int yScrollOffset = 400;
	public int yScrollStrenght = 50;

    /// <summary>
    /// Static, so the fetched news outlives this instance, and SetupLabels shows it again when a
    /// new instance starts.
    /// </summary>
    public static string devNewsText;
	public UIToggle autoScrollToogle;

	public UILabel mpNameLabel;
	public UILabel resLabel;
	public UILabel resHeader;

	/// <summary>
	/// Set by the terms buttons and polled each frame by openChatWindow while the terms dialog is
	/// open.
	/// </summary>
	bool chatTermsClickedSomewhere = false;
	bool chatAccepted = false;

    void Start () {
		// Drops any turn callback left from an earlier match.
		Backend.Instance.PVPTurnTakenCallback = null;
		// The first child is the chat window itself. Its active state in the scene decides whether
		// the chat starts out counted as open.
		chatInner = transform.GetChild(0).gameObject;

		chatWindowOpen = chatInner.activeSelf;
		Backend.InitializeService (GSInitialized);
		SetupLabels ();

		// The toggle shows on unless auto-scroll was explicitly stored as off.
		autoScrollToogle.value = !IsAutoScrollOff ();
	}

	void SetupLabels()
	{
		if (!string.IsNullOrEmpty (devNewsText)) 
		{
			SetDevNewsLabel (devNewsText, string.Empty);
		}

		if (!string.IsNullOrEmpty(Character.Instance.MPName))
		{
			mpNameLabel.text = Character.Instance.MPName;
		} 
		else
		{
			mpNameLabel.text = string.Empty;
		}

		String res = string.Empty;
		// Each line is added only when GetResString returns text, so a stat can be left out of the
		// label.
		res += GetResString ("HP: {0}%\n", (int)GameSettings.get().HealthPvPBuff * 100, 1);
		// Percent = 100 × (scalar / 100) × (Resiliance / 100). For example, a stun scalar of 50
		// with Resiliance 40 gives 100 × 0.5 × 0.4 = 20, shown as "Stun: -20%".
		res += GetResString ("Stun: -{0}%\n", Mathf.RoundToInt((100f * ((int)GameSettings.get().resilianceStunScalar / 100f) * (Character.Instance.Resiliance / 100f))));
		res += GetResString ("Damage: -{0}%\n", Mathf.RoundToInt(100f * ((int)GameSettings.get().resilianceDamageScalar / 100f) * (Character.Instance.Resiliance / 100f)));
		res += GetResString ("Crit. Dmg: -{0}%\n", Mathf.RoundToInt(100f * ((int)GameSettings.get().resilianceCritDamageScalar / 100f) * (Character.Instance.Resiliance / 100f)));
		res += GetResString ("Crit. Chance: -{0}%\n", Mathf.RoundToInt(100f * ((int)GameSettings.get().resilianceCritScalar / 100f) * (Character.Instance.Resiliance / 100f)));
		// A block scalar of 0.75 gives (1 − 0.75) × 100 = 25, shown as "Shield Block: -25%".
		res += GetResString ("Shield Block: -{0}%\n", Mathf.RoundToInt((1f-(float)GameSettings.get().PvPBlockScalar) * 100f));

		resLabel.text = res;

		// The label is empty only when every stat was left out, and then the heading is cleared
		// too.
		if (String.IsNullOrEmpty(resLabel.text))
		{
			resHeader.text = string.Empty;
		}

		// Cancelling first stops repeated calls from stacking several repeating clocks. The clock
		// is set at once and then every 60 seconds until closeChatWindow cancels it.
		CancelInvoke ("SetClock");
		InvokeRepeating ("SetClock", 0f, 60f);
	}

	/// <summary>
	/// Returns an empty string when the value equals the "unchanged" sentinel, so the caller can
	/// concatenate the results without checks.
	/// </summary>
	private string GetResString(string s, int resValue, int resValueIfNotChanged = -1)
	{
		if (resValue == resValueIfNotChanged) {
			return string.Empty;
		}

		return string.Format (s, resValue);
	}

	public void fillPVPUI(PVPCharData pvpCharData)
	{
		// The PVP data request is asynchronous, so results are only written if the window is open
		// and data arrived.
		if (chatWindowOpen && pvpCharData != null) {
			TeethDisplayer.SetRank (PvpPlayerActualRankLabel, teethSymbols, pvpCharData.pvpRank);
			setPVPMatchStats (pvpCharData.wins, pvpCharData.losses);
		}
	}

	public void SetDevNewsLabel(string news, string header = "")
	{
		if (devNews != null) {
			devNews.text = news;
		}
		if (!String.IsNullOrEmpty(header) && devNewsHeading != null) {
			devNewsHeading.text = header;
		}
	}

	public void SetClock()
	{
		gmtTime.text = DateTime.UtcNow.ToString ("HH:mm");
	}

	void setPVPMatchStats(int wins, int losses)
	{
		PvpPlayerWinsLabel.text = "Wins: " + wins;
		PvpPlayerLossesLabel.text = "Losses: " + losses;

		int winRate = H.getWinPercent (wins, losses);
		PvpPlayerWinRate.text = "Win rate: " + winRate + "%";
	}

	/// <summary>
	/// Called by the backend once initialization finishes. If authentication is not done yet, it
	/// polls for up to five seconds before loading the history. It then unregisters itself, so a
	/// later InitializeService call in openChatWindow has to register it again.
	/// </summary>
	void GSInitialized(bool initialized)
	{
		H.print ("OnlineManager - GSInitialized: " + initialized + ", Authenticated: " + GameSparks.Core.GS.Authenticated);
		if (GameSparks.Core.GS.Authenticated) {
			loadStartingMessages ();
		} else {
			StartCoroutine (loadChatMessagesOnAuthenticated ());
		}
		Backend.RemoveInitCallback (GSInitialized);
	}

	IEnumerator loadChatMessagesOnAuthenticated()
	{
		float maxWaitTime = 5f;
		float passedTime = 0f;

		// Time is summed from frame deltas, so the five-second limit is game time. When it runs
		// out, the coroutine ends quietly without loading anything.
		while (!GameSparks.Core.GS.Authenticated && passedTime < maxWaitTime) {
			yield return null;
			passedTime += Time.deltaTime;
		}

		if (GameSparks.Core.GS.Authenticated) {
			loadStartingMessages ();
		}
	}

	/// <summary>
	/// Only waits; callers must check GS.Authenticated afterwards because a timeout does not report
	/// failure.
	/// </summary>
	IEnumerator waitForAuthentication(float maxWaitTime = 5f)
	{
		float passedTime = 0f;

		while (!GameSparks.Core.GS.Authenticated && passedTime < maxWaitTime) {
			yield return null;
			passedTime += Time.deltaTime;
		}
	}

	public void sendMessageButtonClicked()
	{
		StartCoroutine (sendMessageButtonClickedRoutine ());
	}

	public IEnumerator sendMessageButtonClickedRoutine ()
	{
		// Empty or whitespace-only input sends nothing. The field is cleared before sending, so a
		// failed send loses the text and shows only an error dialog.
		if (chatInputLabel.text != null && chatInputLabel.text.Trim().Length > 0) {
			string message = chatInputLabel.text.Trim();
			chatInputLabel.text = string.Empty;
			chatInput.Set (string.Empty, true);

			H.print ("Sending Message to All Players... \n" + message);

			Backend.Instance.SendGlobalChatMessage (message.Trim (), delegate(SendGlobalChatResponse obj2) {
				if (obj2.success) {
					// The message echoed back by the server is shown through the same path as live
					// messages, so the messageID check stops a second copy if the listener also
					// delivers it.
					pushMessageToUI(obj2.chatMessageDTO);
				} else {
					BasicUI.Instance.showMessage("Chat error", "Could not send message!");
				}
			});
		}

		yield return null;
	}

	/// <summary>
	/// The final step of openChatWindow: the window is shown, marked open, the badge is cleared,
	/// and the layout is refreshed now and again over the next two frames.
	/// </summary>
	void openChatWithValues()
	{
		Backend.Instance.PVPGetCharData (fillPVPUI);
		BasicUI.Instance.hideAnyLoadingWindow ();
		chatInner.SetActive (true);
		playerMPName.text = "Online name: " + Character.Instance.MPName;
		chatWindowOpen = true;
		newMessagesNotif.SetActive (false);
		chatMessagesTable.Reposition ();
		scrollView.ResetPosition ();

		repositionInOneFrame ();
	}

	IEnumerator repositionTableRoutine()
	{
		H.print ("Repositioning table!");
		// Waits a frame so NGUI has measured the newly added rows before Reposition uses their
		// sizes.
		yield return null;
		chatMessagesTable.Reposition ();
		yield return null;
		// Springs the panel so the bottom of the content is shown. For example, a table height of
		// 1200 with yScrollOffset 400 gives a target y of 800.
		SpringPanel.Begin (chatMessagesTable.gameObject, new Vector3 (-359, NGUIMath.CalculateRelativeWidgetBounds (chatMessagesTable.transform).size.y - yScrollOffset, 0f), yScrollStrenght);
		yield return null;
		scrollBar.ForceUpdate ();
	}

	void OnApplicationPause(bool pauseStatus) {
		H.print ("OnApplicationPause: " + pauseStatus);
		// On resume, messages missed while paused are fetched only if the history was already
		// loaded and the game is online.
		if (!pauseStatus && chatIsInitialized && !H.OfflineMode) {
			catchUpOnMessages ();
		}

		if (!pauseStatus) {
			// Any match search is dropped on resume. The local flag and button text are reset
			// right away instead of waiting for the abort callback.
			abortPVPSearchSilent ();
			searchingForMatch = false;
			searchMatchButtonLabel.text = "Find Match";
			PvpSearchLabel.gameObject.SetActive (false);
        }
	}

	public void chatTermsAccept()
	{
		chatTermsClickedSomewhere = true;
		chatAccepted = true;
	}

	public void chatTermsDecline()
	{
		chatTermsClickedSomewhere = true;
		chatAccepted = false;
		Hud.Instance.ToogleButtons (true);
	}

	public void onlineTabClicked(UIButton tabClicked, GameObject tabContent)
	{
		H.print ("onlineTabClicked: " + tabClicked.name);

		foreach (var item in tabButtons) {
			item.defaultColor = tabDisabledColor;
		}
		foreach (var item in tabContents) {
			item.SetActive (false);
		}

		tabClicked.defaultColor = tabEnabledColor;
		tabContent.SetActive (true);

        // News is fetched lazily the first time the Dev News tab opens. isLoading stops a second
        // fetch from starting while one is running.
        if (tabClicked.name == "Dev News" && String.IsNullOrEmpty(devNewsText) && !isLoading)
        {
            StartCoroutine(SetNews());
        }
		return;
	}

    bool isLoading = false;

    private IEnumerator SetNews()
    {
        isLoading = true;
        SetDevNewsLabel("\n\n\nLoading ...");
        // Blocks this coroutine until the backend call finishes. The result is then read from
        // lastDevMessage, not from a return value.
        yield return StartCoroutine(Backend.Instance.makeCallAsCoroutine<bool>(Backend.Instance.GetDevNews));
        devNewsText = Backend.Instance.lastDevMessage;
        H.print("Got News!" + devNewsText);
        SetDevNewsLabel(devNewsText);
    }

	public void exitedPVPArea()
	{
	}

	public void abortPVPSearchSilent()
	{
		if (searchingForMatch) {
			H.print ("Aborting PVP Match Search");
			Backend.Instance.AbortFindMatch (delegate(bool y) {
				H.print ("Aborted search match: " + y);
				searchingForMatch = false;
			});
		}
	}

	private string lastPreviewedOpponentName;

	/// <summary>
	/// One button both starts and aborts. processingFindMatchClick ignores clicks while a start is
	/// still in progress.
	/// </summary>
	public void findMatch()
	{
		if (searchingForMatch) {
			StartCoroutine (abortMatchSearchRoutine ());
		} else if (!processingFindMatchClick) {
			StartCoroutine (findMatchRoutine());
		}
	}

	public void findCasualChallengeMatch()
	{
		H.print ("Preview name: " + lastPreviewedOpponentName);
		// Stops the player from challenging themselves from their own preview.
		if (lastPreviewedOpponentName == Character.Instance.MPName) {
			return;
		}

		if (searchingForMatch) {
			StartCoroutine (abortMatchSearchRoutine ());
		} else if (!processingFindMatchClick) {
			StartCoroutine (findMatchRoutine (true, lastPreviewedOpponentName));
			// Closes the preview once a challenge search has started.
			previewPlayerExitClicked ();
		}
	}

	public IEnumerator abortMatchSearchRoutine()
	{
		H.print ("Aborting PVP Match Search");
		BasicUI.Instance.showSmallLoadingWindow ();
		PvpStatusLabel.text = "Match search cancelled!";
		// Waits one frame so the loading window and status text are drawn before the backend call.
		yield return null;

		Backend.Instance.AbortFindMatch (delegate(bool y) {
			H.print ("Aborted search match: " + y);
			searchingForMatch = false;
			PvpSearchLabel.gameObject.SetActive (false);
			searchMatchButtonLabel.text = "Find Match";
			BasicUI.Instance.hideAnyLoadingWindow ();
		});
	}

	/// <summary>
	/// Registered as ChallengeStartedListener in findMatchRoutine. It saves the player's world
	/// position before the fight, clears the loaded world parts and forces garbage collection, then
	/// loads BattleScene with the loading window kept up through the scene change.
	/// </summary>
	public void challengeStarted(ChallengeStartedMessage challengeStartedMessage)
	{
		BasicUI.Instance.showLargeLoadingWindow (keepShowing: true);
		PVPMatch.Instance.loadFromChallengeStartedMessage (challengeStartedMessage);
		PVPMatch.Instance.characterPositionBeforeFight = CharacterMovement.Instance.GetPosition ();

		PvpSearchLabel.gameObject.SetActive (false);
		searchingForMatch = false;

		Analytics.Instance.newPVPFightFound ();

		WorldSceneLoader.SetClosestWorldPart ();
		WorldSceneLoader.ClearAll ();

		GC.Collect ();
		GC.WaitForPendingFinalizers ();

		SceneManager.LoadScene ("BattleScene");
	}

	public void matchNotFound(MatchNotFoundMessage matchNotFoundMessage) 
	{
		PvpStatusLabel.text = "Could not find a match!";

		PvpSearchLabel.gameObject.SetActive (false);
		searchingForMatch = false;
		searchMatchButtonLabel.text = "Find Match";
	}

	/// <summary>
	/// Set for the whole start sequence; every path in findMatchRoutine that gives up, and the
	/// FindMatch callback, clears it.
	/// </summary>
	bool processingFindMatchClick = false;
	public IEnumerator findMatchRoutine(bool casualChallenge = false, string opponentName = null)
	{
		H.print ("Finding PVP Match");
		// Clears any cached turn from an earlier match so it is not replayed in the new one.
		Backend.Instance.PVPTurnTakenCallback = null;
		Backend.Instance.cachedPVPTurnMessage = null;

		processingFindMatchClick = true;
		BasicUI.Instance.showSmallLoadingWindow ();
		PvpStatusLabel.text = string.Empty;


		// Listeners are registered before the search starts so a quick server reply is not missed.
		Backend.Instance.ChallengeStartedListener = challengeStarted;
		Backend.Instance.MatchNotFoundListener = matchNotFound;

		yield return null;

		yield return StartCoroutine (Backend.Instance.VersionIsOKRoutine ());
		// An outdated version blocks matchmaking, except in the Unity editor.
		if (!Backend.Instance.versionIsOK && !Application.isEditor) {
			BasicUI.Instance.hideAnyLoadingWindow ();
			BasicUI.Instance.showMessage ("Please update", "Please update Vampire's Fall Origins to play online."); 
			processingFindMatchClick = false;
			yield break;
		}

		// The player's PVP character is uploaded to the server first; the search only starts if
		// that upload succeeds.
		Backend.Instance.UpdatePlayerPVPCharacter (delegate(bool x) {

			if (x) {
				BasicUI.Instance.hideAnyLoadingWindow ();
				Backend.Instance.FindMatch (delegate(bool y) {
					H.print ("Searching for pvp match: " + y);
					PvpSearchLabel.gameObject.SetActive (true);
					searchingForMatch = true;
					processingFindMatchClick = false;
					searchMatchButtonLabel.text = "Abort search";

					BasicUI.Instance.hideAnyLoadingWindow ();

					Analytics.Instance.newPVPFightSearch ();
				}, casualChallenge, opponentName);
			} else {
				BasicUI.Instance.showMessage ("Server error", "Could not connect to PVP server. Please try again later.");
				processingFindMatchClick = false;
			}
		});
	}

	public IEnumerator openPVPChat()
	{
		H.print ("Opening PVP Chat");
		BasicUI.Instance.showSmallLoadingWindow ();
		yield return null;
	}

	/// <summary>
	/// PVP is allowed while quest part 118 is active or finished, or once quest part 5000 is
	/// finished.
	/// </summary>
	public bool CanDoPvp()
	{
		QuestPart questPart118 = QuestManager.Instance.GetQuestPart (118);
		if (questPart118.Status == QuestStatus.Finished || questPart118.Status == QuestStatus.Active) {
			return true;
		}

		QuestPart questPart5000 = QuestManager.Instance.GetQuestPart (5000);
		if (questPart5000.Status == QuestStatus.Finished) {
			return true;
		}

		return false;
	}

	public void pvpBookClicked()
	{
		if (Character.Instance.IsDisallowed ()) { 
			BasicUI.Instance.showMessage ("Connection Error", "Unable to connect.");
			Hud.Instance.ToogleButtons (true);
			return;
		}
		if (H.OfflineMode) {
			BasicUI.Instance.showMessage ("Offline Mode", "You cannot access online functions in Offline Mode. Please restart the game with an internet connection to enable Online Mode.");
			Hud.Instance.ToogleButtons (true);
			return;
		}
		StartCoroutine (pvpBookClickedRoutine ());
	}

	public IEnumerator pvpBookClickedRoutine()
	{
		yield return StartCoroutine (openChatWindow ());
		// Runs the PVP tab's click handlers directly, as if the tab had been clicked, once the
		// chat window routine finishes.
		foreach (var item in pvpTabButton.onClick) {
			item.Execute ();
		}

	}

	/// <summary>
	/// Opens the chat tab and picks the arena panel. It then waits for authentication and sets the
	/// chat-availability panels. It asks for the chat terms if they were never accepted, and
	/// finally makes sure an online name exists before openChatWithValues shows the window.
	/// </summary>
	public IEnumerator openChatWindow()
	{
		onlineTabClicked (chatTabButton, chatTabContent);

		if (CanDoPvp ()) {
			pvpInsideArena.SetActive (true);
			pvpOutsideArena.SetActive (false);
		} else {
			pvpInsideArena.SetActive (false);
			pvpOutsideArena.SetActive (true);
		}

		yield return StartCoroutine (waitForAuthentication ());

		if (!GameSettings.get().chatEnabled) {
			ChatLanguageOK.SetActive (false);
			ChatLanguageBad.SetActive (false);
			ChatDisabled.SetActive (true);
		} else if (GameSettings.get().chatEnabled && !GameSettings.get().chatGlobal) {
			H.print ("Checking if " + Application.systemLanguage.ToString () + " is supported!");
			// The system language name is matched against the list of allowed languages only when
			// chat is not global.
			if (!GameSettings.get().chatLanguages.Contains (Application.systemLanguage.ToString ())) {
				ChatLanguageOK.SetActive (false);
				ChatLanguageBad.SetActive (true);
				ChatDisabled.SetActive (false);
			}
		}
		// else default one is activated
			

		bool hasAcceptedChatConditions = ObscuredPrefs.GetBool ("chatConditions", false);

		// Acceptance is stored in ObscuredPrefs, so the dialog appears only until the player
		// accepts once. Declining re-enables the HUD and ends without opening the window.
		if (!hasAcceptedChatConditions) {

			chatTermsClickedSomewhere = false;
			chatAccepted = false;
			chatConditions.SetActive (true);

			while (!chatTermsClickedSomewhere) {
				yield return null;
			}

			if (chatAccepted) {
				ObscuredPrefs.SetBool ("chatConditions", true);
				chatConditions.SetActive (false);
			} else {
				chatConditions.SetActive (false);
				Hud.Instance.ToogleButtons (true);
				yield break;
			}
		}

		// If still not authenticated, the service is started again and this routine ends. The
		// window stays closed, and GSInitialized only loads messages.
		if (!GameSparks.Core.GS.Authenticated) {
			H.print ("Not authenticated, trying to init GS and wait for auth!");
			BasicUI.Instance.showSmallLoadingWindow ();
			Backend.InitializeService (GSInitialized);
		} else {
			yield return null;
			Hud.Instance.ToogleButtons (false);

			// A missing name, an empty name or one containing a space counts as not set locally,
			// so the backend is asked.
			if (Character.Instance.MPName == null || Character.Instance.MPName.Length < 1 || Character.Instance.MPName.ToString ().Contains (" ")) {
				// Has not registered MPName locally! Try backend just in case or force user to choose:
				BasicUI.Instance.showSmallLoadingWindow ();
				yield return StartCoroutine (Backend.Instance.GetMPNameRoutine ());
				string fetchedMPName = Backend.Instance.lastMPName;
				// A null result is treated as a network error, as opposed to an empty string,
				// which means no name is stored on the server.
				if (fetchedMPName == null) {
					H.print ("Network error when getting name (or other error)");
					BasicUI.Instance.hideAnyLoadingWindow ();
					yield return new WaitForSeconds (0.25f);
					BasicUI.Instance.showMessage ("Server error", "Please try again later.");
					Hud.Instance.ToogleButtons (true);
					yield break;
				}

				if (fetchedMPName.Equals (string.Empty) || fetchedMPName.Contains(" ")) {
					// If a name is marked as registered but the server copy is unusable, the
					// character's own Name is used instead of asking the player.
					if (Backend.Instance.registeredMPName) {
						Character.Instance.MPName = Character.Instance.Name;
						PersistenceManager.SaveData ();
						openChatWithValues ();
					} else {
						BasicUI.Instance.hideAnyLoadingWindow ();

						yield return StartCoroutine (changeNameUI.askForNewName ());

						// An empty validated name means the player cancelled the name dialog.
						if (String.IsNullOrEmpty (changeNameUI.validatedName)) {
							Hud.Instance.ToogleButtons (true);
							yield break;
						}

						Character.Instance.MPName = changeNameUI.validatedName;
						PersistenceManager.SaveData ();
						openChatWithValues ();
					}
				} else {
					H.print ("There's already an mpname registered for this device: " + fetchedMPName);
					Character.Instance.MPName = fetchedMPName;
					PersistenceManager.SaveData ();
					openChatWithValues ();
				}
			} 
			else // name already registered locally
			{
					// A name stored locally is still refreshed from the server, but it is kept if
					// the fetch returns null.
					yield return StartCoroutine (Backend.Instance.GetMPNameRoutine ());
					if (Backend.Instance.lastMPName != null) {
						Character.Instance.MPName = Backend.Instance.lastMPName;
					}
					openChatWithValues ();
			}
		}
	}

	public void catchUpOnMessages()
	{
		// Zero asks for messages with no lower time limit. Otherwise the newest shown message's
		// timestamp is used; both loaders reverse the server list before enqueueing, so Last()
		// holds that message.
		long timestamp = 0;

		if (insertedMessages.Count > 0) {
			timestamp = H.DateTimeToMillis (insertedMessages.Last ().chatMessageDTO.timestamp);
		}

		H.print ("timestamp: " + timestamp);

		Backend.Instance.GetGlobalChatMessages(delegate(List<ChatMessageDTO> obj) {
			obj.Reverse();
			H.print("Just got an additional " + obj.Count + " messages, trying to insert...");
			foreach (var item in obj) {
				pushMessageToUI(item);
			}
		}, timestamp);
	}

	public void loadStartingMessages()
	{
		H.print ("loadStartingMessages");

		Backend.Instance.GetGlobalChatMessages (delegate(List<ChatMessageDTO> obj) {
			// Existing rows are destroyed before the history is rebuilt.
			foreach (Transform item in chatMessagesTable.transform) {
				Destroy (item.gameObject);
			}

			obj.Reverse ();

            foreach (ChatMessageDTO chatMessage in obj) {
                ChatEntryRow entryRow = 
					Instantiate (ChatEntryRowPrefab, chatMessagesTable.transform).GetComponent <ChatEntryRow> ();

                entryRow.setupRow (chatMessage, this);

                insertedMessages.Enqueue (entryRow);
			}

			// The live listener is attached only after the history is in place, and
			// chatIsInitialized then allows catch-up on resume.
			Backend.Instance.ChatMessageListener = gotChatMessageMessage;
			chatIsInitialized = true;
		}, 0L);
	}

	public void repositionInOneFrame()
	{
		StartCoroutine (repositionInOneFrameRoutine());
	}

	public IEnumerator repositionInOneFrameRoutine()
	{
		// Each yield lets NGUI finish layout from the previous step before the table or scroll
		// view is recalculated.
		yield return null;
		chatMessagesTable.Reposition ();
		yield return null;
		scrollView.ResetPosition ();
	}

	public void gotChatMessageMessage(ChatMessageDTO chatMessage)
	{
		H.print ("gotChatMessageMessage");
		pushMessageToUI (chatMessage);
	}

	public IEnumerator pushMessageToUIRoutine(ChatMessageDTO chatMessage)
	{
		H.print ("pushing message to UI! Count: " + insertedMessages.Count + ". Max: " + maximumMessages);

		// At most one oldest row is removed per push. With the default of 50, a queue of 51 drops
		// to 50 and then goes back to 51 after the new row is added.
		if (insertedMessages.Count > maximumMessages) {
			ChatEntryRow oldRow = insertedMessages.Dequeue ();
			Destroy (oldRow.gameObject);
		}

        // The same message may arrive more than once, so skip messages that are already shown.
        if (chatMessage.messageID != null && insertedMessages.Any(x => x.chatMessageDTO.messageID != null && x.chatMessageDTO.messageID.Equals(chatMessage.messageID)))
        {
            H.print("Message already in gui, abort.");
            yield break;
        }

        ChatEntryRow entryRow = Instantiate (ChatEntryRowPrefab, chatMessagesTable.transform).GetComponent <ChatEntryRow> ();

		entryRow.setupRow (chatMessage, this);

        insertedMessages.Enqueue (entryRow);
		// Waits a frame so the new row is measured before the table is repositioned.
		yield return null;
		chatMessagesTable.Reposition ();
		// Jumps to the latest message only if the window is open, the player is not dragging, and
		// auto-scroll is not off.
		if (chatWindowOpen && !scrollView.isDragging && !IsAutoScrollOff()) {
			scrollView.ResetPosition ();
		}

		notifyPlayer (chatMessage);
	}

	private bool IsAutoScrollOff()
	{
		// A missing key counts as auto-scroll on; only a stored 0 turns it off.
		return PlayerPrefs.HasKey(AutoScrollTooglePrefs) && PlayerPrefs.GetInt (AutoScrollTooglePrefs) == 0;
	}

	public void ToogleAutoScroll()
	{
		if (autoScrollToogle.value) {
			PlayerPrefs.SetInt (AutoScrollTooglePrefs, 1);
		} else {
			PlayerPrefs.SetInt (AutoScrollTooglePrefs, 0);
		}
	}

	public void pushMessageToUI (ChatMessageDTO chatMessage)
	{
		StartCoroutine (pushMessageToUIRoutine (chatMessage));
	}

	public GameObject previewPlayerWindow;
	public UILabel playerPreviewNameLabel;
	public UISprite skull;
	public GameObject mainStoryLabel;
	public CharacterPreviewActivator characterPreviewActivator;

	/// <summary>
	/// Fills the preview window from a chat message and keeps the name for
	/// findCasualChallengeMatch. A skull index above 0 shows the main-story label. The server data
	/// loads the 3D preview and adds the player's rank to the name when rank data is present.
	/// </summary>
	public void previewPlayerClicked(ChatMessageDTO chatMessage)
	{
		try {
			previewPlayerWindow.SetActive (true);
			playerPreviewNameLabel.text = chatMessage.playerName;
			lastPreviewedOpponentName = chatMessage.playerName;

			if (chatMessage.skullIndex > 0) {
				mainStoryLabel.SetActive (true);
				skull.spriteName = H.GetSkulleNameFromIndex (chatMessage.skullIndex);
			} else {
				mainStoryLabel.SetActive (false);
			}

			BasicUI.Instance.showSmallLoadingWindow ();

			Backend.Instance.PVPGetCharJsonDataForPlayer (delegate(PVPCharJsonData obj, PVPCharData obj2) {
				BasicUI.Instance.hideAnyLoadingWindow ();
				if (obj == null) {
					BasicUI.Instance.showMessage ("Could not display that player.");

				} else {
					StartCoroutine (loadPreviewPlayerAndShow (obj));

					if (obj2 != null) {
						playerPreviewNameLabel.text += " (Rank " + H.getRankFromTotalRank (obj2.pvpRank) + ")";
					}
				}
			}, chatMessage.playerName);
		} catch (Exception) {
			// If setup throws, the window and loading indicator are hidden instead of being left
			// half-open.
			previewPlayerWindow.SetActive (false);
			BasicUI.Instance.hideAnyLoadingWindow ();
		}
	
	}

	IEnumerator loadPreviewPlayerAndShow(PVPCharJsonData pvpCharJsonData)
	{
		yield return StartCoroutine (characterPreviewActivator.init (pvpCharJsonData));
		BasicUI.Instance.hideAnyLoadingWindow ();
	}

	public void previewPlayerExitClicked()
	{
		previewPlayerWindow.SetActive (false);
		characterPreviewActivator.exit ();
	}

	private void notifyPlayer(ChatMessageDTO chatMessageDTO)
	{
		if (!chatWindowOpen) {
			if (H.getChatGlobalSetting ()) {
				newMessagesNotif.SetActive (true);
			}

			if (H.getChatMentionSetting () && chatMessageDTO.message.Contains ("@" + Character.Instance.MPName)) {
				newMessagesNotif.SetActive (true);
			}
		}
	}
		

	public IEnumerator closeChatWindow()
	{
		// Waits a frame before hiding, then gives the HUD buttons back and stops the clock.
		yield return null;
		chatInner.SetActive (false);
		chatWindowOpen = false;
		Hud.Instance.ToogleButtons (true);

		CancelInvoke ("SetClock");
	}

	public void PressPvPStone()
	{
		if (Character.Instance.IsDisallowed ()) { 
			BasicUI.Instance.showMessage ("Connection Error", "Unable to connect.");
			Hud.Instance.ToogleButtons (true);
			return;
		}
		if (H.OfflineMode) {
			BasicUI.Instance.showMessage ("Offline Mode", "You cannot access online functions in Offline Mode. Please restart the game with an internet connection to enable Online Mode.");
			return;
		}

		// After the toggle, the PVP fight tab is selected so the panel opens on matchmaking.
		toggleChatWindow ();
		onlineTabClicked(pvpTabButton, pvpFightTabContent);
	}

	public void OpenLeaderBoard()
    {
		PVPLeaderboardManager.Instance.BringUpLeaderboard ();
    }

	public void toggleChatWindow()
	{
		// Offline or disallowed players get a message and have the HUD re-enabled, and the window
		// is not toggled.
		if (Character.Instance.IsDisallowed ()) { 
			BasicUI.Instance.showMessage ("Connection Error", "Unable to connect.");
			Hud.Instance.ToogleButtons (true);
			return;
		}
		if (H.OfflineMode) {
			BasicUI.Instance.showMessage ("Offline Mode", "You cannot access online functions in Offline Mode. Please restart the game with an internet connection to enable Online Mode.");
			Hud.Instance.ToogleButtons (true);
			return;
		}
		if (chatWindowOpen) {
			StartCoroutine (closeChatWindow ());
		} else {
			StartCoroutine (openChatWindow ());
		}
	}
}
