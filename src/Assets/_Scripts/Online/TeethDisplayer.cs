public static class TeethDisplayer
{
	// Shows the rank that a total rank stands for, and as filled teeth the steps won inside that rank.
	public static void SetRank(UILabel rankLabel, PVPRankTooth[] teeth, int totalRank)
	{
		int rank = H.getRankFromTotalRank(totalRank);
		int won = 0;
		while (won < teeth.Length && H.getRankFromTotalRank(totalRank + won + 1) == rank) {
			won++;
		}
		rankLabel.text = rank.ToString();
		for (int i = 0; i < teeth.Length; i++) {
			teeth[i].setFilled(i < won);
		}
	}
}
