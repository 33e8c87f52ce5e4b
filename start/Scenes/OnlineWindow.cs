// mainscene's online parts: the online window (OnlineManager: its inner window with the chat, PVP and dev news tabs,
// the chat rules, the name window, the player preview), the PVP result's teeth and the PVP leaderboard (PVPLeaderboardManager).
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void OnlineWindow()
	{
		var om = Host.SceneObject("OnlineManager", typeof(OnlineManager)).GetComponent<OnlineManager>();
		// The window's first child is its inner window (closed at start); the new-message mark stays outside it.
		GameObject inner = Host.Inactive(Host.Child(om, "ChatInner"));
		foreach (Transform t in om.transform.Cast<Transform>().ToArray())
			if (t.gameObject == om.newMessagesNotif) { t.SetParent(null, false); t.SetParent(om.transform, false); }
			else if (t.gameObject != inner) t.SetParent(inner.transform, false);
		om.chatInput.label = om.chatInputLabel;
		// The tabs: chat, PVP (inside or outside the arena) and dev news, each button showing its content.
		UIButton news = Widget<UIButton>(inner, "Dev News");
		GameObject newsContent = Host.Child(inner, "DevNewsContent");
		om.devNews.transform.SetParent(newsContent.transform, false);
		om.devNewsHeading.transform.SetParent(newsContent.transform, false);
		om.pvpInsideArena.transform.SetParent(om.pvpFightTabContent.transform, false);
		om.pvpOutsideArena.transform.SetParent(om.pvpFightTabContent.transform, false);
		om.tabButtons = new[] { om.chatTabButton, om.pvpTabButton, news };
		om.tabContents = new[] { om.chatTabContent, om.pvpFightTabContent, newsContent };
		for (int i = 0; i < om.tabButtons.Length; i++)
		{
			UIButton b = om.tabButtons[i]; GameObject c = om.tabContents[i];
			b.onClick.Add(new EventDelegate(() => om.onlineTabClicked(b, c)));
			if (i > 0) Host.Inactive(c);
		}
		foreach (GameObject g in new[] { om.chatMessagesTable.gameObject, om.chatInput.gameObject, om.ChatLanguageOK, om.ChatLanguageBad, om.ChatDisabled })
			g.transform.SetParent(om.chatTabContent.transform, false);
		foreach (GameObject g in new[] { om.ChatLanguageBad, om.ChatDisabled }) Host.Inactive(g);
		om.teethSymbols = Children<PVPRankTooth>(om.pvpFightTabContent, "Tooth", 5);
		foreach (UILabel l in new[] { om.PvpPlayerRankLabel, om.PvpPlayerActualRankLabel, om.PvpPlayerWinsLabel, om.PvpPlayerLossesLabel, om.PvpPlayerWinRate })
			l.transform.SetParent(om.pvpFightTabContent.transform, false);
		foreach (UILabel l in new[] { om.PvpSearchLabel, om.PvpStatusLabel, om.searchMatchButtonLabel, om.pvpOnlineCountLabel })
			l.transform.SetParent(om.pvpInsideArena.transform, false);
		Host.Inactive(om.PvpSearchLabel);
		foreach (Component c in new Component[] { om.playerPreviewNameLabel, om.skull, om.characterPreviewActivator })
			c.transform.SetParent(om.previewPlayerWindow.transform, false);
		om.mainStoryLabel.transform.SetParent(om.previewPlayerWindow.transform, false);
		// A chat row as the prefab holds it; the prefab is no part of the shown window.
		om.ChatEntryRowPrefab = Host.Child(Host.Inactive(Host.Child(om, "Prefabs")), "ChatEntryRow", typeof(ChatEntryRow));
		foreach (GameObject g in new[] { om.chatConditions, om.newMessagesNotif, om.previewPlayerWindow, om.changeNameUI.innerWindow, om.characterPreviewActivator.characterAppearanceController.gameObject })
			Host.Inactive(g);
		om.changeNameUI.transform.SetParent(om.transform, false);
		om.chatConditions.transform.SetParent(om.transform, false);
		om.changeNameUI.nameInput.gameObject.AddComponent<UIInput>().label = om.changeNameUI.nameInput;
		om.changeNameUI.nameInput.transform.SetParent(om.changeNameUI.innerWindow.transform, false);
		om.changeNameUI.windowMessage.transform.SetParent(om.changeNameUI.innerWindow.transform, false);
		om.changeNameUI.windowTitle.transform.SetParent(om.changeNameUI.innerWindow.transform, false);

		// The PVP result's teeth: the steps won inside the new rank.
		PvpResultView result = Object.FindObjectOfType<ViewManager>().pvpResultView;
		result.teethSymbols = Children<PVPRankTooth>(result.teeth, "Tooth", 5);
		result.rankWhenShowingTeeth.transform.SetParent(result.teeth.transform, false);

		var lb = Host.SceneObject("PVPLeaderboardManager", typeof(PVPLeaderboardManager)).GetComponent<PVPLeaderboardManager>();
		Host.Inactive(lb.inner);
		lb.rowsParent.transform.SetParent(lb.inner.transform, false);
		lb.pvpLeaderboardRowExample.transform.SetParent(lb.inner.transform, false);
		Host.Inactive(lb.pvpLeaderboardRowExample);
	}
}
