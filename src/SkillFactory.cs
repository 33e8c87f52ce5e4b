/*
 * Registers the whole skill tree in a SkillManager in three categories: Vitality, Anger and
 * Deceit. In each, a skill unlocks once its listed earlier skills together hold enough points.
 * Each AddSkill call builds a Skill, resolves its dependencies through the manager, sets
 * ModifierTwo and adds the skill; because dependencies are looked up by id, a skill must come
 * after every skill it names. Arguments run: id, fallback name, per-point modifier, max points,
 * category, fallback description with {0}/{1} placeholders, required points, dependency or
 * dependencies, second modifier, then the name and description translation ids.
 */
using System.Collections.Generic;
using System.Linq;

public class SkillFactory
{
    public SkillFactory()
    {
    }

    public static void CreateSkills(SkillManager skillManager)
    {
        // Vitality
        AddSkill(skillManager, SkillId.LesserHealth, "Lesser Health", 2, 3, SkillCategory.Vitality, "+{0} Max HP", 0, SkillId.None, 0, 3892, 3893);
        // The 3 required points equal LesserHealth's cap, so the root must be maxed first. Each
        // MinorHealth point then adds 3 HP through Skill.Upgrade.
        AddSkill(skillManager, SkillId.MinorHealth, "Minor Health", 3, 25, SkillCategory.Vitality, "+{0} Max HP", 3, SkillId.LesserHealth, 0, 3894, 3895);
        // Requires 25 points in MinorHealth, again that skill's full cap.
        AddSkill(skillManager, SkillId.MajorHealth, "Major Health", 5, 25, SkillCategory.Vitality, "+{0} Max HP", 25, SkillId.MinorHealth, 0, 3896, 3897);
        AddSkill(skillManager, SkillId.GreaterHelath, "Greater Health", 8, 25, SkillCategory.Vitality, "+{0} Max HP", 25, SkillId.MajorHealth, 0, 3898, 3899);

        // Fractional modifiers work: 10 points give 10 × 1.5 = 15 extra Focus. This branch also
        // starts from LesserHealth's 3-point cap.
        AddSkill(skillManager, SkillId.RefreshingCombo, "Refreshing Combo", 1.5f, 15, SkillCategory.Vitality, "Combo Turns regenerate {0} extra Focus", 3, SkillId.LesserHealth, 0, 3900, 3901);
        AddSkill(skillManager, SkillId.HealthyCombo, "Healthy Combo", 1, 20, SkillCategory.Vitality, "Add {0} HP every Combo Turn", 5, SkillId.RefreshingCombo, 0, 3902, 3903);
        // At the cap of 10 points the chance is 10 × 5 = 50%.
        AddSkill(skillManager, SkillId.ExtraCombo, "An extra combo", 5, 10, SkillCategory.Vitality, "{0}% chance to add a free normal attack at the end of each Combo Turn", 5, SkillId.HealthyCombo, 0, 3904, 3905);

        AddSkill(skillManager, SkillId.MaxFocus, "Improved Focus", 2, 25, SkillCategory.Vitality, "+{0} Max Focus", 3, SkillId.LesserHealth, 0, 3906, 3907);
        // At most 20 × 0.8 = 16 extra Focus regen per turn.
        AddSkill(skillManager, SkillId.FocusRegen, "Improved Focus Regen", 0.8f, 20, SkillCategory.Vitality, "+{0} Focus Regen per turn", 8, SkillId.MaxFocus, 0, 3908, 3909);
        AddSkill(skillManager, SkillId.FocusedMind, "Focused Mind", 5, 20, SkillCategory.Vitality, "+{0} Starting Focus", 8, SkillId.FocusRegen, 0, 3910, 3911);

        // The per-point value is read from GameSettings once, when the skill is built. Changing
        // the settings later does not alter skills that already exist.
        AddSkill(skillManager, SkillId.ArcaneArmor, "Arcane Armor", GameSettings.get().arcaneArmorPerPoint, 10, SkillCategory.Vitality, "+{0}% Armor", 3, SkillId.LesserHealth, 0, 4003, 4004);
        AddSkill(skillManager, SkillId.ArcaneDamage, "Arcane Damage", GameSettings.get().arcaneDamagePerPoint, 20, SkillCategory.Vitality, "+{0}% Damage with Conjure and Bat Swarm", 5, SkillId.ArcaneArmor, 0, 4005, 4006);
        AddSkill(skillManager, SkillId.ArcaneMastery, "Arcane Mastery", GameSettings.get().arcaneCritPerPoint, 20, SkillCategory.Vitality, "{0}% Critical chance with Conjure and Bat Swarm", 10, SkillId.ArcaneDamage, 0, 4007, 4008);
        // Any mix of 30 points across FocusedMind, ExtraCombo, GreaterHelath and ArcaneMastery
        // unlocks this skill. ModifierTwo 5 fills {1}, the per-turn cap as a percent of max HP.
        // The HP limit is joined into the text when the skill is built rather than formatted
        // later.
        AddSkill(skillManager, SkillId.VampiricTouch, "Vampiric Touch", 2, 10, SkillCategory.Vitality, "Gain {0}% of damage dealt as HP. Max {1}% of MAX HP per turn, up to " + GameConstants.VampiricTouchCappedHP + " HP/turn", 30, new List<SkillId>() { SkillId.FocusedMind, SkillId.ExtraCombo, SkillId.GreaterHelath, SkillId.ArcaneMastery }, 5, 3912, 3913);

        // Anger
        AddSkill(skillManager, SkillId.HardHitter, "Hard Hitter", 1, 3, SkillCategory.Anger, "+{0} Max DMG with weapons", 0, SkillId.None, 0, 3914, 3915);
        AddSkill(skillManager, SkillId.PreciseHitter, "Precise Hitter", 0.3f, 20, SkillCategory.Anger, "Chance for critial hit +{0}%", 3, SkillId.HardHitter, 0, 3916, 3917);
        AddSkill(skillManager, SkillId.HardPreciseHitter, "Hard Precise Hitter", 2, 30, SkillCategory.Anger, "Critical hits do +{0}% Dmg", 8, SkillId.PreciseHitter, 0, 3918, 3919);
        // Needs only 8 of HardPreciseHitter's 30 points.
        AddSkill(skillManager, SkillId.StunningStrike, "Stunning Strike", 1, 10, SkillCategory.Anger, "Critical hits have a +{0}% chance to stun the target, if your weapon has a stun chance", 8, SkillId.HardPreciseHitter, 0, 3920, 3921);

        // The three weapon experts each branch off HardHitter's 3-point cap.
        AddSkill(skillManager, SkillId.BluntExpert, "Blunt Expert", 3, 30, SkillCategory.Anger, "+{0}% DMG with Blunt weapons", 3, SkillId.HardHitter, 0, 3922, 3923);
        AddSkill(skillManager, SkillId.SlashExpert, "Slash Expert", 3, 30, SkillCategory.Anger, "+{0}% DMG with Slash weapons", 3, SkillId.HardHitter, 0, 3924, 3925);
        AddSkill(skillManager, SkillId.PiercingExpert, "Piercing Expert", 3, 30, SkillCategory.Anger, "+{0}% DMG with Piercing weapons", 3, SkillId.HardHitter, 0, 3926, 3927);

        // Bleed Expert, Poison Expert and Harder Hitter each need 15 points pooled across the
        // three weapon experts, for example 5 in each.
        AddSkill(skillManager, SkillId.BleedExpert, "Bleed Expert", GameSettings.get().bleedExpertDamagePerPoint, 15, SkillCategory.Anger, "+{0}% DMG with Bleed dump", 15, new List<SkillId>() { SkillId.BluntExpert, SkillId.SlashExpert, SkillId.PiercingExpert }, 0, 4009, 4010);
        AddSkill(skillManager, SkillId.PoisonExpert, "Poison Expert", GameSettings.get().poisonExpertDamagePerPoint, 15, SkillCategory.Anger, "+{0}% DMG with Poison ticks", 15, new List<SkillId>() { SkillId.BluntExpert, SkillId.SlashExpert, SkillId.PiercingExpert }, 0, 4011, 4012);
        // Each Mastery needs 10 points in its matching Expert skill.
        AddSkill(skillManager, SkillId.BleedMastery, "Bleed Mastery", GameSettings.get().bleedMasteryCritPerPoint, 20, SkillCategory.Anger, "{0}% Critical chance with Bleed dump", 10, SkillId.BleedExpert, 0, 4013, 4014);
        AddSkill(skillManager, SkillId.PoisonMastery, "Poison Mastery", GameSettings.get().poisonMasteryCritPerPoint, 20, SkillCategory.Anger, "{0}% Critical chance with Poison ticks", 10, SkillId.PoisonExpert, 0, 4015, 4016);

        AddSkill(skillManager, SkillId.HarderHitter, "Harder Hitter", 1, 10, SkillCategory.Anger, "+{0} Max DMG with weapons", 15, new List<SkillId>() { SkillId.BluntExpert, SkillId.SlashExpert, SkillId.PiercingExpert }, 0, 3928, 3929);
        // ModifierTwo 25 is the HP threshold in {1}, and {0} is Points × 5. At 4 points that reads
        // "+20% Dmg when HP is under 25%".
        AddSkill(skillManager, SkillId.Berserker, "Berserker", 5, 20, SkillCategory.Anger, "+{0}% Dmg when HP is under {1}%", 5, SkillId.HarderHitter, 25, 3930, 3931);

        // Deceit
        AddSkill(skillManager, SkillId.LesserDodge, "Dodge", 1, 3, SkillCategory.Deceit, "+{0}% chance to dodge enemy attacks", 0, SkillId.None, 0, 3932, 3933);
        // As in the other categories, the first branch needs the root's full cap of 3 points.
        AddSkill(skillManager, SkillId.RefreshingDodge, "Refreshing Dodge", 2, 20, SkillCategory.Deceit, "+{0} Focus when succesfully dodging an attack", 3, SkillId.LesserDodge, 0, 3934, 3935);
        AddSkill(skillManager, SkillId.GreaterDodge, "Greater Dodge", 0.5f, 30, SkillCategory.Deceit, "+{0}% chance to dodge enemy attacks", 6, SkillId.RefreshingDodge, 0, 3936, 3937);
        AddSkill(skillManager, SkillId.DodgingDeath, "Dodging Death", 5, 10, SkillCategory.Deceit, "When an enemy does a killing blow, you have {0}% chance to keep 1 HP", 10, SkillId.GreaterDodge, 0, 3938, 3939);

        AddSkill(skillManager, SkillId.GoldFever, "Gold Fever", 3, 10, SkillCategory.Deceit, "Get {0}% more gold from enemies", 3, SkillId.LesserDodge, 0, 3940, 3941);
        AddSkill(skillManager, SkillId.ExperienceFever, "Experience Fever", 5, 10, SkillCategory.Deceit, "Get {0}% more XP from enemies", 4, SkillId.GoldFever, 0, 3942, 3943);

        AddSkill(skillManager, SkillId.StrongBack, "Strong Back", 2, 15, SkillCategory.Deceit, "+{0} Max Equip Load", 3, SkillId.LesserDodge, 0, 3944, 3945);
        // A single purchase (max 1). Its one point also opens a third potion slot via
        // Skill.Upgrade.
        AddSkill(skillManager, SkillId.ExtraPocket, "Extra Pocket", 1, 1, SkillCategory.Deceit, "+{0} extra slot for crafting potions", 3, SkillId.StrongBack, 0, 3946, 3947);
        // One point pooled across ExtraPocket and ExperienceFever is enough, so either skill
        // unlocks it.
        AddSkill(skillManager, SkillId.Backpacker, "Backpacker", 1, 1, SkillCategory.Deceit, "+{0} extra slot in inventory for potions", 1, new List<SkillId>() { SkillId.ExtraPocket, SkillId.ExperienceFever }, 0, 3948, 3949);

        AddSkill(skillManager, SkillId.ShieldMastery, "Shield Mastery", 1, 15, SkillCategory.Deceit, "+{0}% Chance to block with shield", 3, SkillId.LesserDodge, 0, 3950, 3951);
        AddSkill(skillManager, SkillId.RangedDefender, "Ranged Defender", 1.5f, 20, SkillCategory.Deceit, "+{0}% Chance to block ranged with shield", 10, SkillId.ShieldMastery, 0, 3952, 3953);
        // Needs 15 points in RangedDefender, then adds 1% per point, up to 20%.
        AddSkill(skillManager, SkillId.Opportunist, "Opportunist", 1, 20, SkillCategory.Deceit, "{0}% Chance to counter attack a blocked melee attack. Can't be dodged or blocked.", 15, SkillId.RangedDefender, 0, 3954, 3955);
    }

    private static void AddSkill(SkillManager skillManager, SkillId id, string name, float modifier, int max, SkillCategory category, string description, int dependantSkillPointsRequired = 0, SkillId skillId = SkillId.None, float modifierTwo = 0, int translationIdName = 0, int translationIdDesc = 0)
    {
        // Wraps the single dependency in a one-item list. A None in it is skipped by
        // SetDependentSkill, which is how root skills end up with no dependencies.
        AddSkill(skillManager, id, name, modifier, max, category, description, dependantSkillPointsRequired, new List<SkillId>() { skillId }, modifierTwo, translationIdName, translationIdDesc);
    }

    private static void AddSkill(SkillManager skillManager, SkillId id, string name, float modifier, int max, SkillCategory category, string description, int dependantSkillPointsRequired, List<SkillId> dependantSkills, float modifierTwo = 0, int translationIdName = 0, int translationIdDesc = 0)
    {
        var skill = new Skill(id, name, max, dependantSkillPointsRequired, modifier, category, description, translationIdName, translationIdDesc);

        // Dependencies are resolved before this skill is added, so each listed id must already be
        // in the manager or GetSkill throws.
        skill.SetDependentSkill(dependantSkills, skillManager);
        // Set here because the Skill constructor takes no second modifier.
        skill.ModifierTwo = modifierTwo;

        // SkillManager.AddSkill throws on a duplicate id, so each SkillId may be created only
        // once.
        skillManager.AddSkill(skill);
    }
}
