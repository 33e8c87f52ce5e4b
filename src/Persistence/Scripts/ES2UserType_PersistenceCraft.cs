using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceCraft : ES2Type
{
	public ES2UserType_PersistenceCraft() : base(typeof(PersistenceCraft))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceCraft instance = (PersistenceCraft)obj;
		writer.Write(instance.FinishTime);
		writer.Write(instance.ItemId);
		writer.Write(instance.Index);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceCraft instance = new PersistenceCraft();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceCraft instance = (PersistenceCraft)c;
		instance.FinishTime = reader.Read<long>();
		instance.ItemId = reader.Read<int>();
		instance.Index = reader.Read<int>();
	}
}
