/*
 * Runs the start screen: it picks a first-run language, accepts the terms window, connects to the
 * GameSparks backend, merges cloud and local characters, and then opens the save slots, character
 * creation or the main scene. The Start button drives one coroutine chain in a fixed order:
 * checkToS, initStuff, loginOrRegisterPlayer and handleAuthenticatedUser (or the offline window),
 * initSavesAndSetUI, loadGameSettings, the version check and finally StartGame. Callback-based
 * Facebook and backend calls are turned into coroutine steps by setting a local done flag in the
 * callback and yielding each frame until it flips, some with a time limit. The static flags
 * registeredPlayer, registeredPlayerResponse and hasInitStuff outlive this component, so a later
 * visit to this scene reuses the earlier login and init results. The cloud connection state is
 * kept in the "cloudConnected" ObscuredPrefs key, which is read by login, delete, disconnect and
 * the start flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Core;
using GameSparks.Api.Requests;
using System;
using System.Linq;
using Facebook.Unity;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class StartScreenController : MonoBehaviour
{
    //Scene objects
    public GameObject[] EnableThisAfterToS;
    public UILabel versionLabel;
    public PlaylistController playlist;
    public UITweener savedGamesTween;
    public GameObject profilesGrid;
    /// <summary>
    /// Set by StartButtonClicked so repeated taps start only one chain; it is cleared on the early
    /// exits, on version failure and on server failure.
    /// </summary>
    bool isLoading = false;
    public Color emptyColor, exitingGameColor;
    public GameObject creditScreen;
    public UILabel madeByLabel, expansionLabel;
    public GameObject getNewVersion, getNewVersionLabelAndroid, getNewVersionLabeliOS;
    /// <summary>
    /// Each key starts a PlayerPrefs entry; STARTLANGUAGEPICKED is written once the language picker
    /// has been shown, so the picker appears at most once per install.
    /// </summary>
    const string INTROMESSAGEKEY = "IntroMessage";
    const string STARTLANGUAGEPICKED = "StartLanguagePicked";
    public ObscuredBool versionIsOk;
    //Globals
    static bool registeredPlayer = false;
    /// <summary>
    /// Set true by registeredPlayerCallback; loginOrRegisterPlayer resets it to false before
    /// registering so that a stale true from an earlier run does not skip the wait.
    /// </summary>
    static bool registeredPlayerResponse = false;
    /// <summary>
    /// Never reset after it turns true, so on a second loadGameSettings in the same scene the wait
    /// loop ends at once.
    /// </summary>
    bool loadGameSettingsResponse = false;
    bool socialButtonsVisible = false;

    public UITweener socialButtonsTween;
    public GameObject ppAndToSWindow, offlineModeWindow, cloudConnectDialogue, cloudDisconnectDialogue;
    /// <summary>
    /// Number of slot elements loadProfilesToGUI fills; the profiles grid must hold at least this
    /// many GameSlotGUIElenent children, or indexing past the found elements throws.
    /// </summary>
    public int slots = 4;

    public GameObject pickLangauge;
    /// <summary>
    /// Language offered in the picker; when the system language matches none of the checked cases
    /// it keeps its inspector value.
    /// </summary>
    public Language pickableLanguage;
    public UILabel TranslationLabel, TranslationHeaderLabel, TranslationPickedAnswer, TranslationDefaultAnswer;

    public GameObject GermanFlag, RussianFlag;
    public DestroyMasterAudio destroyMasterAudio;
    public CloudConnectButton cloudConnectButton;
    /// <summary>
    /// Remembered by slotLongClicked so deleteProfileYes can blank the same slot after deletion.
    /// </summary>
    private GameSlotGUIElenent lastElementClicked;
    public UITweener confirmDeleteProfileTween;
    public GameObject deleteConfirmWindow;
    public UILabel deleteTextLabel;
    /// <summary>
    /// Filled by fbAuthRoutine's callback and read by GSThroughFacebookLogin for the access token,
    /// so the Facebook login has to run first.
    /// </summary>
    private Facebook.Unity.ILoginResult facebookLoginResult;
    /// <summary>
    /// Result of the last GSThroughFacebookLogin; cloudConnectRoutine uses it to decide whether to
    /// fetch cloud saves.
    /// </summary>
    private bool gsThroughFacebook = false;
    /// <summary>
    /// Static, so a successful init is done once for the app's lifetime; it stays false after a
    /// failed init so the next tap retries.
    /// </summary>
    private static bool hasInitStuff = false;
    public ObscuredBool awdd = true;
    /// <summary>
    /// Set only by tosAndPPOKClicked; checkToS polls it each frame.
    /// </summary>
    private bool hasClickedToSAndPP;

    void Start()
    {
        // Keeps the game updating in the editor when the window loses focus.
        if (Application.isEditor)
        {
            Application.runInBackground = true;
        }
        H.print("Start");
        H.SetSoundOnOrOffFromSetting();
        // Stops the screen from dimming while the start screen waits on network calls.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        versionLabel.text = ("V " + Application.version);
        MonoSingleton<BasicUI>.Instance.startFadeToGame(1f);
        // Appends one of the randomly ordered credit lines, or nothing, to the label's existing
        // text.
        madeByLabel.text = (madeByLabel.text + GetCredText() + ".");
        expansionLabel.gameObject.SetActive(value: false);
        // Runs before anything else so the stored flag is fixed at the very first launch.
        checkABC();
        SetupLanguage();
        Singleton<Analytics>.Instance.setCurrentScreen(Analytics.ScreenName.Start);
        Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.EnterStartScreen);
    }

    /// <summary>
    /// With the stored flag present it loads the saved language; otherwise it maps the system
    /// language to Russian, German or Spanish and shows the picker when the result is not English.
    /// On an English result no flag is written, so the check runs again on every start until a
    /// picker is shown.
    /// </summary>
    private void SetupLanguage()
    {
        if (PlayerPrefs.HasKey(STARTLANGUAGEPICKED))
        {
            LanguageManager.LoadActiveLanguage();
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                pickableLanguage = Language.Russian;
            }
            else
            {
                if (Application.systemLanguage == SystemLanguage.German)
                {
                    pickableLanguage = Language.German;
                }
                else
                {
                    if (Application.systemLanguage == SystemLanguage.Spanish)
                    {
                        pickableLanguage = Language.Spanish;
                    }
                }
            }
            if (pickableLanguage != Language.English)
            {
                ShowLanguagePicker();
            }
        }

    }

    void ShowLanguagePicker()
    {
        SetLabels();
        // The flag is stored when the picker appears rather than when an answer is chosen, so
        // closing the app with the picker open still counts as picked.
        PlayerPrefs.SetInt(STARTLANGUAGEPICKED, 1);
        pickLangauge.SetActive(value: true);
    }

    public void PickTranslation()
    {
        pickLangauge.SetActive(value: false);
        // Only the translated answer changes the active language; PickDefault just closes the
        // window and leaves the current language as it is.
        LanguageManager.SetActiveLanguage(pickableLanguage);
    }

    public void PickDefault()
    {
        pickLangauge.SetActive(value: false);
    }

    /// <summary>
    /// Hides both flags first, then fills the picker texts for the chosen language and shows its
    /// flag; Spanish has no flag object, and any other value leaves the labels as they are.
    /// </summary>
    void SetLabels()
    {
        RussianFlag.SetActive(value: false);
        GermanFlag.SetActive(value: false);
        switch (pickableLanguage)
        {
            case Language.Russian:
                TranslationLabel.text = "Сообщество помогло нам перевести диалоги на различные языки.\n\nИспользовать Русский или English?\n(можно изменить позже)";
                TranslationHeaderLabel.text = "Перевод!";
                TranslationPickedAnswer.text = "Русский (Beta)";
                TranslationDefaultAnswer.text = "English";
                RussianFlag.SetActive(value: true);
                break;
            case Language.German:
                TranslationLabel.text = "Die Community hat uns dabei geholfen, die Dialoge in mehrere Sprachen zu übersetzen.\n\nDeutsch oder Englisch?\n(Kann später geändert werden)";
                TranslationHeaderLabel.text = "Übersetzung!";
                TranslationPickedAnswer.text = "Deutsch (Beta)";
                TranslationDefaultAnswer.text = "English";
                GermanFlag.SetActive(value: true);
                break;
            case Language.Spanish:
                TranslationLabel.text = "La comunidad nos ha ayudado a traducir diálogos en varios idiomas.\n\nUsar Español o Inglés?\n(puede cambiarse luego)";
                TranslationHeaderLabel.text = "Traducción!";
                TranslationPickedAnswer.text = "Español (Beta)";
                TranslationDefaultAnswer.text = "English";
                break;
        }
    }

    /// <summary>
    /// Written only once: the stored bool is true only when the platform supports the genuine check
    /// and reports the build as not genuine, and later launches keep that first value.
    /// </summary>
    void checkABC()
    {
        if (!ObscuredPrefs.HasKey("abc"))
        {
            ObscuredPrefs.SetBool("abc", Application.genuineCheckAvailable && !Application.genuine);
            ObscuredPrefs.Save();
        }
    }

    bool checkIfInstalledFromGP()
    {
        return true;
    }

    public void networkButtonClicked()
    {
        // The tween goes backward or forward from the current visibility, and the flag is flipped
        // afterward, so each tap alternates between showing and hiding the social buttons.
        if (socialButtonsVisible)
        {
            socialButtonsTween.PlayReverse();

        }
        else
        {
            socialButtonsTween.PlayForward();
        }

        socialButtonsVisible = !socialButtonsVisible;

    }

    public void fbClicked()
    {
        Application.OpenURL("https://facebook.com/examplegame");

    }

    public void discordClicked()
    {
        Application.OpenURL("https://discord.gg/example");

    }

    public void gamepediaClicked()
    {
        Application.OpenURL("https://wiki.game.example");

    }

    public void trelloClicked()
    {
        Application.OpenURL("https://trello.com/b/example/example-game-roadmap");

    }

    public void redditClicked()
    {
        Application.OpenURL("https://www.reddit.com/r/examplegame/");

    }

    public void HideVersionCheck()
    {
        getNewVersion.SetActive(value: false);
        // Hides the new-version popup before leaving for the app page.
        H.sendToAppPage();
    }

    public void versonNumberClicked()
    {
        H.sendToAppPage();
    }

    /// <summary>
    /// Returns a different credit ordering for the random values 0, 1 and 2, and an empty string
    /// for any other value.
    /// </summary>
    string GetCredText()
    {
        int temp = H.RangeRandom(0, 3);
        if (temp == 0)
        {
            return "\nAlice, Bob and Carol";
        }
        if (temp == 1)
        {
            return "\nBob, Carol and Alice";
        }
        if (temp == 2)
        {
            return "\nCarol, Alice and Bob";
        }
        return string.Empty;
    }

    #region gameSparksAndBackendStuff
    /// <summary>
    /// Subscribed only during initStuff's wait; it logs state and does not change any flags.
    /// </summary>
    void GSInitialized(bool initialized)
    {
        H.print("GSInitialized Callback called!");
        H.print("Initialized: " + initialized);
        H.print("Avaiable: " + GS.Available);
        H.print("Authenticated: " + GS.Authenticated);
    }

    void loadedGameSettingsCallback(bool success)
    {
        H.print("loadGameSettingsCallback: " + success);
        loadGameSettingsResponse = true;
    }

    /// <summary>
    /// Single sink for both login paths: it marks that a response arrived and stores whether it
    /// succeeded in the static registeredPlayer.
    /// </summary>
    void registeredPlayerCallback(bool success)
    {
        H.print("registeredPlayerCallback: " + success);
        registeredPlayerResponse = true;
        registeredPlayer = success;
    }

    /// <summary>
    /// Walks the first `slots` GUI elements and fills each one from PersistenceManager.profilesData
    /// by index, or marks it empty when there are fewer profiles. For example, with 2 profiles and
    /// 4 slots, elements 0 and 1 get data and 2 and 3 are empty. The expansion label appears if any
    /// loaded profile has finished the game.
    /// </summary>
    public void loadProfilesToGUI()
    {

        GameSlotGUIElenent[] elements = profilesGrid.GetComponentsInChildren<GameSlotGUIElenent>();
        for (int i = 0; i < slots; i++)
        {
            GameSlotGUIElenent guiel = elements[i];
            guiel.controller = this;

            if (PersistenceManager.profilesData.Length > i)
            {
                if (PersistenceManager.profilesData[i].finishedGame)
                {
                    expansionLabel.gameObject.SetActive(value: true);
                }

                guiel.setProfileData(PersistenceManager.profilesData[i], exitingGameColor);
            }
            else
            {
                guiel.setEmptySlot(emptyColor);

            }
        }
    }

    public void slotLongClicked(GameSlotGUIElenent clicked)
    {
        if (clicked.isEmpty) return;

        // Making this profile current is what tells deleteProfileYes and DeleteCurrentGame which
        // character to remove.
        PersistenceManager.currentProfile = clicked.profileID;
        lastElementClicked = clicked;
        ProfileBasicData pd = PersistenceManager.GetLoadedBasicProfileData(clicked.profileID);
        deleteConfirmWindow.gameObject.SetActive(value: true);
        deleteTextLabel.text = "Are you sure you want to delete the character " + pd.playerName + " (level " + pd.lvl + ")? You cannot undo this.";
        confirmDeleteProfileTween.PlayForward();
    }

    public void hideDeleteProfileWindow()
    {
        deleteConfirmWindow.gameObject.SetActive(value: false);
    }

    public void deleteProfileNo()
    {
        confirmDeleteProfileTween.PlayReverse();
        // Delay matches the reverse tween so the window is hidden only after it has animated out.
        Invoke("hideDeleteProfileWindow", 0.3f);
    }

    public void deleteProfileYes()
    {
        confirmDeleteProfileTween.PlayReverse();
        // The profile ID is captured before DeleteCurrentGame runs, so the cloud delete gets the
        // ID even if deletion clears the current profile.
        string temp = PersistenceManager.currentProfile;
        // The cloud copy is removed only when the backend is available, authenticated and cloud
        // sync is on; the local delete below runs in every case and does not wait for the cloud
        // result.
        if (GS.Available && GS.Authenticated && ObscuredPrefs.GetBool("cloudConnected", false))
        {
            Backend.Instance.DeletePlayerCharacter(delegate (bool obj)
            {
                H.print("Cloud character deleted: " + obj);
            }, temp);
        }
        PersistenceManager.DeleteCurrentGame();
        lastElementClicked.setEmptySlot(emptyColor);
        Invoke("hideDeleteProfileWindow", 0.3f);
    }

    public void yesFacebookLinkClicked()
    {
        cloudConnectDialogue.SetActive(value: false);
        StartCoroutine(cloudConnectRoutine());
    }

    /// <summary>
    /// Persists the flag immediately and refreshes the button so its state matches the stored
    /// setting.
    /// </summary>
    void setCloudConnectSetting(bool val)
    {
        ObscuredPrefs.SetBool("cloudConnected", val);
        ObscuredPrefs.Save();
        cloudConnectButton.updateButton();
    }

    /// <summary>
    /// Wraps the callback-based Facebook login into a coroutine by polling a done flag each frame;
    /// there is no time limit, so it waits until Facebook answers.
    /// </summary>
    public IEnumerator fbAuthRoutine()
    {
        H.print("Starting FB login...");
        bool done = false;
        facebookLoginResult = null;

        FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, delegate (ILoginResult result)
        {
            done = true;
            facebookLoginResult = result;

            if (!FB.IsLoggedIn)
            {
                Debug.LogWarning("FB Error failed!");
                if (result.Error != null)
                {
                    Debug.LogWarning(result.Error.ToString());

                }
            }
        });

        while (!done)
            yield return null;
    }

    /// <summary>
    /// Exchanges the Facebook token for a GameSparks login and reports the outcome through
    /// registeredPlayerCallback. When Facebook is not logged in it finishes at once with
    /// gsThroughFacebook left false.
    /// </summary>
    public IEnumerator GSThroughFacebookLogin()
    {
        H.print("Starting GS Facebook Login...");
        bool done = false;
        gsThroughFacebook = false;

        if (FB.IsLoggedIn)
        {
            FacebookConnectRequest request = new FacebookConnectRequest();
            request.SetAccessToken(facebookLoginResult.AccessToken.TokenString);
            request.SetDoNotLinkToCurrentPlayer(false);
            // Lets the backend move to an existing player linked to this Facebook account instead
            // of keeping the current one.
            request.SetSwitchIfPossible(true);
            request.Send(delegate (GameSparks.Api.Responses.AuthenticationResponse response)
            {
                H.print("GS FB Auth HasErrors: " + response.HasErrors);
                if (response.HasErrors)
                {
                    Debug.LogWarning(response.Errors.JSON);
                }
                else
                {
                    gsThroughFacebook = true;
                }

                registeredPlayerCallback(!response.HasErrors);
                done = true;

            });
        }
        else
        {
            Debug.LogError("Trying to login on GS with FB but user is not logged in to FB API.");
            done = true;
        }

        while (!done)
            yield return null;

    }

    /// <summary>
    /// Connects cloud saves from the connect dialog: it needs the terms accepted and init done,
    /// then logs in through Facebook and GameSparks and fetches the cloud saves. The callback
    /// handles four cases: request failed, no cloud characters (upload local data), no local
    /// characters (import all), or both present (merge when at most 4 characters result).
    /// </summary>
    public IEnumerator cloudConnectRoutine()
    {
        if (!checkIfInstalledFromGP())
        {
            isLoading = false;
            yield break;
        }

        yield return StartCoroutine(checkToS());
        yield return StartCoroutine(initStuff());


        // Facebook and the backend both have to be ready; otherwise the else branch picks an error
        // message by the first missing service.
        if (FB.IsInitialized && !H.OfflineMode && GS.Available)
        {
            MonoSingleton<BasicUI>.Instance.showSmallLoadingWindow();
            yield return StartCoroutine(fbAuthRoutine());
            yield return StartCoroutine(GSThroughFacebookLogin());
            if (gsThroughFacebook)
            {
                PersistenceManager.initSaves();
                // Snapshot taken before the request, so the callback compares cloud data against
                // local profiles as they were when the request was sent.
                ProfileBasicData[] localSaves = PersistenceManager.profilesData;
                Backend.Instance.GetPlayerSaves(delegate (bool saveSuccess, SavedData savedData)
                {
                    if (!saveSuccess)
                    {
                        MonoSingleton<BasicUI>.Instance.showMessage("Could not communicate with server, please try again later.");
                    }
                    else if (savedData == null || savedData.characters == null || savedData.characters.Count <= 0)
                    {
                        H.print("No cloud saved games. Backing up data...");
                        if (savedData != null)
                        {
                            savedData.copyPrefsToDevice();
                        }
                        SavedData playerSaves = new SavedData();
                        playerSaves.addSavedData();
                        playerSaves.addCharacters();
                        H.print("Backing up all data to GS...");

                        Backend.Instance.SavePlayerSaves(delegate (bool responseOK)
                        {
                            H.print("SavePlayerSaves: " + responseOK);
                            if (responseOK)
                            {
                                setCloudConnectSetting(val: true);
                                MonoSingleton<BasicUI>.Instance.showMessage("Cloud Sync is now enabled!");
                            }
                            else
                            {
                                MonoSingleton<BasicUI>.Instance.showMessage("Could not enable Cloud Sync!");
                            }
                        }, playerSaves);
                    }
                    //Server has data
                    else if (localSaves.Length <= 0)
                    {
                        H.print("Server has saves, but we have no local saves. Auto-import starting...");
                        savedData.copyPrefsToDevice();
                        int charactersImported = PersistenceManager.importSaves(savedData);
                        if (charactersImported > 0)
                        {
                            setCloudConnectSetting(val: true);
                            MonoSingleton<BasicUI>.Instance.showMessage("Imported " + charactersImported + " characters!");
                        }
                        else
                        {
                            MonoSingleton<BasicUI>.Instance.showMessage("Could not import characters! Please check you have enough space on your phone and try again.");
                        }
                    }
                    else if (localSaves.Length > 0)
                    {
                        H.print("We have cloud saved AND local saves!");

                        // Builds the union of local and cloud profile IDs; an ID present in both
                        // places is counted once.
                        List<string> profileKeys = ((IEnumerable<ProfileBasicData>)localSaves.ToList()).Select((ProfileBasicData z) => z.profileID).ToList();
                        foreach (KeyValuePair<string, SavedCharacter> saveGame in savedData.characters)
                        {
                            if (!profileKeys.Contains(saveGame.Key))
                            {
                                profileKeys.Add(saveGame.Key);
                            }
                        }
                        H.print("profileKeys: " + profileKeys.Count);
                        // Only 4 characters fit, so a union above 4 aborts the merge and nothing
                        // is imported. For example, 3 local plus 2 cloud-only characters gives 5
                        // and shows the delete-and-retry message.
                        if (profileKeys.Count > 4)
                        {
                            H.print("Total amount of characters is greater than 4, we need to throw away something!");

                            MonoSingleton<BasicUI>.Instance.showMessage("Could not import cloud characters! Please delete local characters and try again. Long-click a character to delete it.");
                        }
                        else
                        {
                            H.print("All saves will fit! Take the highest savecount of each.");
                            foreach (string profileID in profileKeys)
                            {
                                int savecountLocal = 0;
                                // A profile missing locally keeps a local save count of 0.
                                if (localSaves.FirstOrDefault((ProfileBasicData v) => v.profileID == profileID) != null)
                                {
                                    savecountLocal = localSaves.FirstOrDefault((ProfileBasicData v) => v.profileID == profileID).SaveCount;
                                }
                                H.print("Local savecount: " + savecountLocal);
                                if (savedData.characters.ContainsKey(profileID))
                                {
                                    // The cloud copy replaces the local one when it has a higher
                                    // save count or does not exist locally. For example, local 10
                                    // against cloud 12 imports the cloud copy, local 15 against
                                    // cloud 12 keeps the local one, and a cloud-only profile is
                                    // always imported.
                                    if (savedData.characters[profileID].SaveCount > savecountLocal || localSaves.FirstOrDefault((ProfileBasicData v) => v.profileID == profileID) == null)
                                    {
                                        //Remote savecount is the highest!

                                        H.print("Remote savecount: " + savedData.characters[profileID].SaveCount);
                                        H.print("Exists locally: " + (localSaves.FirstOrDefault((ProfileBasicData v) => v.profileID == profileID) != null));
                                        //Save this remote character to local!
                                        H.print("Save this remote character to local!");
                                        PersistenceManager.importSave(profileID, savedData.characters[profileID]);
                                        continue;
                                    }
                                }
                                H.print("Already saved locally, don't do anything");
                            }
                            setCloudConnectSetting(val: true);
                            cloudConnectButton.updateButton();
                            // Clearing the flag before initSaves makes it load the profiles again,
                            // so the grid reflects the imported characters.
                            PersistenceManager.hasBeenInitialized = false;
                            PersistenceManager.initSaves();
                            loadProfilesToGUI();
                            MonoSingleton<BasicUI>.Instance.showMessage("Cloud Connect success!");
                        }
                    }
                    // Runs after every branch of the callback, including the failure case, so the
                    // experiment flags are always written once the cloud answer arrives.
                    PersistenceManager.initSaves();
                    // The stored flag is true when the player has the full version or has not yet
                    // reached the point that hasReachedKamengrad checks.
                    ObscuredPrefs.SetBool("experimentPlayer", UnlockedManager.HasFullVersion() || !PersistenceManager.hasReachedKamengrad());
                    ObscuredPrefs.SetBool("hasCheckedExperimentStuff", true);
                    ObscuredPrefs.Save();
                });
            }
            else
            {
                MonoSingleton<BasicUI>.Instance.showMessage("Cloud Connect", "Cloud Connect failed!", null);

            }
        }
        else
        {
            MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();

            string returnMessage = string.Empty;

            if (!GS.Available)
            {
                returnMessage = "Could not connect to our servers. Please try again later.";
            }
            else
            {
                if (FB.IsInitialized)
                {
                    returnMessage = "Could not communicate with Facebook. Please try again later.";
                }
                else
                {
                    returnMessage = "Connection error. Please try again later.";
                }
            }
            H.print("Will not start FB login: " + returnMessage);
			MonoSingleton<BasicUI>.Instance.showMessage("Cloud Connect", returnMessage, null);
        }
    }

    public void noFacebookLinkClicked()
    {
        cloudConnectDialogue.SetActive(value: false);
    }

    /// <summary>
    /// The cloud delete is sent only when the backend is available and authenticated, but sync is
    /// turned off locally and success is shown in every case, without waiting for the server reply.
    /// </summary>
    public void yesDisconnectClicked()
    {
        cloudDisconnectDialogue.SetActive(value: false);
        MonoSingleton<BasicUI>.Instance.showSmallLoadingWindow();
        if (GS.Available && GS.Authenticated)
        {
            Backend.Instance.DeletePlayerSaves(delegate (bool m_responseOK)
            {
                H.print("Deleted Player Saves: " + m_responseOK);
            });
        }
        setCloudConnectSetting(val: false);
        MonoSingleton<BasicUI>.Instance.showMessage("Disconnect success!");
    }

    public void noDisconnectClicked()
    {
        cloudDisconnectDialogue.SetActive(value: false);
    }

    /// <summary>
    /// An empty slot leads to character creation; a filled one becomes the current profile and
    /// loads the main scene.
    /// </summary>
    public void slotClicked(GameSlotGUIElenent clicked)
    {
        H.print("slotClicked");
        if (clicked.isEmpty)
        {
            StartCoroutine(loadCharacterCreateScreen());
        }
        else
        {
            PersistenceManager.currentProfile = clicked.profileID;
            StartCoroutine(loadMainScene());
        }
    }

    /// <summary>
    /// Runs once per app session after a success: it enables the objects held back until after ToS,
    /// subscribes the availability callback, starts analytics and then waits for the backend. The
    /// groups of yielded frames spread this setup over several frames.
    /// </summary>
    public IEnumerator initStuff()
    {
        H.print("initStuff");
        if (!hasInitStuff)
        {
            MonoSingleton<BasicUI>.Instance.showSmallLoadingWindow();
            foreach (GameObject g in EnableThisAfterToS)
            {
                g.SetActive(value: true);
            }
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            GS.GameSparksAvailable += GSInitialized;
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            Singleton<Analytics>.Instance.initialize();
            yield return null;
            yield return null;
            yield return null;
            yield return null;

            // Waits up to 20 seconds of frame time for GameSparks, but only while the device
            // reports network; with no reachability the loop is skipped and offline mode follows
            // immediately.
            float timeWaited = 0f;
            bool hasNetwork = !Application.internetReachability.Equals(NetworkReachability.NotReachable);
            H.print("Has network reachability: " + hasNetwork);
            while (!GS.Available && hasNetwork && timeWaited < 20f)
            {
                yield return null;
                timeWaited += Time.deltaTime;
            }
            GS.GameSparksAvailable -= GSInitialized;
            // Offline mode follows the backend result alone; hasInitStuff stays false on failure
            // so the next Start or cloud connect tries again.
            if (GS.Available)
            {
                hasInitStuff = true;
                H.OfflineMode = false;
            }
            else
            {
                hasInitStuff = false;
                H.OfflineMode = true;
            }
        }
    }

    /// <summary>
    /// Sends the first-run Firebase properties once per install, then requests the game settings
    /// and waits up to 10 seconds of frame time for the callback. An existing save at that first
    /// run marks the install as older than the Firebase tracking.
    /// </summary>
    public IEnumerator loadGameSettings()
    {
        H.print("loadGameSettings");
        ObscuredBool hasSetFirebaseStartData = ObscuredPrefs.GetBool("hasSetFirebaseStartData", defaultValue: false);
        if (!hasSetFirebaseStartData)
        {
            if (PersistenceManager.GameExists())
            {
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("InstalledPreFirebaseProp", "True");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("InstalledPreFirebaseEvent");
            }
            else
            {
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("InstalledPreFirebaseProp", "False");
                H.print("Normal millis: " + H.GetCurrentMillis());
                H.print("Firebase millis: " + H.GetCurrentMillisForFirebase());
                Firebase.Analytics.FirebaseAnalytics.SetUserProperty("InstallDateProp", H.GetCurrentMillisForFirebase());
                Firebase.Analytics.FirebaseAnalytics.LogEvent("InstalledPostFirebaseEvent");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("InstallDateEvent", "Date", H.GetCurrentMillis());

            }
            ObscuredPrefs.SetBool("hasSetFirebaseStartData", true);
            ObscuredPrefs.Save();
        }
        Backend.Instance.LoadGameSettings(loadedGameSettingsCallback);
        float timeWaited = 0f;
        while (!loadGameSettingsResponse && timeWaited < 10f)
        {
            yield return null;
            timeWaited += Time.deltaTime;
        }
    }

    /// <summary>
    /// When cloud sync is on, fetches the cloud saves and merges them into local profiles before
    /// the slots are drawn, blocking the start chain until the callback signals done. Unlike
    /// cloudConnectRoutine it also applies the server prefs in the merge case.
    /// </summary>
    IEnumerator handleAuthenticatedUser()
    {
        H.print("handleAuthenticatedUser");
        H.print("cloudConnected: " + ObscuredPrefs.GetBool("cloudConnected", defaultValue: false));
        if (ObscuredPrefs.GetBool("cloudConnected", defaultValue: false))
        {
            bool done = false;
            PersistenceManager.hasBeenInitialized = false;
            PersistenceManager.initSaves();
            ProfileBasicData[] localSaves = PersistenceManager.profilesData;
            H.print("About to call GetPlayerSaves...");
            Backend.Instance.GetPlayerSaves(delegate (bool callSuccess, SavedData savedData)
            {
                // A failed request and an empty cloud are handled the same way: nothing is
                // imported and the chain continues.
                if (savedData == null || savedData.characters == null || savedData.characters.Count <= 0)
                {
                    H.print("No cloud saved games. Do nothing...");
                    if (savedData != null)
                    {
                        savedData.copyPrefsToDevice();
                    }
                    done = true;
                }
                else if (localSaves.Length <= 0)
                {
                    H.print("Server has saves, but we have no local saves. Auto-import starting...");
                    savedData.copyPrefsToDevice();
                    PersistenceManager.importSaves(savedData);
                    PersistenceManager.hasBeenInitialized = false;
                    PersistenceManager.initSaves();
                    done = true;
                }
                else if (localSaves.Length > 0)
                {
                    H.print("We have cloud saved AND local saves!");
                    savedData.copyPrefsToDevice();
                    List<string> profileKeys = ((IEnumerable<ProfileBasicData>)localSaves.ToList()).Select((ProfileBasicData z) => z.profileID).ToList();
                    foreach (KeyValuePair<string, SavedCharacter> savegameKeyValuePair in savedData.characters)
                    {
                        if (!profileKeys.Contains(savegameKeyValuePair.Key))
                        {
                            profileKeys.Add(savegameKeyValuePair.Key);
                        }
                    }
                    H.print("profileKeys: " + profileKeys.Count);
                    if (profileKeys.Count > 4)
                    {
                        // Here done is set only when the player dismisses the message, so the
                        // start chain waits for that acknowledgement.
                        MonoSingleton<BasicUI>.Instance.showMessage("Import error", "Could not import cloud characters! Please delete local characters and try again. Long-click a character to delete it.", delegate
                        {
                            done = true;
                        });
                    }
                    else
                    {
                        H.print("All saves will fit! Take the highest savecount of each.");
                        foreach (string profileKey in profileKeys)
                        {
                            int localSaveCount = 0;
                            if (localSaves.FirstOrDefault((ProfileBasicData v) => v.profileID == profileKey) != null)
                            {
                                localSaveCount = localSaves.FirstOrDefault((ProfileBasicData v) => v.profileID == profileKey).SaveCount;
                            }
                            H.print("Local savecount: " + localSaveCount);
                            // Only a strictly higher cloud save count is imported. A cloud-only
                            // profile has a local count of 0, so it is imported only if its cloud
                            // count is above 0.
                            if (savedData.characters.ContainsKey(profileKey) && savedData.characters[profileKey].SaveCount > localSaveCount)
                            {
                                //Remote savecount is the highest!
                                H.print("Remote savecount: " + savedData.characters[profileKey].SaveCount);
                                H.print("Save this remote character to local!");
                                PersistenceManager.importSave(profileKey, savedData.characters[profileKey]);
                            }
                            else
                            {
                                H.print("Already saved locally, don't do anything");
                            }
                        }
                        PersistenceManager.hasBeenInitialized = false;
                        PersistenceManager.initSaves();
                        done = true;
                    }
                }
            });

            while (!done)
                yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// With an existing session it just marks the player registered. Otherwise it tries the
    /// Facebook route when cloud sync is on, and if that leaves the player unauthenticated it falls
    /// back to RegisterPlayer, waiting up to 20 seconds of frame time for its callback.
    /// </summary>
    public IEnumerator loginOrRegisterPlayer()
    {
        H.print("loginOrRegisterPlayer");
        H.print("Authenticated: " + GS.Authenticated);
        H.print("cloudConnected: " + ObscuredPrefs.GetBool("cloudConnected", defaultValue: false));
        if (!GS.Authenticated)
        {

            if (ObscuredPrefs.GetBool("cloudConnected", defaultValue: false))
            {
                yield return StartCoroutine(fbAuthRoutine());
                yield return StartCoroutine(GSThroughFacebookLogin());

            }
            if (!GS.Authenticated)
            {
                registeredPlayerResponse = false;
                Backend.Instance.RegisterPlayer(registeredPlayerCallback);
                float timePassed = 0f;
                while (!registeredPlayerResponse && timePassed < 20f)
                {
                    yield return null;
                    timePassed += Time.deltaTime;
                }
            }
        }
        else
        {
            registeredPlayerCallback(success: true);
        }
        yield return null;
    }

    /// <summary>
    /// One button serves both actions: the stored cloud flag decides whether the disconnect or the
    /// connect dialog opens.
    /// </summary>
    public void cloudConnectClicked()
    {
        H.print("cloudConnectClicked");
        if (ObscuredPrefs.GetBool("cloudConnected", defaultValue: false))
        {
            cloudDisconnectDialogue.SetActive(value: true);
        }
        else
        {
            cloudConnectDialogue.SetActive(value: true);
        }
    }

    public void StartButtonClicked()
    {
        H.print("StartButtonClicked");
        if (isLoading) return; //To not be able to click play button multiple times

        isLoading = true;
        StartCoroutine(StartButtonClickedRoutine());
    }

    public IEnumerator StartButtonClickedRoutine()
    {
        H.print("StartButtonClickedRoutine");

        if (!checkIfInstalledFromGP())
        {
            isLoading = false;
            yield break;
        }

        yield return StartCoroutine(checkToS());
        yield return StartCoroutine(initStuff());

        // In offline mode no login is attempted; the offline window's OK button calls StartGame
        // later.
        if (H.OfflineMode)
        {
            MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();
            offlineModeWindow.SetActive(value: true);
        }
        else
        {
            yield return StartCoroutine(loginOrRegisterPlayer());
            if (GS.Authenticated)
            {
                yield return StartCoroutine(handleAuthenticatedUser());
            }
        }
        H.print("About to call initSavesAndSetUI from StartButtonClickedRoutine");
        // Saves and slots are loaded after any cloud import above, so imported characters appear
        // in the grid.
        initSavesAndSetUI();

        yield return StartCoroutine(loadGameSettings());

        // Continues only for a registered player: the version check decides between StartGame and
        // the new-version popup. An online failure to register shows a server error and re-enables
        // the Start button.
        if (registeredPlayer)
        {

            Backend.Instance.VersionIsOK(delegate (bool ok)
            {
                H.print("VersionIsOK: " + ok);
                if (ok)
                    StartGame();
                else
                {
                    getNewVersion.SetActive(value: true);
                    MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();
                    isLoading = false;

                }
            });
        }
        else if (!H.OfflineMode)
        {
            MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();
            MonoSingleton<BasicUI>.Instance.showMessage("Could not communicate with server, please try again later.");
            isLoading = false;
        }
    }

    private void initSavesAndSetUI()
    {
        H.print("initSavesAndSetUI");
        PersistenceManager.initSaves();
        loadProfilesToGUI();
    }

    void showNewVersionPopup()
    {
        getNewVersion.SetActive(value: true);
        if (Application.platform.Equals(RuntimePlatform.IPhonePlayer))
        {
            getNewVersionLabeliOS.SetActive(value: true);
        }
        else
        {
            getNewVersionLabelAndroid.SetActive(value: true);
        }
    }

    public void offlineModeOKClicked()
    {
        H.print("offlineModeOKClicked");
        offlineModeWindow.SetActive(value: false);
        StartGame();
    }

    void StartGame()
    {
        H.print("StartGame");
        H.print("GameExists: " + PersistenceManager.GameExists());
        // With existing saves the slot panel is shown; without saves the player goes straight to
        // character creation.
        if (PersistenceManager.GameExists())
        {
            MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();
            savedGamesTween.gameObject.SetActive(value: true);
            savedGamesTween.PlayForward();

            // Asks once, on the first start when neither the prompt nor cloud sync has happened,
            // if the save counts of all profiles add up to more than 50. For example, profiles
            // with 20, 25 and 10 saves total 55 and trigger the connect dialog.
            if (!ObscuredPrefs.GetBool("cloudConnectedTutorial", defaultValue: false) && !ObscuredPrefs.GetBool("cloudConnected", defaultValue: false))
            {

                int totalSavecount = PersistenceManager.profilesData.Select((ProfileBasicData x) => x.SaveCount).Sum();
                if (totalSavecount > 50)
                {
                    H.print("Going to ask player to enable Cloud Save since total savecount is > 50.");
                    // The flag is stored before the dialog opens, so the prompt is not repeated
                    // even if the player declines.
                    ObscuredPrefs.SetBool("cloudConnectedTutorial", true);
                    ObscuredPrefs.Save();
                    cloudConnectClicked();
                }
            }
        }
        else
        {
            MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();
            StartCoroutine(loadCharacterCreateScreen());
        }
    }

    /// <summary>
    /// Blocks the calling chain until the player presses OK on the terms window; once acceptance is
    /// stored, later calls return at once.
    /// </summary>
    public IEnumerator checkToS()
    {
        H.print("checkToS");
        ObscuredBool acceptedToSAndPP = ObscuredPrefs.GetBool("userHasAcceptedToSAndPP", defaultValue: false);
        if (!acceptedToSAndPP)
        {
            Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.SeePPandToS);
            ppAndToSWindow.SetActive(value: true);
            while (!hasClickedToSAndPP)
            {
                yield return null;
            }
        }
    }
    #endregion

    #region loadingStuff
    IEnumerator loadCharacterCreateScreen()
    {
        // The fade is awaited before the scene load starts so the screen is black during the
        // switch.
        H.print("loadCharacterCreateScreen"); yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(1f, BattleLoadingType.None));
        SceneManager.LoadSceneAsync("CharacterCreateScreen");
    }

    IEnumerator loadMainScene()
    {
        // Music fades over 1 second, matching the wait below, before the audio object is destroyed
        // and the main scene loads.
        playlist.FadeToVolume(0f, 1f);
        MonoSingleton<BasicUI>.Instance.showLargeLoadingWindow();
        yield return new WaitForSeconds(1f);
        destroyMasterAudio.destroy();
        SceneManager.LoadSceneAsync("mainscene");
    }

    #endregion

    public void ShowCredit()
    {
        // Credits cannot be toggled while the new-version popup is visible.
        if (getNewVersion.activeInHierarchy)
        {
            return;
        }
        creditScreen.SetActive(!creditScreen.activeInHierarchy);
    }

    public void tosClicked()
    {
        Application.OpenURL("https://legal.example/terms-of-service/");
    }

    public void ppClicked()
    {
        Application.OpenURL("https://legal.example/privacy-policy/");
    }

    public void tosAndPPOKClicked()
    {
        H.print("tosAndPPOKClicked");
        Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.PressOkPPandToS);
        ppAndToSWindow.SetActive(value: false);
        // Acceptance is stored before the flag is set, so checkToS skips the window on later
        // launches as well as in this one.
        ObscuredPrefs.SetBool("userHasAcceptedToSAndPP", true);
        hasClickedToSAndPP = true;
    }

    public void versionClicked()
    {
        H.sendToAppPage();
    }
}
