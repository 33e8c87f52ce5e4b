using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ES2UserType_PersistenceQuest : ES2Type
{
	public ES2UserType_PersistenceQuest() : base(typeof(PersistenceQuest))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceQuest instance = (PersistenceQuest)obj;
		writer.Write(instance.QuestStatus);
		writer.Write(instance.QuestPartId);
		writer.Write(instance.Skipped);
		writer.Write(instance.Progress);
	}

	public override object Read(ES2Reader reader)
	{
		PersistenceQuest instance = new PersistenceQuest();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceQuest instance = (PersistenceQuest)c;
		instance.QuestStatus = reader.Read<int>();
		instance.QuestPartId = reader.Read<int>();
		instance.Skipped = reader.Read<bool>();
		instance.Progress = reader.Read<int>();
	}
}
