/*
 * Shows a reward chest for a rank-gated area and lets the player open it once per period. Init
 * hides both buttons and asks the backend for PvP character data. The reply then shows a cooldown,
 * a rank requirement or the open button, and only the last case sets canOpen, which OpenChest
 * checks before opening the chest and closing every view.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChestView : View
{
    public UILabel chestText;
    public UILabel canOpenText;
    public UILabel chestName;
    public UIButton openButton;
    public UIButton disabledButton;
    private ChestArea chestArea;
    private ObscuredBool canOpen;

    public override void Init(object data, object secondaryData = null)
    {
        chestArea = data as ChestArea;
        canOpen = false;

        chestText.text = string.Empty;
        canOpenText.text = string.Empty;
        chestName.text = chestArea.areaName;
        openButton.gameObject.SetActive(false);
        disabledButton.gameObject.SetActive(false);

        // The reply arrives in a callback, so until then both buttons stay hidden and canOpen
        // stays false. Missing PvP data is shown the same way as an unmet rank.
        Backend.Instance.PVPGetCharData((pvpCharData) =>
        {
            if (pvpCharData == null)
            {
                openButton.gameObject.SetActive(false);
                disabledButton.gameObject.SetActive(true);
                chestText.text = "Rank " + chestArea.rankLevelRequired + " required";
                return;
            }

            int myRank = H.getRankFromTotalRank(pvpCharData.pvpRank);

            // The period check comes first, so a chest already opened this period shows its reset
            // time even to a player of sufficient rank.
            if (chestArea.hasOpenedThisPeriod())
            {
                openButton.gameObject.SetActive(false);
                disabledButton.gameObject.SetActive(true);

                chestText.text = chestArea.hoursUntilCanOpenAgain() + " hours until chest reset!";
            }
            else if (myRank > chestArea.rankLevelRequired)
            {
                // A larger rank number fails the requirement: with rankLevelRequired 5, rank 3 may
                // open the chest and rank 7 may not.
                openButton.gameObject.SetActive(false);
                disabledButton.gameObject.SetActive(true);
                chestText.text = "Rank " + chestArea.rankLevelRequired + " required";
            }
            else
            {
                openButton.gameObject.SetActive(true);
                canOpenText.text = "Claim your reward!";
                disabledButton.gameObject.SetActive(false);
                canOpen = true;
            }
        });
    }

    public void OpenChest()
    {
        // Taps before the backend reply, or while the chest is locked, do nothing.
        if (!canOpen)
            return;

        chestArea.openChest();

        MonoSingleton<ViewManager>.Instance.HideAllViews();
    }

    public override void Close()
    {
        base.Close();
    }
}
