/*
 * Builds a fresh list of every ability on each call. Instinct and control abilities carry a level
 * requirement and, for some, a delegate that derives the first value from spent points and the
 * character. Might abilities come last, each with a fixed BaseValue1. AbilityManager.InitAbilites
 * keeps this list and later saves points keyed by each AbilityId, so the ids here must stay
 * distinct.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class AbilityFactory {

	public static List<Ability> CreateAbilities() {

		var mimic = new List<Ability>();

		mimic.Add(new Ability(AbilityId.Fracture, "Fracture", "Fracture", AbilityType.Instinct, "Reduce enemy physical resistance by {0} Armor Points",
								12, DamageType.Blunt, 5, 1, DialogId.Ability_Fracture, DialogId.Ability_Fracture_Secret) {
			LevelRequirement = 8,
			getValue1Del = new Func<Ability, int, Character, ObscuredInt>((ability, p, level) => {
				// The character argument is ignored here: the value is BaseValue1 plus points
				// times Modifier, truncated to int, so it grows linearly with points.
				return (int)(ability.BaseValue1 + (p * ability.Modifier));
			}),
			BaseValue2 = 3
		});

		mimic.Add(new Ability(AbilityId.Sharpen, "Sharpen", "sharpen", AbilityType.Instinct, "Weapon damage +{0}% for 4 attacks",
			20, DamageType.Blunt, 50, 5, DialogId.Ability_Sharpen, DialogId.Ability_Sharpen_Secret) {
			LevelRequirement = 1,
			BaseValue2 = 4
		});


		// A requirement of -1 matches no character level, and
		// AbilityManager.GetAbilityUnlockedByLevel also filters Bite out by id, so Bite is never
		// reported as a level unlock.
		mimic.Add(new Ability(AbilityId.Bite, "Bite", "bite", AbilityType.Instinct, "Bite for {0} damage and regain 50-100% of the damage you deal as health",
			45, DamageType.Blunt, 5, 1, DialogId.Ability_Bite, DialogId.Ability_Bite_Secret) {
			LevelRequirement = -1,
			BaseValue2 = 1,
			getValue1Del = new Func<Ability, int, Character, ObscuredInt>((ability, p, character) => {
				int value1 = (int)(ability.BaseValue1 + (p * ability.Modifier));

				// The level bonus starts counting above level 3. At level 10, realpow is 7 and
				// 7^1.2 is about 10.33, so 15 + 10.33 truncates to 25 extra damage; at level 4 or
				// below realpow clamps to 1, giving 16.
				int realpow = UnityEngine.Mathf.Clamp(character.Level - 3, 1, 100000);
				value1 += (int)(15f + UnityEngine.Mathf.Pow(realpow, 1.2f));
				return value1;
			})
		});


		mimic.Add(new Ability(AbilityId.Backstab, "Backstab", "backstab", AbilityType.Control, "Strike enemy from behind. Each strike has a {0}% chance to trigger a new strike, up to a maximum of 5 strikes.",
			30, DamageType.Slashing, 55, 1, DialogId.Ability_Backstab, DialogId.Ability_Backstab_Secret) {
			LevelRequirement = 2,
			BaseValue2 = 5
		});

		mimic.Add(new Ability(AbilityId.Petrify, "Petrify", "terrify", AbilityType.Control, "Reduce enemy dodge chance by {0}% for 2 turns",
			50, DamageType.Dark, 55, 3, DialogId.Ability_Petrify, DialogId.Ability_Petrify_Secret) {
			LevelRequirement = 25,
			BaseValue2 = 3
		});


		mimic.Add(new Ability(AbilityId.Fortify, "Fortify", "prepare", AbilityType.Instinct, "Increase your armor by {0} for 3 turns",
			35, DamageType.Dark, 150, 15, DialogId.Ability_Fortify, DialogId.Ability_Fortify_Secret) {
			LevelRequirement = 18,
			BaseValue2 = 4
		});


		mimic.Add(new Ability(AbilityId.Conjure, "Conjure", "conjure", AbilityType.Control, "Cast an Elemental Orb for {0} damage",
			35, DamageType.Dark, 20, 2, DialogId.Ability_Conjure, DialogId.Ability_Conjure_Secret) {
			LevelRequirement = 12,
			getValue1Del = new Func<Ability, int, Character, ObscuredInt>((ability, p, character) => {
				int value1 = (int)(ability.BaseValue1 + (p * ability.Modifier));
				int realpow = UnityEngine.Mathf.Clamp(character.Level - 12, 1, 100000);
				int value = 0;
				// Below level 40 the bonus is (level-12)^1.35. At level 20 that is 8^1.35 ≈ 16.6,
				// added to the point-based value before truncation.
				if (character.Level < 40) {
					value = (int) (value1 + UnityEngine.Mathf.Pow(realpow, 1.35f));
				} else {
					// From level 40 the base is halved with integer division and raised to 1.9,
					// minus 60. At level 50, 38/2 = 19, 19^1.9 ≈ 268.9, so value1 + 268 - 60. At
					// level 40, 14^1.9 ≈ 150.5 minus 60 is about 90, close to the level-39 bonus
					// of 27^1.35 ≈ 85.6.
					realpow = realpow / 2;
					value = (int)(value1 + UnityEngine.Mathf.Pow(realpow, 1.9f));
					value -= 60;
				}
				// The spell bonus is applied last, after the level bonus and the 60 offset.
				value = character.CalculateDamageWithSpellBonus(value);
				return value;
			})
		});

		mimic.Add(new Ability(AbilityId.BatSwarm, "Bat Swarm", "bat swarm", AbilityType.Control, "Summon a bat swarm for {0} damage over 5 turns",
			35, DamageType.Dark, 38, 4, DialogId.Ability_BatEminion, DialogId.Ability_BatEminion_Secret) {
			LevelRequirement = 5,
			BaseValue2 = 5, //duration
			getValue1Del = new Func<Ability, int, Character, ObscuredInt>((ability, p, character) => {
				int value1 = (int)(ability.BaseValue1 + (p * ability.Modifier));
				int realpow = UnityEngine.Mathf.Clamp(character.Level - 5, 1, 100000);
				int value = 0;
				// Same shape as Conjure but counted from level 5. At level 20, 15^1.45 ≈ 50.7 is
				// added.
				if (character.Level < 40) {
					value = (int)(value1 + UnityEngine.Mathf.Pow(realpow, 1.45f));
				} else {
					// At level 50, (50-5)/2 = 22 by integer division, 22^2 = 484, minus 100 gives
					// value1 + 384 before the spell bonus.
					realpow = realpow / 2;
					value = (int)(value1 + UnityEngine.Mathf.Pow(realpow, 2f));
					value -= 100;
				}
				value = character.CalculateDamageWithSpellBonus(value);
				return value;
			})
		});


		#region mightbased

		// Might abilities are read through AbilityManager.GetMightAbilityValue, which scales
		// BaseValue1 by the cosmetic boost.
		mimic.Add(new Ability(AbilityId.Revitalize, "Revitalize", "revitalize", AbilityType.Might, "Heal {0}% HP after each fight",
			0, DamageType.Blunt, 0, 0, DialogId.Ability_Revitalize, DialogId.Ability_Revitalize_Secret) {
			BaseValue1 = 15
		});

		mimic.Add(new Ability(AbilityId.Daemon, "Daemon call", "daemon", AbilityType.Might, "Wild brutals are {0}% more likely to find you",
			0, DamageType.Blunt, 0, 0, DialogId.Ability_Daemon, DialogId.Ability_Daemon_Secret) {
			BaseValue1 = 100
		});

		mimic.Add(new Ability(AbilityId.Magus, "Magus", "chaos", AbilityType.Might, "Choose damage type for Conjure. If not active Dark is default.",
			5, DamageType.Blunt, 50, 5, DialogId.Ability_Magus, DialogId.Ability_Magus_Secret));

		mimic.Add(new Ability(AbilityId.Clarity, "Clarity", "clarity", AbilityType.Might, "Find out the greatest weakness of the enemy",
			5, DamageType.Blunt, 50, 5, DialogId.Ability_Clarity, DialogId.Ability_Clarity_Secret));

		mimic.Add(new Ability(AbilityId.Greed, "Greed", "greed", AbilityType.Might, "+{0}% higher chance for Dragonling",
			0, DamageType.Blunt, 0, 3, DialogId.Ability_Greed, DialogId.Ability_Greed_Secret) {
			BaseValue1 = 33
		});

		mimic.Add(new Ability(AbilityId.Vigour, "Vigour", "vigour", AbilityType.Might, "Run {0}% faster",
			5, DamageType.Blunt, 50, 5, DialogId.Ability_Vigour, DialogId.Ability_Vigour_Secret) {
			BaseValue1 = 8
		});



		#endregion


		return mimic;
	}
}
