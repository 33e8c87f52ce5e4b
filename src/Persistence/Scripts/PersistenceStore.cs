using System;
using System.Collections.Generic;

//A shop's stock as saved
[Serializable]
public class PersistenceStore
{
	public int storeId { get; set; }

	public List<PersistenceItem> items { get; set; }

	public int lastLevelChange { get; set; }

	public int lastQuestChange { get; set; }

	public PersistenceStore()
	{
		items = new List<PersistenceItem>();
	}
}
