using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

// The game's helpers: logging, random rolls (free and seeded), combat maths, text, time, prefs settings, moves.
public static class H
{
    public static bool OfflineMode;

    private const string SoundSettingKey = "SoundOn";
    private const string ChatGlobalSettingKey = "ChatGlobalNotifications";
    private const string ChatMentionSettingKey = "ChatMentionNotifications";
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly Vector2 Gravity = new Vector2(0f, -9.81f); // Unity's default 2D gravity
    private static System.Random deterministicRandom = new System.Random((int)DateTime.UtcNow.Ticks);

    public static void print(object message)
    {
        Debug.Log(message);
    }

    #region Random
    // Unity's range: max excluded.
    public static int RangeRandom(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static bool rollForNumber(int chance)
    {
        return RangeRandom(0, 100) < chance;
    }

    public static bool rollForNumberFloat(float chance)
    {
        return UnityEngine.Random.Range(0f, 100f) < chance;
    }

    // Both players of a PVP match seed with the same number, so their rolls agree.
    public static void initDeterministicRandomFromLong(long seed)
    {
        deterministicRandom = new System.Random((int)(seed ^ (seed >> 32)));
    }

    public static int RangeDeterministic(int min, int max)
    {
        return max <= min ? min : deterministicRandom.Next(min, max);
    }

    public static bool rollForNumberDeterministic(float chance, bool printRoll = true)
    {
        double roll = deterministicRandom.NextDouble() * 100.0;
        if (printRoll)
        {
            print("Rolled " + roll.ToString("0.##") + " for chance " + chance);
        }
        return roll < chance;
    }

    // A value around baseValue, spread by the fraction spread either way, plus up to extraMax more.
    public static int getRandomInRangeDeterministic(int baseValue, float spread, int extraMax = 0)
    {
        int min = (int)Math.Round(baseValue - baseValue * spread);
        int max = (int)Math.Round(baseValue + baseValue * spread) + extraMax;
        return RangeDeterministic(min, max + 1);
    }
    #endregion

    #region Combat and ranks
    // A resistance point blocks a percent of the damage, as in a fight (getDamageWithResistance) and in
    // CharacterEquipment.GetTotalArmorPercentage.
    public static float getResistanceFraction(float resistancePoints)
    {
        return Mathf.Clamp(resistancePoints, 0f, 100f) / 100f;
    }

    // resistance is the percent of the damage that is blocked.
    public static int getDamageWithResistance(int damage, float resistance)
    {
        return Mathf.RoundToInt(damage * (1f - getResistanceFraction(resistance)));
    }

    // Five teeth make a rank; a lower rank is a better one.
    public static int getRankFromTotalRank(int totalRank)
    {
        return totalRank / 5;
    }

    public static int getWinPercent(int wins, int losses)
    {
        return wins + losses == 0 ? 0 : wins * 100 / (wins + losses);
    }

    public static Vector2 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget)
    {
        Vector3 toTarget = target - origin;
        return new Vector2(toTarget.x / timeToTarget, toTarget.y / timeToTarget - 0.5f * Gravity.y * timeToTarget);
    }

    // The skull of a finished story and of each new game plus.
    public static int GetSkullIndex()
    {
        return GetSkullIndex(Singleton<Character>.Instance.ResetCount, Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsFinished());
    }

    public static int GetSkullIndex(int resetCount, bool finishedGame)
    {
        return resetCount + (finishedGame ? 1 : 0);
    }

    public static string GetSkulleNameFromIndex(int skullIndex)
    {
        return string.Format("ng+_{0}_small", skullIndex);
    }

    // Two players who challenge each other search in the same group.
    public static string getGroupStringFromNames(string opponentName)
    {
        if (string.IsNullOrEmpty(opponentName))
        {
            return "default";
        }
        string myName = Singleton<Character>.Instance.MPName;
        return string.CompareOrdinal(myName, opponentName) < 0 ? myName + "_" + opponentName : opponentName + "_" + myName;
    }
    #endregion

    #region Colours
    public static string ColorToHex(Color color)
    {
        return ColorUtility.ToHtmlStringRGB(color);
    }

    // RRGGBB or RRGGBBAA.
    public static Color hexStringToColor(string hex)
    {
        Color color;
        ColorUtility.TryParseHtmlString("#" + hex.TrimStart('#'), out color);
        return color;
    }

    // Shows the renderer with its own copy of the material in the colour and texture; without a texture it keeps
    // its texture, or is hidden when hideWithoutTexture.
    public static void changeMaterialSoft(Renderer renderer, Color color, Texture texture = null, bool hideWithoutTexture = false)
    {
        if (renderer == null)
        {
            return;
        }
        if (texture == null && hideWithoutTexture)
        {
            renderer.gameObject.SetActive(false);
            return;
        }
        Material material = renderer.material;
        material.color = color;
        if (texture != null)
        {
            material.mainTexture = texture;
            renderer.gameObject.SetActive(true);
        }
    }

    public static void changeMaterialSoft(Renderer renderer, Texture texture, bool hideWithoutTexture)
    {
        changeMaterialSoft(renderer, Color.white, texture, hideWithoutTexture);
    }
    #endregion

    #region Parsing and text
    public static T ParseEnum<T>(string value) where T : struct
    {
        return (T)Enum.Parse(typeof(T), value.Trim(), true);
    }

    public static string GetJsonString(JSONObject data, string key, string defaultValue)
    {
        if (!data.HasField(key) || data[key].IsNull)
        {
            return defaultValue;
        }
        JSONObject field = data[key];
        return field.IsString ? field.str : field.ToString();
    }

    public static float GetJsonFloat(JSONObject data, string key, float defaultValue)
    {
        return (float)GetJsonNumber(data, key, defaultValue);
    }

    public static int GetJsonInt(JSONObject data, string key, int defaultValue)
    {
        return (int)Math.Round(GetJsonNumber(data, key, defaultValue));
    }

    // A number field, or one written as text; whole numbers stay exact (item ids pass 2^24).
    static double GetJsonNumber(JSONObject data, string key, double defaultValue)
    {
        if (!data.HasField(key) || data[key].IsNull)
        {
            return defaultValue;
        }
        JSONObject field = data[key];
        double value;
        if (field.IsString)
        {
            return double.TryParse(field.str, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
        return field.n;
    }

    // Keeps letters, digits and underscores: for names used as keys.
    public static string RemoveSpecialCharacters(string text)
    {
        return Regex.Replace(text ?? string.Empty, "[^a-zA-Z0-9_]", string.Empty);
    }

    public static bool ContainsNonValidChar(string text)
    {
        return Regex.IsMatch(text ?? string.Empty, "[^a-zA-Z0-9_]");
    }

    // "com.company.game.shards1" -> "shards1"
    public static string getLastPartOfPurchaseID(string purchaseId)
    {
        return purchaseId.Substring(purchaseId.LastIndexOf('.') + 1);
    }

    // "500 Dark Shards (Game)" -> 500
    public static int parseNumberOfShardsFromTitle(string title)
    {
        Match number = Regex.Match(title ?? string.Empty, "[0-9][0-9,.]*");
        return number.Success ? int.Parse(Regex.Replace(number.Value, "[,.]", string.Empty)) : 0;
    }
    #endregion

    #region Time
    public static long DateTimeToMillis(DateTime dateTime)
    {
        return (long)(dateTime.ToUniversalTime() - Epoch).TotalMilliseconds;
    }

    public static DateTime MillisToDateTime(long millis)
    {
        return Epoch.AddMilliseconds(millis);
    }

    public static long GetCurrentMillis()
    {
        return DateTimeToMillis(DateTime.UtcNow);
    }

    public static string GetCurrentMillisForFirebase()
    {
        return GetCurrentMillis().ToString(CultureInfo.InvariantCulture);
    }
    #endregion

    #region Settings
    public static bool getSoundSetting()
    {
        return PlayerPrefs.GetInt(SoundSettingKey, 1) == 1;
    }

    public static void setSoundSetting(bool soundOn)
    {
        PlayerPrefs.SetInt(SoundSettingKey, soundOn ? 1 : 0);
    }

    public static void SetSoundOnOrOff(bool soundOn)
    {
        AudioListener.volume = soundOn ? 1f : 0f;
    }

    public static void SetSoundOnOrOffFromSetting()
    {
        SetSoundOnOrOff(getSoundSetting());
    }

    public static bool getChatGlobalSetting()
    {
        return PlayerPrefs.GetInt(ChatGlobalSettingKey, 1) == 1;
    }

    public static void setChatGlobalSetting(bool on)
    {
        PlayerPrefs.SetInt(ChatGlobalSettingKey, on ? 1 : 0);
    }

    public static bool getChatMentionSetting()
    {
        return PlayerPrefs.GetInt(ChatMentionSettingKey, 1) == 1;
    }

    public static void setChatMentionSetting(bool on)
    {
        PlayerPrefs.SetInt(ChatMentionSettingKey, on ? 1 : 0);
    }

    public static void sendToAppPage()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    #endregion

    #region Vectors and moves
    public static Vector3 putInVectorAtX(float x, Vector3 vector)
    {
        return new Vector3(x, vector.y, vector.z);
    }

    public static Vector3 putInVectorAtY(float y, Vector3 vector)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    // Moves in time seconds, at an even pace or eased in and out; onProgress gets the share done (0..1) each frame.
    private static IEnumerator Move(Transform transform, Vector3 target, float time, bool smooth, Action<float> onProgress)
    {
        Vector3 start = transform.position;
        for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
        {
            float done = elapsed / time;
            if (onProgress != null)
            {
                onProgress(done);
            }
            transform.position = Vector3.Lerp(start, target, smooth ? Mathf.SmoothStep(0f, 1f, done) : done);
            yield return null;
        }
        transform.position = target;
        if (onProgress != null)
        {
            onProgress(1f);
        }
    }

    public static IEnumerator smoothMoveTo(Transform transform, Vector3 target, float time)
    {
        return Move(transform, target, time, true, null);
    }

    public static IEnumerator SmoothMoveToVectorRoutineNoZ(Transform transform, Vector3 target, float time, Action<float> onProgress = null)
    {
        return Move(transform, new Vector3(target.x, target.y, transform.position.z), time, true, onProgress);
    }

    public static IEnumerator MoveToVectorRoutineNoZ(Transform transform, Vector3 target, float time)
    {
        return Move(transform, new Vector3(target.x, target.y, transform.position.z), time, false, null);
    }

    public static IEnumerator MoveToVectorRoutineJustX(Transform transform, Vector3 target, float time, Action<float> onProgress)
    {
        return Move(transform, putInVectorAtX(target.x, transform.position), time, false, onProgress);
    }

    public static IEnumerator smoothRotateTo(Transform transform, Quaternion target, float time)
    {
        Quaternion start = transform.rotation;
        for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
        {
            transform.rotation = Quaternion.Slerp(start, target, Mathf.SmoothStep(0f, 1f, elapsed / time));
            yield return null;
        }
        transform.rotation = target;
    }
    #endregion
}
