/*
 * Gathers local save state into one serializable object and can restore it. addSavedData and
 * addCharacters copy the current prefs and profiles into the fields, and copyPrefsToDevice writes
 * the pref fields back. The same pref keys are used in both directions, so a renamed key must
 * change in both methods.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class SavedData
{
    /// <summary>
    /// Maps profile name to saved character; it stays null unless addCharacters finds at least one
    /// profile.
    /// </summary>
    public Dictionary<string, SavedCharacter> characters;

    public int supportType;

    public bool farmDrop;

    public bool boughtFullVersion;

    public long chest1;

    public long chest2;

    public long chest3;

    public long chest4;

    public long chest5;

    public long chest6;

    /// <summary>
    /// Reads the support type, farm drop flag, full-version state and the six chest values from
    /// ObscuredPrefs.
    /// </summary>
    public void addSavedData()
    {
        supportType = ObscuredPrefs.GetInt("SupportType");
        farmDrop = ObscuredPrefs.GetBool("FarmDrop");
        boughtFullVersion = UnlockedManager.HasFullVersion();
        chest1 = ObscuredPrefs.GetLong("Chest1");
        chest2 = ObscuredPrefs.GetLong("Chest2");
        chest3 = ObscuredPrefs.GetLong("Chest3");
        chest4 = ObscuredPrefs.GetLong("Chest4");
        chest5 = ObscuredPrefs.GetLong("Chest5");
        chest6 = ObscuredPrefs.GetLong("Chest6");
    }

    /// <summary>
    /// Rebuilds the dictionary only when profiles is non-null and non-empty, and otherwise leaves
    /// it as it was. Profiles whose load returns null are skipped, and Dictionary.Add throws if a
    /// profile name repeats.
    /// </summary>
    public void addCharacters()
    {
        if (PersistenceManager.profiles != null && PersistenceManager.profiles.Length != 0)
        {
            characters = new Dictionary<string, SavedCharacter>();
            string[] profiles = PersistenceManager.profiles;
            foreach (string text in profiles)
            {
                SavedCharacter savedCharacter = PersistenceManager.LoadSavedCharacter(text);
                if (savedCharacter != null)
                {
                    characters.Add(text, savedCharacter);
                }
            }
        }
    }

    public void copyPrefsToDevice()
    {
        ObscuredPrefs.SetInt("SupportType", supportType);
        ObscuredPrefs.SetBool("FarmDrop", farmDrop);
        // The unlock is only ever applied, never removed, so restoring false leaves an already
        // unlocked device unlocked.
        if (boughtFullVersion)
        {
            UnlockedManager.SetIsUnlocked();
        }
        ObscuredPrefs.SetLong("Chest1", chest1);
        ObscuredPrefs.SetLong("Chest2", chest2);
        ObscuredPrefs.SetLong("Chest3", chest3);
        ObscuredPrefs.SetLong("Chest4", chest4);
        ObscuredPrefs.SetLong("Chest5", chest5);
        ObscuredPrefs.SetLong("Chest6", chest6);
    }
}
