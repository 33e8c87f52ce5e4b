// mainscene's settings menu (MenuView): its music, FX and chat notification toggles and its language list call the view's
// handlers, as the scene's NGUI event delegates did, and start as the settings stand (the game's defaults: all on).
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void SettingsMenu()
	{
		MenuView m = Object.FindObjectOfType<ViewManager>().menuView;
		m.MusicToggle.onChange.Add(new EventDelegate(m.ToogleMusic));
		m.FxToogle.onChange.Add(new EventDelegate(m.ToogleFx));
		m.ChatGlobalToggle.onChange.Add(new EventDelegate(m.ToogleChatGlobalNotifs));
		m.ChatMentionToggle.onChange.Add(new EventDelegate(m.ToogleChatMentionNotifs));
		m.popUpList.onChange.Add(new EventDelegate(m.ToogleLanguage));
		m.MusicToggle.startsActive = H.getSoundSetting();
		m.FxToogle.startsActive = true;
		m.ChatGlobalToggle.startsActive = H.getChatGlobalSetting();
		m.ChatMentionToggle.startsActive = H.getChatMentionSetting();
	}
}
