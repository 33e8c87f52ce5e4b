/*
 * Holds the single ability list built by AbilityFactory. It answers lookups by id, type and unlock
 * level, and counts spent non-might points. It also converts points to and from an id-to-points
 * dictionary for saving, and maps pillar objects to might abilities. InitAbilites must run first;
 * until then the list is empty, so lookups return null or nothing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;

public class AbilityManager
{

	private List<Ability> abilities = new List<Ability>();

	public AbilityManager() {

	}

	public void InitAbilites() {
		// Replaces the whole list, so any points set before this call are discarded.
		abilities = AbilityFactory.CreateAbilities();
	}

	public Ability GetAbility(AbilityId id) {
		// Returns null when no ability has the id.
		return abilities.Where(x => x.Id == id).FirstOrDefault();
	}

    public List<Ability> GetAbilities(AbilityType type) {
        return abilities.Where(x => x.Type == type).ToList();
    }

	public int GetUsedNonMightAbilityPoints() {
		// Sums points over instinct and control abilities only; might points come from pillars and
		// are not counted.
		return abilities.Where(y => y.Type != AbilityType.Might).Sum(x => (int)x.Points);
	}

	/// <summary>
	/// Example: at level 10 with 6 points spent, 10 - 6 - 1 = 3 points remain.
	/// </summary>
	public int GetUnusedNonMightAbilityPoints(int characterLevel) {
        //always remove one that comes from level 1
		return characterLevel - GetUsedNonMightAbilityPoints() - 1;
	}

	public Ability GetAbilityUnlockedByLevel(int level) {
		// Returns the first ability whose requirement equals the level exactly, or null; Bite is
		// skipped by id.
		return abilities.Where(x => x.LevelRequirement == level && x.Id != AbilityId.Bite).FirstOrDefault();
	}

	/// <summary>
	/// One entry per ability, keyed by the enum value cast to int; Add would throw if two abilities
	/// shared an id.
	/// </summary>
	internal Dictionary<int, int> GetAbilitiesListAsPersistenceData() {
		var ba = new Dictionary<int, int>();
		foreach (var ability in abilities) {
			ba.Add((int)ability.Id, ability.Points);
		}
		return ba;
	}

	/// <summary>
	/// Must run after InitAbilites so each saved key finds its ability; abilities absent from the
	/// dictionary keep their current points.
	/// </summary>
	internal void LoadAbilities(Dictionary<int, int> abilitiesToLoad) {
		foreach (var entry in abilitiesToLoad) {
			abilities.Where(x => (int)x.Id == entry.Key).FirstOrDefault().Points = entry.Value;
		}
	}

	public Ability GetMightFromPillarId(WorldObjectId id) {



		var abilityId = AbilityId.None;
		// Pillars not listed fall through with AbilityId.None, so the lookup below yields no
		// ability.
		switch (id) {
			case WorldObjectId.Pillar1:
				abilityId = AbilityId.Revitalize;
				break;
			case WorldObjectId.Pillar2:
				abilityId = AbilityId.Magus;
				break;
			case WorldObjectId.Pillar3:
				abilityId = AbilityId.Vigour;
				break;
			case WorldObjectId.Pillar4:
				abilityId = AbilityId.Clarity;
				break;
			case WorldObjectId.Pillar5:
				abilityId = AbilityId.Greed;
				break;
			case WorldObjectId.Pillar6:
				abilityId = AbilityId.Daemon;
				break;
			default:
				break;
		}

		return GetAbility(abilityId);
	}

	internal void AddMightPoint(WorldObjectId id) {
		Ability ability = GetMightFromPillarId(id);
		if (ability != null && ability.Type == AbilityType.Might) {
			// Sets rather than adds, so visiting the same pillar again leaves the ability at one
			// point.
			ability.Points = 1;
		} else {
			throw new System.Exception("This is not a mightability you tried to unlock. It should be a might ability");
		}
	}

	public float GetMightAbilityValue(AbilityId id) {
		Ability ability = abilities.Where(x => x.Id == id).FirstOrDefault();
		// Example: with a cosmetic boost of 1.2, Revitalize's 15 becomes 18.
		return ability.BaseValue1 * CosmeticManager.Instance.GetCosmeticBoost();
	}

}
