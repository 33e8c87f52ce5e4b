using System;

//A world event the character has, as saved
[Serializable]
public class PersistenceWorldEvent
{
	public int Id { get; set; }

	public WorldEventStatus Status { get; set; }

	public PersistenceWorldEvent()
	{
	}

	public PersistenceWorldEvent(int id, WorldEventStatus status)
	{
		Id = id;
		Status = status;
	}
}
