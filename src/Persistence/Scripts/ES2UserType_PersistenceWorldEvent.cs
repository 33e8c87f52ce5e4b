using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceWorldEvent : ES2Type
{
	public ES2UserType_PersistenceWorldEvent() : base(typeof(PersistenceWorldEvent))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceWorldEvent instance = (PersistenceWorldEvent)obj;
		writer.Write(instance.Id);
		writer.Write(instance.Status);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceWorldEvent instance = new PersistenceWorldEvent();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceWorldEvent instance = (PersistenceWorldEvent)c;
		instance.Id = reader.Read<int>();
		instance.Status = reader.Read<WorldEventStatus>();
	}
}
