using System;
using System.Collections.Generic;
using UnityEngine;

// The language the player picked (kept in prefs) and its translations. English is the text in the code; another
// language reads Resources/Languages/<Language>, lines of "id<TAB>text[<TAB>talker name]" ("\n" for a new line).
// Where no translation ships, the text the code passes is shown.
public static class LanguageManager
{
    private const string ActiveLanguageKey = "ActiveLanguage";
    private static readonly Dictionary<int, string> texts = new Dictionary<int, string>();
    private static readonly Dictionary<int, string> talkerNames = new Dictionary<int, string>();

    static LanguageManager()
    {
        LoadActiveLanguage();
    }

    public static Language ActiveLanguage { get; private set; }

    public static void LoadActiveLanguage()
    {
        string saved = PlayerPrefs.GetString(ActiveLanguageKey, Language.English.ToString());
        Language language;
        SetActiveLanguage(Enum.TryParse(saved, out language) ? language : Language.English);
    }

    public static void SetActiveLanguage(Language language)
    {
        ActiveLanguage = language;
        PlayerPrefs.SetString(ActiveLanguageKey, language.ToString());
        texts.Clear();
        talkerNames.Clear();
        if (language == Language.English)
        {
            return;
        }
        TextAsset table = Resources.Load<TextAsset>("Languages/" + language);
        if (table == null || string.IsNullOrEmpty(table.text))
        {
            return;
        }
        foreach (string line in table.text.Split('\n'))
        {
            string[] columns = line.TrimEnd('\r').Split('\t');
            int id;
            if (columns.Length < 2 || !int.TryParse(columns[0], out id))
            {
                continue;
            }
            texts[id] = columns[1].Replace("\\n", "\n");
            if (columns.Length > 2)
            {
                talkerNames[id] = columns[2];
            }
        }
    }

    public static string GetText(int translationId, string defaultText)
    {
        string text;
        return texts.TryGetValue(translationId, out text) ? text : defaultText;
    }

    public static string GetTalkerName(int translationId, string defaultName)
    {
        string name;
        return talkerNames.TryGetValue(translationId, out name) ? name : defaultName;
    }
}
