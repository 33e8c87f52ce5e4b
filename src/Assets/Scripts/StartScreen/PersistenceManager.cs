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

    public static string[] profiles = new string[0];
    public static ProfileBasicData[] profilesData = new ProfileBasicData[0];
    public static bool hasBeenInitialized;
    public static string currentProfile;
    public static bool creatingNewGame;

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
        profiles = found.Select(x => x.profileID).ToArray();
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
        ObscuredPrefs.DeleteKey(currentProfile + "battlepic");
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
        ES2.SaveRaw(savedCharacter.data, SavePath(profileID));
        hasBeenInitialized = false;
        if (ReadData(profileID) == null)
        {
            ES2.Delete(SavePath(profileID));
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

    static void GatherData(PersistenceData data)
    {
        // filled in below
    }

    static void ApplyData(PersistenceData data)
    {
        // filled in below
    }
}
