using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The part of Character that the world writes into: world events, world information, places visited and
// world progress (each new one checked against the active quests), crafts and potion effects, cosmetics,
// support tier, redeemed codes, the map marker and fog, and the reset to New Game+.
public partial class Character
{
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
