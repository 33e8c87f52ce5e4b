// Stand-in for Firebase Analytics (Firebase.Analytics): events, screens and user properties are taken and recorded nowhere.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLevelEnd = "level_end";
		public const string EventLevelStart = "level_start";
		public const string EventSpendVirtualCurrency = "spend_virtual_currency";
		public const string EventTutorialBegin = "tutorial_begin";
		public const string EventTutorialComplete = "tutorial_complete";
		public const string EventUnlockAchievement = "unlock_achievement";
		public const string ParameterAchievementId = "achievement_id";
		public const string ParameterItemName = "item_name";
		public const string ParameterLevelName = "level_name";
		public const string ParameterValue = "value";
		public const string ParameterVirtualCurrencyName = "virtual_currency_name";

		public static void LogEvent(string name) { }
		public static void LogEvent(string name, string parameterName, string parameterValue) { }
		public static void LogEvent(string name, string parameterName, long parameterValue) { }
		public static void LogEvent(string name, params Parameter[] parameters) { }
		public static void SetUserProperty(string name, string property) { }
		public static void SetCurrentScreen(string screenName, string screenClass) { }
	}

	/// <summary>One named value of an event (recorded nowhere, so not kept).</summary>
	public class Parameter
	{
		public Parameter(string parameterName, string parameterValue) { }
		public Parameter(string parameterName, long parameterValue) { }
	}
}
