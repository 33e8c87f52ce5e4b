using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceItem : ES2Type
{
	public ES2UserType_PersistenceItem() : base(typeof(PersistenceItem))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceItem instance = (PersistenceItem)obj;
		writer.Write(instance.Id);
		writer.Write(instance.InventorySlotPlace);
		writer.Write(instance.equipiedSlot);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceItem instance = new PersistenceItem();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceItem instance = (PersistenceItem)c;
		instance.Id = reader.Read<int>();
		instance.InventorySlotPlace = reader.Read<int>();
		instance.equipiedSlot = reader.Read<int>();
	}
}
