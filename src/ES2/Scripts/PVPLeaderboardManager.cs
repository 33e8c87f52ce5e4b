/*
 * Shows the PvP leaderboard panel. When the character is disallowed or the game is offline, it
 * shows a message and restores HUD buttons instead. Otherwise it requests data from Backend, and
 * initLeaderboards rebuilds the rows. closeClicked hides the panel and restores the HUD buttons
 * only when no other view is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPLeaderboardManager : MonoSingleton <PVPLeaderboardManager>
{
	public PVPLeaderboardRow pvpLeaderboardRowExample;

	public GameObject rowsParent;

	public GameObject inner;

	public UITable table;

	public UIScrollView scrollView;

    public void BringUpLeaderboard()
	{
		if (Character.Instance.IsDisallowed())
		{
			BasicUI.Instance.showMessage ("Connection Error", "Unable to connect.");
			// The disallowed path always re-enables the HUD buttons. The offline path does so only
			// when no view is open.
			Hud.Instance.ToogleButtons (true);
		}
		else if (H.OfflineMode) {
			BasicUI.Instance.showMessage ("Offline Mode", "You cannot access online functions in Offline Mode. Please restart the game with an internet connection to enable Online Mode.");
			if (ViewManager.Instance.ViewCount () == 0) {
				Hud.Instance.ToogleButtons (true);
			}
		} else {
			Backend.Instance.PVPGetLeaderboards (x => initLeaderboards (x));
		}
	}

    public void closeClicked()
    {
        inner.SetActive(false);

		if (ViewManager.Instance.ViewCount() == 0)
		{
			Hud.Instance.ToogleButtons(true);
		}
    }

	public void initLeaderboards(List<PVPCharData> leaderboardData)
    {
        var rows = rowsParent.GetComponentsInChildren<PVPLeaderboardRow>();
        foreach (var row in rows)
        {
            Destroy(row.gameObject);
        }
        // Positions are numbered from 1 in the order the backend returned the entries.
        int pos = 1;
        foreach (var p in leaderboardData)
        {
            // Clones the template row under rowsParent and activates the clone explicitly.
            var row = Instantiate(pvpLeaderboardRowExample.gameObject, rowsParent.transform).GetComponent<PVPLeaderboardRow>();
            row.gameObject.SetActive(true);
            row.setData(pos, p);
            pos++;
        }
        inner.SetActive(true);
        table.Reposition ();
		scrollView.ResetPosition ();
    }
}
