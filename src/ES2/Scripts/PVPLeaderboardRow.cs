/*
 * Fills one leaderboard row. The shown rank is pvpRank divided by 5, so a pvpRank of 10 shows
 * "Rank: 2".
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class PVPLeaderboardRow : MonoBehaviour
{
	public UILabel pos;
	public UILabel plrName;
	public UILabel rank;

	public void setData(int pos, PVPCharData data)
	{
		this.pos.text = pos + ".";
		plrName.text = data.onlineName;
		rank.text = "Rank: " + data.pvpRank / 5;
	}
}
