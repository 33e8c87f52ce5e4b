using System;

//A piece of world information the character has, as saved
[Serializable]
public class PersistenceWorldInformation
{
	public int Id { get; set; }

	public PersistenceWorldInformation()
	{
	}

	public PersistenceWorldInformation(int id)
	{
		Id = id;
	}
}
