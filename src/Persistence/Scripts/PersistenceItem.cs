using System;

//An item as saved: its id, inventory place and equipped slot; quality and bloodstones travel in PersistenceData's tables under Index
[Serializable]
public class PersistenceItem
{
	public int Id { get; set; }

	public int InventorySlotPlace { get; set; }

	public int equipiedSlot { get; set; }

	public int Quality { get; set; }

	public int bloodStones { get; set; }

	//Place in the saved list
	public int Index { get; set; }

	public PersistenceItem()
	{
	}

	public PersistenceItem(Item item, int slot)
	{
		Id = item.ID;
		InventorySlotPlace = item.InventorySlotPlace;
		equipiedSlot = (int)Singleton<Character>.Instance.characterEquipment.GetSlotEquipedTo(item);
		Quality = (int)item.Quality;
		bloodStones = item.BloodStones;
		Index = slot;
	}
}
