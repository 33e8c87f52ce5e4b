using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//Everything one character's save holds (ES2UserType_PersistenceData writes and reads it, one tag a field)
[Serializable]
public class PersistenceData
{
	public int Gold;
	public int Xp;
	public int LastStoreRefresh;
	public int Level = 1;
	public int Health;
	public string Name = string.Empty;
	public string MPName = string.Empty;
	public List<string> Titles = new List<string>();
	public string Title = string.Empty;
	public bool IsFemale;
	public List<PersistenceWorldEvent> worldEvents = new List<PersistenceWorldEvent>();
	public List<PersistenceWorldInformation> worldInformation = new List<PersistenceWorldInformation>();
	public byte[] fogOfWarData = Enumerable.Repeat((byte)1, 64 * 64).ToArray();
	public List<PersistenceCraft> crafts = new List<PersistenceCraft>();
	public string SkinColor = string.Empty;
	public string HairColor = string.Empty;
	public Vector2 customMarkerPosition = Vector2.zero;
	public string EyeColor = string.Empty;
	public int HairStyle;
	public int FaceComplexion;
	public int ActiveMightId;
	public int FaceEyes;
	public int FaceNose;
	public int FaceLips;
	public LineageEnum Lineage;
	public DamageType ConjureDamageType;
	public Vector2 Position;
	public Vector3 Rotation;
	public WorldPartId lastValidDeathPoint;
	public List<WorldPartId> placesVisited = new List<WorldPartId>();
	public Dictionary<int, int> skillList = new Dictionary<int, int>();
	public Dictionary<int, int> abilitiesList = new Dictionary<int, int>();
	public List<PersistenceItem> inventoryItems = new List<PersistenceItem>();
	public List<PersistenceStore> storeData = new List<PersistenceStore>();
	public List<PersistenceQuest> quests = new List<PersistenceQuest>();
	public List<PersistenceWorldProgress> worldProgress = new List<PersistenceWorldProgress>();
	public int SupportType;
	public int currentStreak;
	public bool hasKilledDailyMonster;
	public int collectRewardAt = 7;
	public string nameDailyMonster = string.Empty;
	public int dailyMonsterId;
	public int fightAreaDailyMonster;
	public int dayForBrutalMonster;
	public List<int> cosmetics = new List<int>();
	public Dictionary<int, int> equippedCosmetics = new Dictionary<int, int>();
	public bool HideHelmet;
	public int SaveCount;
	public int DarkShards;
	public int BloodStones;
	//Bloodstones and quality of inventoryItems, by PersistenceItem.Index
	public Dictionary<int, int> upgrades = new Dictionary<int, int>();
	public Dictionary<int, int> itemQualities = new Dictionary<int, int>();
	public Dictionary<int, long> finishTimePotions = new Dictionary<int, long>();
	public long StartDate;
	public List<string> redeemCodes = new List<string>();
	public int ResetCount;
}
