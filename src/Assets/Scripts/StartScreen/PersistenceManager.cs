using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using UnityEngine;

//Saves and profiles: each character (profile) is one Easy Save file, saves/<profileID>.sav under persistentDataPath,
//holding one PersistenceData (ES2UserType_PersistenceData gives its tags). At most four profiles.
public static class PersistenceManager
{
    const string SaveFolder = "saves";
    const string SaveExtension = ".sav";
    const int MaxProfiles = 4;
    //A cloud-connected player's save goes to the server every this many saves (and when asked to)
    const int CloudSaveEvery = 10;

    public static ProfileBasicData[] profilesData = new ProfileBasicData[0];
    public static string[] profiles
    {
        get { return profilesData.Select(x => x.profileID).ToArray(); }
    }
    public static bool hasBeenInitialized;
    public static string currentProfile;
    static bool isCreatingNewGame;

    //Set while a new character is being made: until CreateNewGameAndSave gives it a profile, nothing is saved
    public static bool creatingNewGame
    {
        get { return isCreatingNewGame; }
        set
        {
            isCreatingNewGame = value;
            if (value)
            {
                activeProfile = null;
                activeData = null;
            }
        }
    }

    //The profile the live character was loaded from or created as; saves go there only
    static string activeProfile;
    static PersistenceData activeData;
    static bool isLoading;
    static HashSet<int> mainQuestParts;

    static string SavePath(string profileID)
    {
        return SaveFolder + "/" + profileID + SaveExtension;
    }

    //The ObscuredPrefs key of the picture a profile's slot shows on the title screen
    public static string ProfilePictureKey(string profileID)
    {
        return profileID + "pic";
    }

    public static void initSaves()
    {
        if (hasBeenInitialized)
        {
            return;
        }
        string folder = Path.Combine(Application.persistentDataPath, SaveFolder);
        IEnumerable<string> ids = Directory.Exists(folder)
            ? Directory.GetFiles(folder, "*" + SaveExtension).Select(Path.GetFileNameWithoutExtension).OrderBy(x => x, StringComparer.Ordinal)
            : Enumerable.Empty<string>();
        List<ProfileBasicData> found = new List<ProfileBasicData>();
        foreach (string id in ids)
        {
            PersistenceData data = ReadData(id);
            if (data != null)
            {
                found.Add(GetBasicData(id, data));
            }
        }
        profilesData = found.ToArray();
        hasBeenInitialized = true;
    }

    public static bool GameExists()
    {
        initSaves();
        return profiles.Length > 0;
    }

    public static ProfileBasicData GetLoadedBasicProfileData(string profileID)
    {
        initSaves();
        return profilesData.FirstOrDefault(x => x.profileID == profileID);
    }

    static PersistenceData ReadData(string profileID)
    {
        if (string.IsNullOrEmpty(profileID) || !ES2.Exists(SavePath(profileID)))
        {
            return null;
        }
        try
        {
            return ES2.Load<PersistenceData>(SavePath(profileID));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not read the save of profile " + profileID + ": " + e.Message);
            return null;
        }
    }

    static ProfileBasicData GetBasicData(string profileID, PersistenceData data)
    {
        return new ProfileBasicData
        {
            profileID = profileID,
            playerName = data.Name,
            lvl = data.Level,
            lineage = data.Lineage,
            finishedGame = IsMainQuestFinished(data),
            ResetCount = data.ResetCount,
            SaveCount = data.SaveCount
        };
    }

    static bool IsMainQuestFinished(PersistenceData data)
    {
        if (mainQuestParts == null)
        {
            Quest main = QuestFactory.CreateQuests().FirstOrDefault(x => x.Id == QuestId.MainQuest);
            mainQuestParts = main == null ? new HashSet<int>() : new HashSet<int>(main.GetQuestSegments().SelectMany(x => x.parts).Select(x => (int)x.Id));
        }
        HashSet<int> finished = new HashSet<int>(data.quests.Where(x => x.QuestStatus == (int)QuestStatus.Finished).Select(x => x.QuestPartId));
        return mainQuestParts.Count > 0 && mainQuestParts.All(finished.Contains);
    }

    //Whether any character on this device has been to Kamengrad
    public static bool hasReachedKamengrad()
    {
        initSaves();
        return profiles.Any(id =>
        {
            PersistenceData data = ReadData(id);
            return data != null && data.placesVisited.Contains(WorldPartId.Kamengrad);
        });
    }

    public static void CreateNewGameAndSave()
    {
        initSaves();
        string id = "profile" + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
        while (profiles.Contains(id))
        {
            id += "0";
        }
        currentProfile = id;
        activeProfile = id;
        activeData = new PersistenceData();
        SaveData(null, false);
    }

    public static void SaveData(Action onDone = null, bool forceCloudSave = false)
    {
        if (isLoading || activeProfile == null)
        {
            if (onDone != null) onDone();
            return;
        }
        PersistenceData data = activeData ?? (activeData = new PersistenceData());
        GatherData(data);
        ES2.Save(data, SavePath(activeProfile));
        ObscuredPrefs.SetString("lastPlayedProfile", activeProfile);
        ObscuredPrefs.Save();
        hasBeenInitialized = false;

        if (IsCloudConnected() && (forceCloudSave || data.SaveCount % CloudSaveEvery == 0))
        {
            Backend.Instance.SavePlayerCharacter(ok =>
            {
                H.print("Cloud save of " + activeProfile + ": " + ok);
                if (onDone != null) onDone();
            }, activeProfile, LoadSavedCharacter(activeProfile));
            return;
        }
        if (onDone != null) onDone();
    }

    static bool IsCloudConnected()
    {
        return GS.Available && GS.Authenticated && ObscuredPrefs.GetBool("cloudConnected", false);
    }

    public static void LoadCharacterData()
    {
        initSaves();
        if (!profiles.Contains(currentProfile))
        {
            currentProfile = profiles.FirstOrDefault();
        }
        PersistenceData data = ReadData(currentProfile);
        if (data == null)
        {
            Debug.LogWarning("No save to load for profile " + currentProfile);
            return;
        }
        isLoading = true;
        try
        {
            ApplyData(data);
        }
        finally
        {
            isLoading = false;
        }
        activeProfile = currentProfile;
        activeData = data;
        ObscuredPrefs.SetString("lastPlayedProfile", currentProfile);
        ObscuredPrefs.Save();
    }

    public static void DeleteCurrentGame()
    {
        if (string.IsNullOrEmpty(currentProfile))
        {
            return;
        }
        ES2.Delete(SavePath(currentProfile));
        ObscuredPrefs.DeleteKey(ProfilePictureKey(currentProfile));
        if (ObscuredPrefs.GetString("lastPlayedProfile") == currentProfile)
        {
            ObscuredPrefs.DeleteKey("lastPlayedProfile");
        }
        ObscuredPrefs.Save();
        if (activeProfile == currentProfile)
        {
            activeProfile = null;
            activeData = null;
        }
        currentProfile = null;
        hasBeenInitialized = false;
        initSaves();
    }

    //A profile's save as it is on disk, for the cloud
    public static SavedCharacter LoadSavedCharacter(string profileID)
    {
        PersistenceData data = ReadData(profileID);
        if (data == null)
        {
            return null;
        }
        return new SavedCharacter { SaveCount = data.SaveCount, data = ES2.LoadRaw(SavePath(profileID)) };
    }

    //Writes a cloud save as the profile's file
    public static bool importSave(string profileID, SavedCharacter savedCharacter)
    {
        if (string.IsNullOrEmpty(profileID) || savedCharacter == null || savedCharacter.data == null || savedCharacter.data.Length == 0)
        {
            return false;
        }
        byte[] previous = ES2.Exists(SavePath(profileID)) ? ES2.LoadRaw(SavePath(profileID)) : null;
        ES2.SaveRaw(savedCharacter.data, SavePath(profileID));
        hasBeenInitialized = false;
        if (ReadData(profileID) == null)
        {
            if (previous != null)
            {
                ES2.SaveRaw(previous, SavePath(profileID));
            }
            else
            {
                ES2.Delete(SavePath(profileID));
            }
            return false;
        }
        return true;
    }

    //Imports the cloud's characters that are newer than the local ones, as long as there is room; returns how many
    public static int importSaves(SavedData savedData)
    {
        if (savedData == null || savedData.characters == null)
        {
            return 0;
        }
        initSaves();
        List<ProfileBasicData> local = profilesData.ToList();
        int imported = 0;
        foreach (KeyValuePair<string, SavedCharacter> character in savedData.characters)
        {
            ProfileBasicData existing = local.FirstOrDefault(x => x.profileID == character.Key);
            if ((existing == null && local.Count >= MaxProfiles) || (existing != null && existing.SaveCount >= character.Value.SaveCount))
            {
                continue;
            }
            if (importSave(character.Key, character.Value))
            {
                imported++;
                if (existing == null)
                {
                    local.Add(new ProfileBasicData { profileID = character.Key });
                }
            }
        }
        hasBeenInitialized = false;
        initSaves();
        return imported;
    }

    //Copies the live game (character, inventory, equipment, shops, quests, world) into data
    static void GatherData(PersistenceData data)
    {
        Character c = Singleton<Character>.Instance;
        data.Gold = c.Gold;
        data.Xp = c.Xp;
        data.Level = c.Level;
        data.Health = c.Health;
        data.Name = c.Name;
        data.MPName = c.MPName;
        data.Titles = c.Titles.ToList();
        data.Title = c.Title;
        data.IsFemale = c.IsFemale;
        data.SkinColor = c.SkinColor;
        data.HairColor = c.HairColor;
        data.EyeColor = c.EyeColor;
        data.HairStyle = c.HairStyle;
        data.FaceComplexion = c.FaceComplexion;
        data.FaceEyes = c.FaceEyes;
        data.FaceNose = c.FaceNose;
        data.FaceLips = c.FaceLips;
        data.HideHelmet = c.HideHelmet;
        data.Lineage = c.Lineage;
        data.ConjureDamageType = c.ConjureDamageType;
        data.ActiveMightId = c.ActiveMightId;
        data.DarkShards = c.DarkShards;
        data.BloodStones = c.BloodStones;
        data.ResetCount = c.ResetCount;
        data.StartDate = c.StartDate;
        data.SupportType = (int)c.GetSupportType();
        data.redeemCodes = c.getRedeemCodesList();
        data.customMarkerPosition = c.customMarkerPosition;
        data.fogOfWarData = c.fogOfWarData;
        data.lastValidDeathPoint = c.lastValidDeathPlace;
        data.placesVisited = c.placesVisited.ToList();
        data.worldEvents = c.worldEvents.Select(x => new PersistenceWorldEvent(x.Id, x.Status)).ToList();
        data.worldInformation = c.worldInformation.Select(x => new PersistenceWorldInformation(x.Id)).ToList();
        data.worldProgress = c.worldProgress.Select(x => new PersistenceWorldProgress(x.Id, x.Progress)).ToList();
        data.crafts = c.GetCrafts().Where(x => !x.IsInEffect()).Select(x => new PersistenceCraft(x)).ToList();
        data.finishTimePotions = new Dictionary<int, long>();
        foreach (Craft potion in c.GetCrafts().Where(x => x.IsInEffect()))
        {
            long finish;
            data.finishTimePotions.TryGetValue(potion.ItemId, out finish);
            data.finishTimePotions[potion.ItemId] = Math.Max(finish, potion.FinishTime);
        }
        data.cosmetics = c.GetOwnedCosmetics().Select(x => (int)x).ToList();
        data.equippedCosmetics = c.characterEquipment.GetAllEquippedCosmeticItemsForPersistence();
        data.skillList = c.skillManager.GetSkillListAsPersistenceData();
        data.abilitiesList = c.abilityManager.GetAbilitiesListAsPersistenceData();

        BrutalStatus brutal = c.brutalStatus;
        data.currentStreak = brutal.CurrentStreak;
        data.hasKilledDailyMonster = brutal.HasKilledDailyMonster;
        data.collectRewardAt = brutal.CollectRewardAt;
        data.dayForBrutalMonster = brutal.DayForBrutalMonster;
        data.dailyMonsterId = brutal.DailyMonsterId;
        data.nameDailyMonster = brutal.NameDailyMonster;
        data.fightAreaDailyMonster = (int)brutal.FightAreaDailyMonster;

        data.inventoryItems = Singleton<CharacterInventory>.Instance.GetDataAsPersistenceItems();
        data.upgrades = data.inventoryItems.ToDictionary(x => x.Index, x => x.bloodStones);
        data.itemQualities = data.inventoryItems.ToDictionary(x => x.Index, x => x.Quality);
        data.storeData = Singleton<ShopManager>.Instance.GetDataAsPersistenceItems();
        data.quests = Singleton<QuestManager>.Instance.GetAllQuestsAsPersistanceData();

        CharacterMovement movement = UnityEngine.Object.FindObjectOfType<CharacterMovement>();
        if (movement != null)
        {
            data.Position = movement.GetPosition();
            data.Rotation = movement.GetRotation();
        }
    }

    //Puts a save back into the game; the character's equipment is a new one (GameInitilizer)
    static void ApplyData(PersistenceData data)
    {
        Character c = Singleton<Character>.Instance;
        c.Gold = data.Gold;
        CheatDetecter.IncreaseCheck(); // the save's gold is the game's own, as Character.AddGold's
        c.Xp = data.Xp;
        c.Level = data.Level;
        c.Health = data.Health;
        c.Name = data.Name ?? string.Empty;
        c.MPName = data.MPName ?? string.Empty;
        c.Titles = data.Titles ?? new List<string>();
        c.Title = data.Title ?? string.Empty;
        c.IsFemale = data.IsFemale;
        c.SkinColor = data.SkinColor ?? string.Empty;
        c.HairColor = data.HairColor ?? string.Empty;
        c.EyeColor = data.EyeColor ?? string.Empty;
        c.HairStyle = data.HairStyle;
        c.FaceComplexion = data.FaceComplexion;
        c.FaceEyes = data.FaceEyes;
        c.FaceNose = data.FaceNose;
        c.FaceLips = data.FaceLips;
        c.HideHelmet = data.HideHelmet;
        c.Lineage = data.Lineage;
        c.ConjureDamageType = data.ConjureDamageType;
        c.ActiveMightId = data.ActiveMightId;
        c.DarkShards = data.DarkShards;
        c.BloodStones = data.BloodStones;
        c.ResetCount = data.ResetCount;
        c.StartDate = data.StartDate;
        c.SetSupporter((SupportType)data.SupportType);
        c.redeemCodes = data.redeemCodes.Select(x => (ObscuredString)x).ToList();
        c.customMarkerPosition = data.customMarkerPosition;
        c.fogOfWarData = data.fogOfWarData;
        c.lastValidDeathPlace = data.lastValidDeathPoint;
        c.placesVisited = data.placesVisited.ToList();
        c.worldEvents = data.worldEvents.Select(x => new WorldEvent((WorldEventId)x.Id, x.Status)).ToList();
        c.worldInformation = data.worldInformation.Select(x => Singleton<WorldInformationManager>.Instance.GetWorldInformation(x.Id) ?? new WorldInformation(x.Id)).ToList();
        c.worldProgress = data.worldProgress.Select(x => new WorldProgress { Id = x.Id, Progress = x.Progress }).ToList();
        c.crafts = data.crafts.Select(x => new Craft { FinishTime = x.FinishTime, BsFinishTime = x.BSFinishTime, ItemId = x.ItemId, Index = x.Index }).ToList();
        c.crafts.AddRange(data.finishTimePotions.Select(x => new Craft { ItemId = x.Key, Index = -1, FinishTime = x.Value }));
        c.cosmetics = data.cosmetics.Select(x => (ObscuredInt)x).ToList();
        c.skillManager.LoadSkills(data.skillList);
        c.abilityManager.LoadAbilities(data.abilitiesList);

        BrutalStatus brutal = c.brutalStatus;
        brutal.CurrentStreak = data.currentStreak;
        brutal.HasKilledDailyMonster = data.hasKilledDailyMonster;
        brutal.CollectRewardAt = data.collectRewardAt;
        brutal.DayForBrutalMonster = data.dayForBrutalMonster;
        brutal.DailyMonsterId = data.dailyMonsterId;
        brutal.NameDailyMonster = data.nameDailyMonster ?? string.Empty;
        brutal.FightAreaDailyMonster = (DynamicFightAreaId)data.fightAreaDailyMonster;

        for (int i = 0; i < data.inventoryItems.Count; i++)
        {
            PersistenceItem item = data.inventoryItems[i];
            int value;
            item.Index = i;
            item.bloodStones = data.upgrades.TryGetValue(i, out value) ? value : 0;
            item.Quality = data.itemQualities.TryGetValue(i, out value) ? value : 0;
        }
        Singleton<CharacterInventory>.Instance.GetItems().Clear();
        Singleton<CharacterInventory>.Instance.LoadItems(data.inventoryItems.Where(x => Singleton<ItemRepository>.Instance.GetItemSource(x.Id) != null).ToList());
        c.characterEquipment.LoadEquippedCosmetics(data.equippedCosmetics);
        Singleton<ShopManager>.Instance.LoadStore(data.storeData);
        Singleton<QuestManager>.Instance.ResetQuestProgress();
        Singleton<QuestManager>.Instance.LoadQuests(data.quests);

        CharacterMovement movement = UnityEngine.Object.FindObjectOfType<CharacterMovement>();
        if (movement != null && (data.Position != Vector2.zero || data.Rotation != Vector3.zero))
        {
            movement.SetCharacterAtPostion(data.Position);
            movement.transform.eulerAngles = data.Rotation;
        }
    }
}
