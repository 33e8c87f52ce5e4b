using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

//What just happened in the world, handed to the active quest parts to see if one of them is done
public class QuestCheck
{
	public WorldObjectId TalkerId;
	public WorldPartId worldPartId;
	public List<ObscuredInt> MonsterKilledId = new List<ObscuredInt> ();
	public WorldEventId eventId;
	public WorldEventStatus evensStatus;
	public WorldInformationCategory Category;
}
