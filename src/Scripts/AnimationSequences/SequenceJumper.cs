/*
 * Carries the index of the next sequence to play and a history of played indexes, with duplicates
 * kept.
 */
using System.Collections.Generic;

public class SequenceJumper
{
	public int indexToJumpTo;
	public List<int> indexesPlayed = new List<int>();

	internal void AddSequencePlayed(int indexToJumpTo)
	{
		indexesPlayed.Add(indexToJumpTo);
	}
}
