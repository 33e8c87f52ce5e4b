// StartScene: the title screen (StartScreenController) with its windows, the four profile slots, BasicUI.
using UnityEngine;

public static partial class SceneTable
{
	[Scene("StartScene")]
	static void StartScene()
	{
		BasicUIRoot();
		var c = Host.SceneObject("StartScreenController", typeof(StartScreenController)).GetComponent<StartScreenController>();
		c.profilesGrid.transform.SetParent(c.savedGamesTween.transform, false); // the slots are listed in the saved-games panel
		Children<GameSlotGUIElenent>(c.profilesGrid, "Slot", c.slots);
		c.deleteTextLabel.transform.SetParent(c.deleteConfirmWindow.transform, false);
		foreach (UILabel l in new[] { c.TranslationLabel, c.TranslationHeaderLabel, c.TranslationPickedAnswer, c.TranslationDefaultAnswer })
			l.transform.SetParent(c.pickLangauge.transform, false);
		foreach (GameObject g in new[] { c.savedGamesTween.gameObject, c.ppAndToSWindow, c.offlineModeWindow, c.cloudConnectDialogue, c.cloudDisconnectDialogue,
			c.pickLangauge, c.creditScreen, c.getNewVersion, c.getNewVersionLabelAndroid, c.getNewVersionLabeliOS, c.deleteConfirmWindow })
			Host.Inactive(g);
	}
}
