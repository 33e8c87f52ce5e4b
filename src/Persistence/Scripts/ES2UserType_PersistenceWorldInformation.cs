using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceWorldInformation : ES2Type
{
	public ES2UserType_PersistenceWorldInformation() : base(typeof(PersistenceWorldInformation))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceWorldInformation instance = (PersistenceWorldInformation)obj;
		writer.Write(instance.Id);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceWorldInformation instance = new PersistenceWorldInformation();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceWorldInformation instance = (PersistenceWorldInformation)c;
		instance.Id = reader.Read<int>();
	}
}
