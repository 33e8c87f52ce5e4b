/*
 * Stores and reads one full-version flag in ObscuredPrefs under a single key. The version counts
 * as full only when the key exists and holds 1. Save writes the flag out right away.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UnlockedManager
{
    public static readonly ObscuredString UNLOCKKEY = "IsUnlocked";

    public UnlockedManager()
    {
    }

    public static bool HasFullVersion()
    {
        return ObscuredPrefs.HasKey(UNLOCKKEY) && ObscuredPrefs.GetInt(UNLOCKKEY) == 1;
    }

    public static void SetIsUnlocked()
    {
        ObscuredPrefs.SetInt(UNLOCKKEY, 1);
        ObscuredPrefs.Save();
    }
}
