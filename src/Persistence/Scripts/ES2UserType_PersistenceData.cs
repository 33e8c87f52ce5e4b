using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Linq;

public class ES2UserType_PersistenceData : ES2Type
{
	public ES2UserType_PersistenceData() : base(typeof(PersistenceData))
	{
	}

	public override void Write(object obj, ES2Writer writer)
	{
		PersistenceData instance = (PersistenceData)obj;
		
		writer.Write(instance.Gold, "Gold");
		writer.Write(instance.Xp, "Xp");
		writer.Write(instance.LastStoreRefresh, "LastStoreRefresh");
		writer.Write(instance.Level, "Level");
		writer.Write(instance.Health, "Health");
		writer.Write(instance.Name, "Name");
		writer.Write(instance.MPName, "MPName");
		writer.Write(instance.Titles, "Titles");
		writer.Write(instance.Title, "Title");
		writer.Write(instance.IsFemale, "IsFemale");
		writer.Write(instance.worldEvents, "worldEvents");
		writer.Write(instance.worldInformation, "worldInformation");
		writer.Write(instance.fogOfWarData, "fogOfWarData");
		writer.Write(instance.crafts, "crafts");
		writer.Write(instance.SkinColor, "SkinColor");
		writer.Write(instance.HairColor, "HairColor");
		writer.Write(instance.customMarkerPosition, "customMarkerPosition");
		writer.Write(instance.EyeColor, "EyeColor");
		writer.Write(instance.HairStyle, "HairStyle");
		writer.Write(instance.FaceComplexion, "FaceComplexion");
		writer.Write(instance.ActiveMightId, "ActiveMightId");
		writer.Write(instance.FaceEyes, "FaceEyes");
		writer.Write(instance.FaceNose, "FaceNose");
		writer.Write(instance.FaceLips, "FaceLips");
		writer.Write(instance.Lineage, "Lineage");
		writer.Write(instance.ConjureDamageType, "ConjureDamageType");
		writer.Write(instance.Position, "Position");
		writer.Write(instance.Rotation, "Rotation");
		writer.Write(instance.lastValidDeathPoint, "lastValidDeathPoint");
		writer.Write(instance.placesVisited, "placesVisited");
		writer.Write(instance.skillList, "skillList");
		writer.Write(instance.abilitiesList, "abilitiesList");
		writer.Write(instance.inventoryItems, "inventoryItems");
		writer.Write(instance.storeData, "storeData");
		writer.Write(instance.quests, "quests");
		writer.Write(instance.worldProgress, "worldProgress");
		writer.Write(instance.SupportType, "SupportType");
		writer.Write(instance.currentStreak, "CurrentStreak");
		writer.Write(instance.hasKilledDailyMonster, "HasKilledDailyMonster");
		writer.Write(instance.collectRewardAt, "CollectRewardAt");
		writer.Write(instance.nameDailyMonster, "NameDailyMonster");
		writer.Write(instance.dailyMonsterId, "DailyMonsterId");
		writer.Write(instance.fightAreaDailyMonster, "FightAreaDailyMonster");
		writer.Write(instance.dayForBrutalMonster, "DayForBrutalMonster");
		writer.Write(instance.cosmetics, "Cosmetics");
		writer.Write(instance.equippedCosmetics, "EquippedCosmetics");
		writer.Write(instance.HideHelmet, "HideHelmet");
		instance.SaveCount++;
		writer.Write(instance.SaveCount, "SaveCount");
		writer.Write(instance.DarkShards, "DarkShards");
		writer.Write(instance.BloodStones, "BloodStones");
		writer.Write(instance.upgrades, "BloodStonesUpgrades");
		writer.Write(instance.itemQualities, "ItemQualities");
		writer.Write(instance.finishTimePotions, "FinishTimePotions");
		writer.Write(instance.StartDate, "StartDate");
		writer.Write(instance.redeemCodes, "RedeemCodes");
		writer.Write(instance.ResetCount, "ResetCount");

	}

	public override object Read(ES2Reader reader)
	{
		PersistenceData instance = new PersistenceData();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PersistenceData instance = (PersistenceData)c;

		if (reader.TagExists("SaveCount"))
		{
			instance.SaveCount = reader.Read<int>("SaveCount");
		}
		else
		{
			instance.SaveCount = 0;
		}

		if (reader.TagExists("DarkShards"))
		{
			instance.DarkShards = reader.Read<int>("DarkShards");
		}
		else
		{
			instance.DarkShards = 0;
		}

		if (reader.TagExists("BloodStones"))
		{
			instance.BloodStones = reader.Read<int>("BloodStones");
		}
		else
		{
			instance.BloodStones = 0;
		}

		instance.Gold = reader.Read<int>("Gold");
		instance.Xp = reader.Read<int>("Xp");
		instance.Level = reader.Read<int>("Level");
		instance.LastStoreRefresh = reader.Read<int>("LastStoreRefresh");
		instance.Health = reader.Read<int>("Health");
		instance.Name = reader.Read<string>("Name");
		instance.MPName = reader.Read<string>("MPName");
		instance.Titles = reader.ReadList<string>("Titles");
		instance.Title = reader.Read<string>("Title");
		instance.IsFemale = reader.Read<bool>("IsFemale");
		instance.worldEvents = reader.ReadList<PersistenceWorldEvent>("worldEvents");
		instance.worldInformation = reader.ReadList<PersistenceWorldInformation>("worldInformation");
		if (reader.TagExists("fogOfWarData"))
		{
			instance.fogOfWarData = reader.ReadArray<byte>("fogOfWarData");
		}
		else
		{
			instance.fogOfWarData = Enumerable.Repeat((byte)1, 64*64).ToArray();
		}

		if (reader.TagExists("customMarkerPosition"))
		{
			instance.customMarkerPosition = reader.Read<Vector2>("customMarkerPosition");
		}
		else
		{
			instance.customMarkerPosition = Vector2.zero;
		}
		instance.crafts = reader.ReadList<PersistenceCraft>("crafts");
		instance.SkinColor = reader.Read<string>("SkinColor");
		instance.HairColor = reader.Read<string>("HairColor");
		instance.EyeColor = reader.Read<string>("EyeColor");
		instance.HairStyle = reader.Read<int>("HairStyle");
		instance.FaceComplexion = reader.Read<int>("FaceComplexion");
		instance.ActiveMightId = reader.Read<int>("ActiveMightId");
		instance.FaceEyes = reader.Read<int>("FaceEyes");
		instance.FaceNose = reader.Read<int>("FaceNose");
		instance.FaceLips = reader.Read<int>("FaceLips");
		instance.Lineage = reader.Read<LineageEnum>("Lineage");
		instance.ConjureDamageType = reader.Read<DamageType>("ConjureDamageType");
		instance.Position = reader.Read<Vector2>("Position");
		instance.Rotation = reader.Read<Vector3>("Rotation");
		instance.lastValidDeathPoint = reader.Read<WorldPartId>("lastValidDeathPoint");
		instance.placesVisited = reader.ReadList<WorldPartId>("placesVisited");
		instance.skillList = reader.ReadDictionary<int, int>("skillList");
		instance.abilitiesList = reader.ReadDictionary<int, int>("abilitiesList");
		instance.inventoryItems = reader.ReadList<PersistenceItem>("inventoryItems");
		instance.storeData = reader.ReadList<PersistenceStore>("storeData");
		instance.quests = reader.ReadList<PersistenceQuest>("quests");
		if (reader.TagExists("worldProgress"))
		{
			instance.worldProgress = reader.ReadList<PersistenceWorldProgress>("worldProgress");
		}
		else
		{
			instance.worldProgress = new List<PersistenceWorldProgress>();
		}
		if (reader.TagExists("SupportType"))
		{
			instance.SupportType = reader.Read<int>("SupportType");
		}
		else
		{
			instance.SupportType = 0;
		}
		
		if (reader.TagExists("CurrentStreak"))
		{
			instance.currentStreak = reader.Read<int>("CurrentStreak");
		}
		if (reader.TagExists("HasKilledDailyMonster"))
		{
			instance.hasKilledDailyMonster = reader.Read<bool>("HasKilledDailyMonster");
		}
		if (reader.TagExists("CollectRewardAt"))
		{
			instance.collectRewardAt = reader.Read<int>("CollectRewardAt");
		}

		if (reader.TagExists("NameDailyMonster"))
		{
			instance.nameDailyMonster = reader.Read<string>("NameDailyMonster");
		}
		else
		{
			instance.nameDailyMonster = string.Empty;
		}

		if (reader.TagExists("DailyMonsterId"))
		{
			instance.dailyMonsterId = reader.Read<int>("DailyMonsterId");
		}

		if (reader.TagExists("FightAreaDailyMonster"))
		{
			instance.fightAreaDailyMonster = reader.Read<int>("FightAreaDailyMonster");
		}

		if (reader.TagExists("DayForBrutalMonster"))
		{
			instance.dayForBrutalMonster = reader.Read<int>("DayForBrutalMonster");
		}

		if (reader.TagExists("Cosmetics"))
		{
			instance.cosmetics = reader.ReadList<int>("Cosmetics");
		}

		if (reader.TagExists("EquippedCosmetics"))
		{
			instance.equippedCosmetics = reader.ReadDictionary<int, int>("EquippedCosmetics");
		}
		else
		{
			instance.equippedCosmetics = new Dictionary<int, int>();
		}
		if (reader.TagExists("BloodStonesUpgrades"))
		{
			instance.upgrades = reader.ReadDictionary<int, int>("BloodStonesUpgrades");
		}
		else
		{
			instance.upgrades = new Dictionary<int, int>();
		}
		if (reader.TagExists("FinishTimePotions"))
		{
			instance.finishTimePotions = reader.ReadDictionary<int, long>("FinishTimePotions");
		}
		else
		{
			instance.finishTimePotions = new Dictionary<int, long>();
		}
		if (reader.TagExists("HideHelmet"))
		{
			instance.HideHelmet = reader.Read<bool>("HideHelmet");
		}
		else
		{
			instance.HideHelmet = false;
		}
		
		if (reader.TagExists("StartDate"))
		{
			instance.StartDate = reader.Read<long>("StartDate");
		}
		else
		{
			instance.StartDate = 0;
		}
		
		if (reader.TagExists("RedeemCodes"))
		{
			instance.redeemCodes = reader.ReadList<string>("RedeemCodes");
		}
		else
		{
			instance.redeemCodes = new List<string>();
		}
		
		if (reader.TagExists("ResetCount"))
		{
			instance.ResetCount = reader.Read<int>("ResetCount");
		}
		else
		{
			instance.ResetCount = 0;
		}
		
		if (reader.TagExists("ItemQualities"))
		{
			instance.itemQualities = reader.ReadDictionary<int, int>("ItemQualities");
		}
		else
		{
			instance.itemQualities = new Dictionary<int, int>();
		}
	}
}
