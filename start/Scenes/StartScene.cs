// StartScene: the title screen (StartScreenController) with its windows, the four profile slots, BasicUI.
using UnityEngine;

public static partial class SceneTable
{
	[Scene("StartScene")]
	static void StartScene()
	{
		BasicUI ui = BasicUIRoot();
		ui.messageTitle.transform.SetParent(ui.messageWindow.transform, false);
		ui.messageText.transform.SetParent(ui.messageWindow.transform, false);
		var c = Host.SceneObject("StartScreenController", typeof(StartScreenController)).GetComponent<StartScreenController>();
		// The saved games panel (shown by its tween) holds the profiles grid and its slots.
		c.savedGamesTween.gameObject.name = "SavedGames";
		c.profilesGrid.transform.SetParent(c.savedGamesTween.transform, false);
		Children<GameSlotGUIElenent>(c.profilesGrid, "Slot", c.slots);
		foreach (GameObject g in new[] { c.savedGamesTween.gameObject, c.ppAndToSWindow, c.offlineModeWindow, c.cloudConnectDialogue, c.cloudDisconnectDialogue,
			c.pickLangauge, c.creditScreen, c.getNewVersion, c.getNewVersionLabelAndroid, c.getNewVersionLabeliOS, c.deleteConfirmWindow })
			Host.Inactive(g);
	}
}
