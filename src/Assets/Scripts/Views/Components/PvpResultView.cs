/*
 * Fills the PvP result screen from the PVPMatch singleton when Init runs. It shows victory or
 * defeat and the change in total rank as a signed number. It then shows either the new rank, or a
 * tooth display when the rank value from H.getRankFromTotalRank did not change.
 */
using UnityEngine;

public class PvpResultView : View {

	public UILabel newTeeth;
    public UILabel result;
    public UILabel newRank;
    public GameObject newRankHeader;
    public GameObject teeth;
    public GameObject noRankChangeText;

    public UILabel rankWhenShowingTeeth;
    public PVPRankTooth[] teethSymbols;

    public override void Init(object data, object secondaryData = null)
    {
        int oldRank = H.getRankFromTotalRank((int)Singleton<PVPMatch>.Instance.startingRank);
        int newRankInt = H.getRankFromTotalRank((int)Singleton<PVPMatch>.Instance.matchCompletedRank);
        // Start minus completed total rank; for example, 120 then 115 gives 5, shown as "+5". A
        // negative result already carries its minus sign.
        int diffRank = (int)Singleton<PVPMatch>.Instance.startingRank - (int)Singleton<PVPMatch>.Instance.matchCompletedRank;

        noRankChangeText.SetActive(false);
        if (Singleton<PVPMatch>.Instance.playerWon)
        {
            result.text = "Victory!";
        }
        else
        {
            result.text = "Defeat";
        }
        if (diffRank > 0)
        {
            newTeeth.text = "+" + diffRank;
        }
        else
        {
            newTeeth.text = diffRank.ToString();
            // With no change, the extra text is shown and the label reads "+0" after a win or "-0"
            // after a loss.
            if (diffRank == 0 && Singleton<PVPMatch>.Instance.playerWon)
            {
                noRankChangeText.SetActive(true);
                newTeeth.text = "+" + diffRank;
            }
            else
            if (diffRank == 0 && !Singleton<PVPMatch>.Instance.playerWon)
            {
                noRankChangeText.SetActive(true);
                newTeeth.text = "-" + diffRank;
            }
        }

        // When the rank value is the same, the teeth for the completed total rank are shown and
        // the new-rank header is hidden; otherwise the new rank number is shown.
        if (oldRank == newRankInt)
        {
            newRankHeader.gameObject.SetActive(false);
            teeth.SetActive(true);
            TeethDisplayer.SetRank(rankWhenShowingTeeth, teethSymbols, (int)Singleton<PVPMatch>.Instance.matchCompletedRank);
        }
        else
        {
            newRankHeader.gameObject.SetActive(true);
            teeth.SetActive(false);
            newRank.text = newRankInt.ToString();
        }
    }
    public override void Close()
    {
        base.Close();
    }

}
