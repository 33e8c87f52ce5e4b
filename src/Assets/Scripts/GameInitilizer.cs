/*
 * Starts the game once for the whole session. The first instance survives scene loads and sets up
 * the item, skill, cosmetic, quest, world-information, ability and achievement data. It then
 * either builds a new character in the main scene, with the intro animation and a deferred first
 * save, or loads the last played profile and patches its saved state. Public flags let other code
 * see how far startup has got. Scene-ready messages trigger a fade-in and end any fights.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameInitilizer : MonoSingleton<GameInitilizer> {
    /// <summary>
    /// Kept across scene changes because this object survives them; it is read and written only
    /// through GetCarryOverData and SetCarryOverData.
    /// </summary>
    CarryOverData carryOverData;
    public TextAsset asset;

    string sceneLoaded;

    [HideInInspector]
    public bool IsGameLoaded = false;
    [HideInInspector]
    public bool IsFirstTimeGameIsLoaded = false;

    [HideInInspector]
    public bool IsCharacterPlaced = false;

    [HideInInspector]
    public bool GSHasRespondedToAuthRequest = false;

    /// <summary>
    /// Only records that a response arrived; the authenticated value is just logged.
    /// </summary>
    void PlayerAuthResponse(bool authenticated)
    {
        H.print("Player Auth Response: " + authenticated);
        GSHasRespondedToAuthRequest = true;
    }

    void Awake() {
        H.print("GameInitilizer Awake!");
        if (LanguageManager.ActiveLanguage != Language.English)
        {
            FontHandler.Instance.ReplaceAllFonts();
        }
        // Reloading the scene that holds this object creates a second instance, which marks the
        // existing one and destroys itself so the setup below runs once.
        if (FindObjectsOfType<GameInitilizer>().ToList().Count > 1) {
            FindObjectsOfType<GameInitilizer>().ToList()[0].IsFirstTimeGameIsLoaded = false;
            H.print("GameInitilizer is already initialized. Aborting...");
            Destroy(gameObject);
            return;
        }
        IsFirstTimeGameIsLoaded = true; // https://issuetracker.unity3d.com/issues/android-application-dot-quit-method-has-no-effect-after-scene-restart
        DontDestroyOnLoad(transform.gameObject);
        // Items are set up before the character work below, which hands out starting items and
        // looks items up by id.
        ItemRepository.Instance.SetUpItemRepository();


        Character.Instance.skillManager = new SkillManager();
        Character.Instance.skillManager.InitSkills();

        CosmeticManager.Instance.InitCosmetics();
        QuestManager.Instance.InitQuests();
        WorldInformationManager.Instance.InitWorldInformation();
        Character.Instance.abilityManager = new AbilityManager();
        Character.Instance.abilityManager.InitAbilites();
        AchivementsManager.Instance.InitAchivements();
        MessageHub.Subscribe<TinyAreaManagerInitializedMessage>(InitilizeSceneLoadeData);

        PersistenceManager.initSaves();
        bool gameExists = PersistenceManager.GameExists();
        // A new character is built only when the active scene is mainscene; in any other scene
        // this branch does nothing.
        if (!gameExists || PersistenceManager.creatingNewGame) {
            if (SceneManager.GetActiveScene().name == "mainscene") {

                if (string.IsNullOrEmpty(Character.Instance.Name)) {

                    CharacterStartSettings.SetCharacter(Character.Instance, "The tester", true);
               
                }
                Character.Instance.characterEquipment = new CharacterEquipment();
                
                CharacterStartSettings.SetStartingItems(Character.Instance.characterEquipment);
                
                Character.Instance.setHealthToMax();
                Character.Instance.StartDate = H.DateTimeToMillis(DateTime.UtcNow);

                // The playing flag is set before the intro is queued to run after the first scene
                // load, and the first save goes through RunOrWaitForAnimationDone instead of being
                // called directly.
                AnimationSequencePlayer.IsPlayingAnimation = true;
                SceneLoader.Instance.EnqueueActionUntilFirstSceneIsLoaded( () => {AnimationSequenceHandler.Instance.StartAnimationSequence(AnimationSequenceHandler.IntroAnimation);});
                ActionEnqueuer.Instance.RunOrWaitForAnimationDone(()=> {PersistenceManager.CreateNewGameAndSave(); });
            }
        } else {
            // With no profile chosen, the last played profile stored in ObscuredPrefs is used,
            // else the first entry in profilesData.
            if (PersistenceManager.currentProfile == null)
            {
                var lastPlayedProfile = ObscuredPrefs.GetString("lastPlayedProfile");
                if (!string.IsNullOrEmpty(lastPlayedProfile))
                {
                    PersistenceManager.currentProfile = lastPlayedProfile;
                }
                else
                {
                    PersistenceManager.currentProfile = PersistenceManager.profilesData[0].profileID;
                }
            }
            // Equipment is created fresh before loading, so the loaded data fills an empty object.
            Character.Instance.characterEquipment = new CharacterEquipment();
            PersistenceManager.LoadCharacterData();
            CleanUpSpecialCases();

            DailyBrutalsManager.Instance.CheckForDailyBrutalReset(()=> { });
        }
        // Cleared so the next startup takes the load path unless a new game is requested again.
        PersistenceManager.creatingNewGame = false;

        if (SceneManager.GetActiveScene().name == "mainscene")
        {
            Hud.Instance.InitHud();
            Hud.Instance.ToogleButtons(true);
            Hud.Instance.SetVampireLabel();
        }
        IsGameLoaded = true;

    }

    /// <summary>
    /// Brings loaded characters in line with later game rules, saving only when hasChanges is set;
    /// the rusty axe and rat-tree changes do not set it.
    /// </summary>
    void CleanUpSpecialCases()
    {
        bool hasChanges = false;
        //Use this to clean up things after changing loaded character variables
        QuestSegment uriawUnderGroundSegment = QuestManager.Instance.GetQuest(QuestId.Thirst).GetActiveQuestSegment();

        // For example, if the active Thirst segment's first part id is 106 and the character has
        // no vampire event, the event is added.
        if (uriawUnderGroundSegment != null && (int)uriawUnderGroundSegment.parts[0].Id > 105 && !Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
        {
            Character.Instance.AddEvent(new WorldEvent(WorldEventId.TurnedIntoVampire, WorldEventStatus.Yes));
            hasChanges = true;
        }
        // At part 101, a character with no hand-held item gets item 5, which is then equipped in
        // the right hand.
        if (uriawUnderGroundSegment != null && (int)uriawUnderGroundSegment.parts[0].Id == 101)
        {
            if (CharacterInventory.Instance.GetItems().Where(x => x.PrimaryType == PrimaryType.HandHeld).Count() == 0)
            {
                Item rustyAxe = ItemRepository.Instance.GetItem(5);
                CharacterInventory.Instance.TryAddItem(rustyAxe);
                Character.Instance.characterEquipment.EquipItem(rustyAxe, ItemSlotType.HandRight);
            }
        }
        else if(uriawUnderGroundSegment != null && (int)uriawUnderGroundSegment.parts[0].Id == 571)
        {

            if (Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire) || Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
            {
                uriawUnderGroundSegment.parts[0].SetQuestStatus(QuestStatus.Finished);
                hasChanges = true;
            }
        }

        // Once the rat tree monster achievement is unlocked, every part of every RatTree segment
        // is marked finished, skipping null entries.
        if(AchivementsManager.Instance.IsAchivmentUnlocked(EnemyEnum.RATTREEMONSTER))
        {
            Quest ratTreeQuest = QuestManager.Instance.GetQuest(QuestId.RatTree);
            if (ratTreeQuest != null && ratTreeQuest.questsegments != null) {
                for (int i = 0; i < ratTreeQuest.questsegments.Count; i++) {
                    if (ratTreeQuest.questsegments[i] != null && ratTreeQuest.questsegments[i].parts != null) {
                        ratTreeQuest.questsegments[i].parts.ForEach(x =>
                            { x.SetQuestStatus(QuestStatus.Finished); });
                    }
                }
            }
        }
        
        AchivementsManager.Instance.CheckResetBrutalAchivements();

        if(hasChanges)
        {
            PersistenceManager.SaveData(null, false);
        }
    }

    /// <summary>
    /// Applies the item's current blood stone count at the given quality, but only when its id
    /// resolves in the repository.
    /// </summary>
    private void TempCapeUpgrade(Item item, ItemQuality quality)
    {
        Item capeTypeItem = ItemRepository.Instance.GetItem((int)item.ID);
        if (item != null && capeTypeItem != null)
        {
            item.SetItemUpgrades((int)item.BloodStones, quality);
        }
    }

    /// <summary>
    /// Handles the area-ready message: in the main scene it shows black, fades into the game over
    /// one second and ends both fight kinds.
    /// </summary>
    public void InitilizeSceneLoadeData(TinyAreaManagerInitializedMessage message) {
        H.print("InitilizeSceneLoadeData");
        if (SceneManager.GetSceneByName("mainscene").isLoaded) {
            H.print("InitilizeSceneLoadeData mainscene!");
            BasicUI.Instance.showBlack();
            BasicUI.Instance.startFadeToGame(1f, null);
            FightInitializer.EndFight();
            FightInitializer.EndPVPFight();
        } else {
            IsCharacterPlaced = false;
        }
    }

    public CarryOverData GetCarryOverData() {
        return carryOverData;
    }

    public void SetCarryOverData(CarryOverData newCarryOverData) {
        carryOverData = newCarryOverData;
    }
}
