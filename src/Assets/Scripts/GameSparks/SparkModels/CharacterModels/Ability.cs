/*
 * Models one character ability: its display name and description, its level or world-event
 * requirement, its invested points, and a value that grows with points. GetBaseValue1 does the
 * value calculation, and its one-argument form adds points granted by equipped item bonuses
 * through PointsFromEquipment. GetDescription formats the translated description text with values
 * from it. Bite is special-cased throughout: it shows as "?" and is gated by the TurnedIntoVampire
 * world event instead of by level. Name, Upgrade and GetDescription read the Character singleton
 * rather than a passed character.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Linq;
using UnityEngine;

public class Ability
{
	string _name;
	public AbilityId Id { get; set; }

	public string Name
	{
		get
		{
			// Bite stays unnamed while it has no points, unless the character has already turned
			// into a vampire.
			if (Id == AbilityId.Bite && Points == 0
				&& !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
			{
				return "?";
			}
			return LanguageManager.GetText(TranslationId, _name);
		}
		set {
			_name = value;
		}
	}
	public int TranslationId { get; set; }

	public AbilityType Type { get; set; }
	public string Description { get; set; }
	public int TranslationIdDescription { get; set; }

	public ObscuredInt LevelRequirement { get; set; }
	public ObscuredInt Points { get; set; }

	public ObscuredInt Modifier { get; set; }
	public ObscuredInt FocusCost { get; set; }

	public DamageType DamageType { get; set; }

	public ObscuredInt BaseValue1 { get; set; }
	public ObscuredInt BaseValue2 { get; set; }

	public string SpriteName { get; set; }


	/// <summary>
	/// Optional override for the value calculation; when set, GetBaseValue1 returns its result
	/// instead of the linear formula.
	/// </summary>
	public Func<Ability, int, Character, ObscuredInt> getValue1Del;

	public Ability(AbilityId id, string name, string spriteName, AbilityType type, string description, int focusCost, DamageType damageType, int baseDamage, int modifier, int translationId, int translationIdDescprition)
	{
		Id = id;
		_name = name;
		Type = type;
		Description = description;
		Modifier = modifier;
		FocusCost = focusCost;
		DamageType = damageType;
		BaseValue1 = baseDamage;
		SpriteName = spriteName;
		TranslationId = translationId;
		TranslationIdDescription = translationIdDescprition;
	}

	public string GetTranslatedDescription()
	{
		return LanguageManager.GetText(TranslationIdDescription, Description);
	}

	public int GetBaseValue1(int pointsToCalc, Character character)
	{
		if (getValue1Del != null)
		{
			return getValue1Del(this, pointsToCalc, character);
		}
		// Linear scaling: with BaseValue1 10, Modifier 5 and 3 points the value is 10 + 3 * 5 =
		// 25.
		return BaseValue1 + pointsToCalc * Modifier;
	}

	public int GetBaseValue1(Character character)
	{
		// Adds equipment points to invested points, so a mastery bonus of 2 on top of 3 points
		// gives the value for 5 points.
		return GetBaseValue1(Points + PointsFromEquipment(character), character);
	}

	public bool IsRequirmentFullfilled(Character character)
	{
		// Bite ignores LevelRequirement entirely.
		if (Id == AbilityId.Bite)
		{
			return character.HasWorldEvent(WorldEventId.TurnedIntoVampire);
		}
		return character.Level >= LevelRequirement;
	}

	public int PointsFromEquipment(Character character)
	{
		// Mind abilities count ControlMastery bonuses, Instinct abilities count InstinctMastery
		// bonuses, and every other type gets 0.
		var number = 0;
		if (Type == AbilityType.Mind)
		{
			number += (int)character.characterEquipment.GetAllEquippedItemBonuses().Where(x => x.itemBonusType == ItemBonusType.ControlMastery).Select(x => x.GetBonusValue()).Sum();
		}
		else if (Type == AbilityType.Instinct)
		{
			number += (int)character.characterEquipment.GetAllEquippedItemBonuses().Where(x => x.itemBonusType == ItemBonusType.InstinctMastery).Select(x => x.GetBonusValue()).Sum();
		}

		return number;
	}

	public void Upgrade()
	{
		if (IsRequirmentFullfilled(Singleton<Character>.Instance))
		{
			// Only the requirement is checked here. The point cap and the Might exclusion are in
			// CanUpgradeAbility.
			Points = Points.GetDecrypted() + 1;
		}
	}

	internal string GetDescription()
	{
		if (Id == AbilityId.Bite && Points == 0
			&& !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
		{
			return "?";
		}
		else if (Type == AbilityType.Might)
		{
			// Might abilities take their value from the ability manager, not from GetBaseValue1.
			return string.Format(GetTranslatedDescription(), Singleton<Character>.Instance.abilityManager.GetMightAbilityValue(Id));
		}
		else if (Points == 0)
		{
			// With no points invested, shows the value at zero points, without equipment points.
			return string.Format("\n" + GetTranslatedDescription(), GetBaseValue1(0, Singleton<Character>.Instance));
		}
		else if (Points == GameConstants.MaxNumberOfAbilityPointsPerAbility)
		{
			return string.Format("\n\n Current:\n " + GetTranslatedDescription(), GetBaseValue1(Singleton<Character>.Instance));
		}


		// Between zero and the cap, shows the value after one more point, equipment included,
		// above the current value.
		return "Next:\n" + string.Format(GetTranslatedDescription(), GetBaseValue1(Points + 1 + PointsFromEquipment(Singleton<Character>.Instance), Singleton<Character>.Instance))
					+ "\n\n Current:\n " + string.Format(GetTranslatedDescription(), GetBaseValue1(Singleton<Character>.Instance));
	}

	public bool CanUpgradeAbility()
	{
		// Might abilities can never be upgraded.
		return Points < GameConstants.MaxNumberOfAbilityPointsPerAbility && Type != AbilityType.Might;
	}
}
