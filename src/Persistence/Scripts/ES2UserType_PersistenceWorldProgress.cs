using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceWorldProgress : ES2Type
{
	public ES2UserType_PersistenceWorldProgress() : base(typeof(PersistenceWorldProgress))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceWorldProgress instance = (PersistenceWorldProgress)obj;
		writer.Write(instance.Id);
		writer.Write(instance.Progress);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceWorldProgress instance = new PersistenceWorldProgress();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceWorldProgress instance = (PersistenceWorldProgress)c;
		instance.Id = reader.Read<int>();
		instance.Progress = reader.Read<int>();
	}
}
