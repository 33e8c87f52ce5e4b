using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The player's vampire (Singleton<Character>), or an opponent built from its PVP json: identity and looks,
// level and xp, money, health, the fight stats that its equipment, skills and abilities make, and the world
// state it carries: world events and world information (each new one checked against the active quests),
// places visited and world progress, crafts and potion effects, cosmetics, support tier, redeemed codes, the map
// marker and fog, and the reset to New Game+.
[Serializable]
public class Character : Singleton<Character>
{
	const int MediumLoadDodgePenalty = 5;
	const int HeavyLoadDodgePenalty = 10;
	const int OverwhelmedLoadDodgePenalty = 20;

	public ObscuredString Name = string.Empty;
	public string MPName = string.Empty;
	public string Title = string.Empty;
	public List<string> Titles = new List<string>();
	public bool IsFemale;
	public LineageEnum Lineage;
	public string SkinColor = string.Empty;
	public string HairColor = string.Empty;
	public string EyeColor = string.Empty;
	public int HairStyle;
	public int FaceComplexion;
	public int FaceEyes;
	public int FaceNose;
	public int FaceLips;
	public bool HideHelmet;
	public Color? tmpPreviewColor;

	public ObscuredInt Level = 1;
	public ObscuredInt Xp;
	public ObscuredInt Gold;
	public ObscuredInt DarkShards;
	public ObscuredInt BloodStones;
	public ObscuredInt Health;
	public ObscuredInt ResetCount;
	public ObscuredInt ActiveMightId;
	public DamageType ConjureDamageType = DamageType.Dark;
	public long StartDate;

	public CharacterEquipment characterEquipment = new CharacterEquipment();
	public SkillManager skillManager = new SkillManager();
	public AbilityManager abilityManager = new AbilityManager();
	public BrutalStatus brutalStatus = new BrutalStatus { CollectRewardAt = 7 }; // the chest after a week's streak, as a new save starts it

	public Character()
	{
		skillManager.InitSkills();
		abilityManager.InitAbilites();
	}

	// An opponent (or a previewed player) as its PVP json describes it.
	public Character(PVPCharJsonData data) : this()
	{
		Level = data.level;
		Xp = CharacterXpHandler.GetXpRequiredToReachLevel(data.level);
		Gold = data.gold;
		DarkShards = data.shards;
		Name = data.characterName;
		MPName = data.onlineName;
		Title = data.title;
		IsFemale = data.isFemale;
		SkinColor = data.skinColor;
		HairColor = data.hairColor;
		EyeColor = data.eyeColor;
		HairStyle = data.hairStyle;
		HideHelmet = data.hideHelmet;
		FaceComplexion = data.faceComplexion;
		FaceEyes = data.faceEyes;
		FaceNose = data.faceNose;
		FaceLips = data.faceLips;
		Lineage = (LineageEnum)data.lineage;
		ConjureDamageType = (DamageType)data.conjureDamageType;
		ResetCount = data.resetCount;
		DateTime start;
		if (DateTime.TryParseExact(data.startDate, "MM/dd/yyyy H:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out start))
		{
			StartDate = H.DateTimeToMillis(start);
		}
		redeemCodes = (data.redeemCodes ?? new List<string>()).Select(x => (ObscuredString)x).ToList();
		skillManager.LoadSkills(data.skillList ?? new Dictionary<int, int>());
		abilityManager.LoadAbilities(data.abilitiesList ?? new Dictionary<int, int>());
		foreach (KeyValuePair<int, int> equipped in data.equippedItems ?? new Dictionary<int, int>())
		{
			Item item = Singleton<ItemRepository>.Instance.GetItem(equipped.Value);
			if (item == null)
			{
				continue;
			}
			int bloodStones = 0, quality = 0;
			data.upgradedItems?.TryGetValue(equipped.Key, out bloodStones);
			data.qualityItems?.TryGetValue(equipped.Key, out quality);
			item.SetItemUpgrades(bloodStones, (ItemQuality)quality);
			characterEquipment.EquipItem(item, (ItemSlotType)equipped.Key);
		}
		characterEquipment.LoadEquippedCosmetics(data.equippedCosmetics ?? new Dictionary<int, int>());
		setHealthToMax();
	}

	public void SetName(string name)
	{
		Name = name;
	}

	public void SetLevel(int level)
	{
		Level = level;
		Xp = CharacterXpHandler.GetXpRequiredToReachLevel(level);
	}

	public bool CapLevel()
	{
		return Level >= GameConstants.LevelCap;
	}

	// Xp that reaches the next levels raises the level; each level adds its health. The victory screen shows
	// the level-ups and adds that health itself (fromVictoryScreen); elsewhere the HUD announces them.
	public void AddXP(int xp, bool fromVictoryScreen = false)
	{
		if (CapLevel() && xp > 0)
		{
			return;
		}
		Xp = Xp + xp;
		while (!CapLevel() && Xp >= CharacterXpHandler.GetXpRequiredToReachLevel(Level + 1))
		{
			Level = Level + 1;
			if (fromVictoryScreen)
			{
				continue;
			}
			AddHealth(GameConstants.HealthIncreasePerLevel);
			MonoSingleton<HUDMessageQueue>.Instance.AddMessage("Level Up!\nLevel " + Level, HudMessageType.LevelUp);
			Ability ability = abilityManager.GetAbilityUnlockedByLevel(Level);
			if (ability != null)
			{
				MonoSingleton<HUDMessageQueue>.Instance.AddMessage("New Ability!\n" + ability.Name, HudMessageType.NewAbility);
			}
		}
		Hud hud = LiveHud();
		if (hud != null)
		{
			hud.SetXpBarHud();
			hud.SetHPLabel();
		}
	}

	public void AddGold(int amount, bool updateUI = true)
	{
		Gold = Gold + amount;
		CheatDetecter.IncreaseCheck();
		if (updateUI && LiveHud() != null)
		{
			LiveHud().SetCoinAmount();
		}
	}

	public void RemoveGold(int amount)
	{
		AddGold(-amount);
	}

	public bool CanAfford(int cost)
	{
		return Gold >= cost;
	}

	public void AddDarkShards(int amount, bool updateUI = true)
	{
		DarkShards = DarkShards + amount;
		if (updateUI && LiveHud() != null)
		{
			LiveHud().SetShardsAmount();
		}
	}

	public void RemoveDarkShards(int amount)
	{
		AddDarkShards(-amount);
	}

	public bool CanAffordDarkShards(int cost)
	{
		return DarkShards >= cost;
	}

	public void AddBloodStones(int amount)
	{
		BloodStones = BloodStones + amount;
	}

	public void UseBloodStone(int amount)
	{
		BloodStones = Mathf.Max(0, BloodStones - amount);
	}

	// Not capped: the victory screen adds a level's health just before AddXP raises the max health with the level.
	public void AddHealth(int amount)
	{
		Health = Mathf.Max(0, Health + amount);
	}

	public void SetHealthTo(int health)
	{
		Health = Mathf.Clamp(health, 0, MaxHealth);
	}

	public void setHealthToMax()
	{
		Health = MaxHealth;
	}

	// Skill points and the points of the non-might abilities come back to be spent again.
	public void Repecce()
	{
		foreach (Skill skill in skillManager.GetSkills())
		{
			skill.Points = 0;
		}
		foreach (AbilityType type in new[] { AbilityType.Control, AbilityType.Instinct })
		{
			foreach (Ability ability in abilityManager.GetAbilities(type))
			{
				ability.Points = 0;
			}
		}
		SetHealthTo(Health);
		CraftingManager crafting = UnityEngine.Object.FindObjectOfType<CraftingManager>();
		if (crafting != null)
		{
			crafting.ActivateThirdPotionSlot();
		}
	}

	public bool IsMightActive(AbilityId id)
	{
		return ActiveMightId == (int)id || characterEquipment.HasCosmeticWithBonus(id);
	}

	public bool IsDisallowed()
	{
		return GameSettings.get().disallowFlagged && ObscuredPrefs.GetBool("IsDisallowed", false);
	}

	public Color GetSkinColor()
	{
		return HexColor(SkinColor, Color.white);
	}

	public Color GetEyeColor()
	{
		return HexColor(EyeColor, Color.white);
	}

	public Color GetHairColor()
	{
		return CosmeticColor(CosmeticType.HairStyle) ?? HexColor(HairColor, Color.white);
	}

	public Color GetBeardColor()
	{
		return CosmeticColor(CosmeticType.Beard) ?? GetHairColor();
	}

	public Color GetTattooColor()
	{
		return CosmeticColor(CosmeticType.FaceTattoos) ?? Color.white;
	}

	// The colour being previewed, else that of the equipped cosmetic of this type.
	Color? CosmeticColor(CosmeticType type)
	{
		if (tmpPreviewColor != null)
		{
			return tmpPreviewColor;
		}
		CosmeticItem cosmetic = characterEquipment.GetEquipedCosmeticItem(type);
		return cosmetic != null ? cosmetic.ItemColor : null;
	}

	static Color HexColor(string hex, Color fallback)
	{
		return string.IsNullOrEmpty(hex) ? fallback : H.hexStringToColor(hex);
	}

	static Hud LiveHud()
	{
		return UnityEngine.Object.FindObjectOfType<Hud>();
	}

	#region Stats from equipment, skills and abilities

	float Bonus(ItemBonusType type)
	{
		return characterEquipment.GetAllEquippedItemBonuses().Where(x => x.itemBonusType == type).Sum(x => x.GetBonusValue());
	}

	float Skill(SkillId id)
	{
		return skillManager.GetSkillModifer(id);
	}

	bool HasShield()
	{
		return new[] { ItemSlotType.HandLeft, ItemSlotType.HandRight }.Any(slot =>
		{
			HandHeld handHeld = characterEquipment.GetEquipedItem(slot) as HandHeld;
			return handHeld != null && handHeld.weaponType == WeaponType.Shield;
		});
	}

	public int MaxHealth
	{
		get
		{
			float skills = Skill(SkillId.LesserHealth) + Skill(SkillId.MinorHealth) + Skill(SkillId.MajorHealth) + Skill(SkillId.GreaterHelath);
			return GameConstants.MaxHealth + (Level - 1) * GameConstants.HealthIncreasePerLevel + Mathf.RoundToInt(Bonus(ItemBonusType.MaxHealth) + skills)
				+ GameConstants.GetQualityHpBonus(characterEquipment);
		}
	}

	public int Resiliance
	{
		get { return GameConstants.Resiliance; }
	}

	public int ArmorPoints
	{
		get { return Mathf.RoundToInt(characterEquipment.GetTotalArmorPoints() * (1f + Skill(SkillId.ArcaneArmor) / 100f)); }
	}

	public int ResistancePoints(DamageType damageType)
	{
		return characterEquipment.GetTotalResistancePoints(damageType);
	}

	public string ResistancePercentageFormatted(DamageType damageType)
	{
		return characterEquipment.GetTotalResistancePercentage(this, damageType).ToString("0.#");
	}

	public int FocusMax
	{
		get { return GameConstants.MaxFocus + Mathf.RoundToInt(Bonus(ItemBonusType.MaxFocus) + Skill(SkillId.MaxFocus)); }
	}

	public int FocusRegen
	{
		get
		{
			int regen = GameConstants.FocusRegen + Mathf.RoundToInt(Bonus(ItemBonusType.FocusRegen) + Skill(SkillId.FocusRegen));
			return EquipLoad == EquipLoad.Overwhelmed ? regen / 2 : regen;
		}
	}

	public int StartingFocus
	{
		get { return GameConstants.StartingFocus + Mathf.RoundToInt(Skill(SkillId.FocusedMind)); }
	}

	public int StaminaMax
	{
		get { return GameConstants.MaxStamina + Mathf.RoundToInt(Bonus(ItemBonusType.MaxStamina)); }
	}

	public int StaminaRegen
	{
		get { return GameConstants.StaminaRegen + Mathf.RoundToInt(Bonus(ItemBonusType.StaminaRegen)); }
	}

	public int StartingStamina
	{
		get { return GameConstants.StartingStamina; }
	}

	public float CriticalChance
	{
		get { return GameConstants.BaseCritChance + Bonus(ItemBonusType.CriticalChance) + Skill(SkillId.PreciseHitter); }
	}

	public int CriticalHitDamage
	{
		get { return GameConstants.CritDamageBonus + Mathf.RoundToInt(Bonus(ItemBonusType.CriticalHitDamage) + Skill(SkillId.HardPreciseHitter)); }
	}

	public float DodgeChance
	{
		get
		{
			float dodge = GameConstants.DodgeChance + Bonus(ItemBonusType.DodgeChance) + Skill(SkillId.LesserDodge) + Skill(SkillId.GreaterDodge);
			return Mathf.Max(0f, dodge - DodgeChancePenalty);
		}
	}

	public int DodgeChancePenalty
	{
		get
		{
			switch (EquipLoad)
			{
				case EquipLoad.Medium: return MediumLoadDodgePenalty;
				case EquipLoad.Heavy: return HeavyLoadDodgePenalty;
				case EquipLoad.Overwhelmed: return OverwhelmedLoadDodgePenalty;
				default: return 0;
			}
		}
	}

	public float BlockChance
	{
		get { return HasShield() ? Bonus(ItemBonusType.BlockChance) + Skill(SkillId.ShieldMastery) : 0f; }
	}

	public int BlockChanceRanged
	{
		get { return HasShield() ? Mathf.RoundToInt(Skill(SkillId.RangedDefender)) : 0; }
	}

	public int CounterAttackChance
	{
		get { return HasShield() ? Mathf.RoundToInt(Skill(SkillId.Opportunist)) : 0; }
	}

	public float BluntDamageBonus
	{
		get { return Bonus(ItemBonusType.BluntDamage) + Skill(SkillId.BluntExpert); }
	}

	public float PiercingDamageBonus
	{
		get { return Bonus(ItemBonusType.PiercingDamage) + Skill(SkillId.PiercingExpert); }
	}

	public float SlashingDamageBonus
	{
		get { return Bonus(ItemBonusType.SlashinDamage) + Skill(SkillId.SlashExpert); }
	}

	public float WeaponDamageBonus
	{
		get { return Bonus(ItemBonusType.WeaponDamage) + GameConstants.GetQualityWeaponBonus(characterEquipment); }
	}

	public float SpellDamageBonus
	{
		get { return Bonus(ItemBonusType.SpellDamage) + Skill(SkillId.ArcaneDamage); }
	}

	public int CalculateDamageWithSpellBonus(int damage)
	{
		return Mathf.RoundToInt(damage * (1f + SpellDamageBonus / 100f));
	}

	public float CurrentEquipmentWeight
	{
		get { return characterEquipment.GetEquippedGearWeight(); }
	}

	public float MaxEquipmentWeight
	{
		get { return GameConstants.MaxWeight + Bonus(ItemBonusType.EquipmentMaxWeight) + Skill(SkillId.StrongBack); }
	}

	// Percent of the max equipment weight carried.
	public float GetEquipLoadFraction()
	{
		return CurrentEquipmentWeight / MaxEquipmentWeight * 100f;
	}

	public EquipLoad EquipLoad
	{
		get
		{
			float load = CurrentEquipmentWeight / MaxEquipmentWeight;
			if (load <= GameConstants.EquipLoadLight) return EquipLoad.Light;
			if (load <= GameConstants.EquipLoadMedium) return EquipLoad.Medium;
			if (load <= GameConstants.EquipLoadHeavy) return EquipLoad.Heavy;
			return EquipLoad.Overwhelmed;
		}
	}

	// Multiplier of the gold that enemies drop.
	public float GoldBonus()
	{
		return 1f + (Bonus(ItemBonusType.GoldDrop) + Skill(SkillId.GoldFever)) / 100f;
	}

	// Multiplier of the xp from an enemy of this kind.
	public float XpBonus(CreatureType creatureType)
	{
		ItemBonusType hunter = creatureType == CreatureType.BEAST ? ItemBonusType.BeastHunter
			: creatureType == CreatureType.SPECTRAL ? ItemBonusType.SpectralHunter : ItemBonusType.HumanoidHunter;
		return 1f + (Bonus(hunter) + Skill(SkillId.ExperienceFever)) / 100f;
	}

	// Percent more items dropped.
	public float ItemDropRateBonus()
	{
		return Bonus(ItemBonusType.ItemDropRate);
	}

	#endregion

	const int EncounterPotionMinutes = 15;
	// Share of max health a small health potion gives back; medium and big heal in the ratio of their prices
	// (GameConstants.GetDynamicItemCost: x1.3 and x2).
	const float SmallPotionHeal = 0.3f;

	public List<WorldEvent> worldEvents = new List<WorldEvent>();
	public List<WorldInformation> worldInformation = new List<WorldInformation>();
	public List<WorldPartId> placesVisited = new List<WorldPartId>();
	public List<WorldProgress> worldProgress = new List<WorldProgress>();
	public List<Craft> crafts = new List<Craft>();
	public List<ObscuredInt> cosmetics = new List<ObscuredInt>();
	public List<ObscuredString> redeemCodes = new List<ObscuredString>();
	public SupportType supportType;
	public Vector2 customMarkerPosition = Vector2.zero;
	public byte[] fogOfWarData = Enumerable.Repeat((byte)1, 64 * 64).ToArray();
	public WorldPartId lastValidDeathPlace = WorldPartId.Vampire;

	#region World events

	// A new event, or a new status of one the character has; the world and the quests hear of it.
	public void AddEvent(WorldEvent worldEvent)
	{
		WorldEvent existing = worldEvents.FirstOrDefault(x => x.Id == worldEvent.Id);
		if (existing != null)
		{
			existing.Status = worldEvent.Status;
		}
		else
		{
			worldEvents.Add(worldEvent);
		}
		MessageHub.Publish(new TinyNewWorldEventMessage(worldEvent));
		QuestCheck check = new QuestCheck();
		check.eventId = (WorldEventId)(int)worldEvent.Id;
		check.evensStatus = worldEvent.Status;
		Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(check);
	}

	public bool HasWorldEvent(WorldEventId id)
	{
		return worldEvents.Any(x => x.Id == (int)id);
	}

	public WorldEventStatus GetWorldEventStatus(WorldEventId id)
	{
		WorldEvent worldEvent = worldEvents.FirstOrDefault(x => x.Id == (int)id);
		return worldEvent != null ? worldEvent.Status : WorldEventStatus.None;
	}

	#endregion

	#region World information, places and progress

	public void AddWorldInformation(WorldInformation information)
	{
		if (information == null || HasWorldInformation(information.Id))
		{
			return;
		}
		worldInformation.Add(information);
		QuestCheck check = new QuestCheck();
		check.Category = information.Category;
		Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(check);
	}

	public void RemoveWorldInformation(WorldInformation information)
	{
		RemoveWorldInformation((int)information.Id);
	}

	public void RemoveWorldInformation(int id)
	{
		worldInformation.RemoveAll(x => x.Id == id);
	}

	public bool HasWorldInformation(int id)
	{
		return worldInformation.Any(x => x.Id == id);
	}

	public List<WorldInformation> GetWorldInformation(WorldInformationCategory category)
	{
		return worldInformation.Where(x => x.Category == category).ToList();
	}

	public void AddPlaceVisited(WorldPartId place)
	{
		if (!placesVisited.Contains(place))
		{
			placesVisited.Add(place);
		}
	}

	public bool HaveVisitedPlace(WorldPartId place)
	{
		return placesVisited.Contains(place);
	}

	public bool HaveVisitedAnyOfPlaces(IEnumerable<WorldPartId> places)
	{
		return places.Any(placesVisited.Contains);
	}

	public int GetWorldProgress(WorldProgressId id)
	{
		WorldProgress progress = worldProgress.FirstOrDefault(x => x.Id == (int)id);
		return progress != null ? (int)progress.Progress : 0;
	}

	public void UpdateWorldProgress(WorldProgressId id, int amount)
	{
		WorldProgress progress = worldProgress.FirstOrDefault(x => x.Id == (int)id);
		if (progress == null)
		{
			progress = new WorldProgress { Id = (int)id, Progress = 0 };
			worldProgress.Add(progress);
		}
		progress.Progress = progress.Progress + amount;
	}

	#endregion

	#region Crafts and potions

	public List<Craft> GetCrafts()
	{
		return crafts;
	}

	// The craft brewing in crafting slot index.
	public Craft GetCraft(int index)
	{
		return crafts.FirstOrDefault(x => x.Index == index);
	}

	public void AddCraft(Craft craft)
	{
		crafts.Add(craft);
	}

	public void RemoveCraft(Craft craft)
	{
		crafts.Remove(craft);
	}

	// An effect (a drunk potion, an ad reward) that lasts for the given minutes; the HUD shows it.
	public void AddActivatedCraft(int itemId, int minutes)
	{
		Craft craft = new Craft { ItemId = itemId, Index = -1, FinishTime = DateTime.UtcNow.AddMinutes(minutes).Ticks };
		crafts.Add(craft);
		Hud hud = LiveHud();
		if (hud != null)
		{
			hud.AddActiveCraft(craft);
		}
	}

	public bool HasPotionEffect(int itemId)
	{
		long now = DateTime.UtcNow.Ticks;
		return crafts.Any(x => x.IsInEffect() && x.ItemId == itemId && x.FinishTime > now);
	}

	public bool CanUseFastTravelPotion()
	{
		return Singleton<QuestManager>.Instance.IsQuestPartFinished(121)
			|| HaveVisitedAnyOfPlaces(new[] { WorldPartId.Avan, WorldPartId.Kamengrad, WorldPartId.Easthaven, WorldPartId.NiwokeeSwampVillage });
	}

	// Drinks a potion from a usable-item slot (usableItemIndex), from a finished craft (presentation, which its
	// caller clears) or from the inventory. A travel potion opens the travel map, which uses it up on departure.
	public void DrinkPotion(UsableItem item, CraftPresentation presentation, int? usableItemIndex = null)
	{
		if (item == null)
		{
			return;
		}
		if (item.ID == GameConstants.TravelPotionId)
		{
			MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Travel, usableItemIndex.HasValue ? (object)usableItemIndex.Value : presentation);
			return;
		}
		if (item.ID == GameConstants.IncreaseEncounterPotionId)
		{
			AddActivatedCraft(item.ID, EncounterPotionMinutes);
		}
		else if (item.ID == GameConstants.SmallHealthPotionId || item.ID == GameConstants.MediumHeallthPotionId || item.ID == GameConstants.BigHealthPotionId)
		{
			float heal = SmallPotionHeal * (item.ID == GameConstants.BigHealthPotionId ? 2f : item.ID == GameConstants.MediumHeallthPotionId ? 1.3f : 1f);
			SetHealthTo(Health + Mathf.RoundToInt(MaxHealth * heal));
		}
		if (usableItemIndex.HasValue)
		{
			Singleton<CharacterInventory>.Instance.RemoveFromUsableItemSlot(usableItemIndex.Value);
		}
		else if (presentation == null)
		{
			Singleton<CharacterInventory>.Instance.RemoveItem(item);
		}
	}

	#endregion

	#region Cosmetics, support, redeem codes

	public bool HasCosmetic(int id)
	{
		return cosmetics.Any(x => x == id);
	}

	public void AddCosmetic(int id)
	{
		if (!HasCosmetic(id))
		{
			cosmetics.Add(id);
		}
	}

	public List<ObscuredInt> GetOwnedCosmetics()
	{
		return cosmetics;
	}

	public SupportType GetSupportType()
	{
		return supportType;
	}

	public void SetSupporter(SupportType type)
	{
		supportType = type;
	}

	public List<string> getRedeemCodesList()
	{
		return redeemCodes.Select(x => (string)x).ToList();
	}

	#endregion

	// New Game+: one more reset; the story starts over (quests, events, places, the world information that
	// resets) while level, items, skills, abilities, money and cosmetics stay.
	public void ResetCharacter()
	{
		ResetCount = ResetCount + 1;
		worldEvents.Clear();
		placesVisited.Clear();
		worldInformation.RemoveAll(x => MonoSingleton<ResetManager>.Instance.ShouldCategoryReset(x.Category));
		Singleton<QuestManager>.Instance.ResetQuestProgress();
		lastValidDeathPlace = WorldPartId.Vampire;
		customMarkerPosition = Vector2.zero;
		setHealthToMax();
	}
}
