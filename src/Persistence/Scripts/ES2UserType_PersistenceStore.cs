using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceStore : ES2Type
{
	public ES2UserType_PersistenceStore() : base(typeof(PersistenceStore))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceStore instance = (PersistenceStore)obj;
		writer.Write(instance.storeId);
		writer.Write(instance.items);
		writer.Write(instance.lastLevelChange);
		writer.Write(instance.lastQuestChange);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceStore instance = new PersistenceStore();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceStore instance = (PersistenceStore)c;
		instance.storeId = reader.Read<int>();
		instance.items = reader.ReadList<PersistenceItem>();
		instance.lastLevelChange = reader.Read<int>();
		instance.lastQuestChange = reader.Read<int>();
	}
}
