/*
 * Shows a player's PvP rank, derived from the total rank by H.getRankFromTotalRank, and their gear
 * level. The win rate label is always hidden.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class PVPPlayerEntryInfo : MonoBehaviour
{
    public UILabel rank;
    public UILabel gear;
    public UILabel winrate;
	
    public void setData(PVPCharData pvpCharData)
	{
        rank.text = "PVP RANK: " + H.getRankFromTotalRank(pvpCharData.pvpRank);
        gear.text = "Gear lvl: " + pvpCharData.totalGearLevel;
        winrate.gameObject.SetActive(false);
    }
}
