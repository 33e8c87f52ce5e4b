/*
 * Models one upgradeable skill in a skill tree, holding its points, cap and modifiers as
 * ObscuredInt and ObscuredFloat values. SetDependentSkill must run first to resolve prerequisite
 * skills through SkillManager. The unlock checks then sum those skills' current points against
 * DependantSkillPointsRequired. Upgrade adds a point only when unlocked and below the cap, and
 * applies side effects for health and pocket skills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Skill
{
    private int LevelRequriment;
    /// <summary>
    /// Prerequisite skills whose combined points gate this one; an empty list means the skill is
    /// always unlocked.
    /// </summary>
    private List<Skill> DependentSkills = new List<Skill>();

    public Skill(SkillId id, string name, int max, int dependantSkillPointsRequired, float modifier, SkillCategory category, string description, int translationId, int translationIdDesription)
    {
        this.Id = (ObscuredInt)(int)id;
        this.Name = name;
        this.Category = category;
        this.DependantSkillPointsRequired = (ObscuredInt)dependantSkillPointsRequired;
        this.Description = description;
        this.Modifier = (ObscuredFloat)modifier;
        this.MaxPoints = (ObscuredInt)max;
        this.TranslationIdName = translationId;
        this.TranslationIdDescription = translationIdDesription;
    }

    public ObscuredInt Id { get; private set; }

    private string Name { get; set; }

    public int TranslationIdName { get; private set; }

    public ObscuredInt Points { get; set; }

    public SkillCategory Category { get; private set; }

    public ObscuredInt DependantSkillPointsRequired { get; private set; }

    public ObscuredInt MaxPoints { get; private set; }

    private string Description { get; set; }

    public int TranslationIdDescription { get; private set; }

    public ObscuredFloat Modifier { get; private set; }

    public ObscuredFloat ModifierTwo { get; set; }

    public string GetTranslatedName()
    {
        return LanguageManager.GetText((int)this.TranslationIdName, this.Name);
    }

    private string GetTranslatedDescription()
    {
        return LanguageManager.GetText((int)this.TranslationIdDescription, this.Description);
    }

    public void SetDependentSkill(List<SkillId> skillIds, SkillManager skillManager)
    {
        foreach (var entry in skillIds)
        {
            // None entries are skipped and any other id is looked up and appended, so a repeated
            // id adds the same skill twice and its points count twice in the sum.
            if ((int)entry == (int)SkillId.None)
            {
                continue;
            }

            this.DependentSkills.Add(skillManager.GetSkill((int)entry));
        }
    }

    public bool IsRequirmentFullfilled()
    {
        if (this.DependentSkills == null || this.DependentSkills.Count == 0)
        {
            return true;
        }

        // Example: required 5 with prerequisites at 2 and 3 points gives 5 >= 5, so the
        // requirement holds.
        return this.DependentSkills.Sum(x => (int)x.Points) >= (int)this.DependantSkillPointsRequired;
    }

    public void Upgrade(Character character)
    {
        if (this.CanUpgradeSkill())
        {
            this.Points++;

            if ((int)this.Id == (int)SkillId.LesserHealth || (int)this.Id == (int)SkillId.MinorHealth || (int)this.Id == (int)SkillId.MajorHealth || (int)this.Id == (int)SkillId.GreaterHelath)
            {
                // Each health point adds the flat Modifier, rounded to the nearest integer, rather
                // than Points times Modifier.
                character.AddHealth(Convert.ToInt32((float)this.Modifier));
            }

            if ((int)this.Id == (int)SkillId.ExtraPocket)
            {
                CraftingManager.Instance.ActivateThirdPotionSlot();
            }
        }
    }

    private int GetCategoryPointsForSkill(Character character)
    {
        return character.skillManager.GetUsedSkillPointsForCategory(this.Category);
    }

    /// <summary>
    /// The translated text is a format string with {0} for the scaled modifier and {1} for
    /// ModifierTwo. At zero points {0} is the unscaled Modifier, at the cap only the current value
    /// is shown, and otherwise both next and current appear: Points 2 with Modifier 5 gives Next 15
    /// and Current 10.
    /// </summary>
    internal string GetDescription()
    {
        if ((int)this.Points == 0)
        {
            return string.Format("\n" + this.GetTranslatedDescription(), this.Modifier, this.ModifierTwo);
        }

        if ((int)this.Points == (int)this.MaxPoints)
        {
            return string.Format("\n\n Current:\n " + string.Format(this.GetTranslatedDescription(), (int)this.Points * this.Modifier, this.ModifierTwo));
        }

        return string.Format("Next:\n" + this.GetTranslatedDescription() + "\n\n Current:\n ", ((int)this.Points + 1) * this.Modifier, this.ModifierTwo) +
                      string.Format(this.GetTranslatedDescription(), (int)this.Points * this.Modifier, this.ModifierTwo);
    }

    internal int GetMissingPoints()
    {
        // Clamped at zero: required 5 with 3 prerequisite points gives 2, and with 7 points gives
        // 0.
        return Mathf.Max((int)this.DependantSkillPointsRequired - this.DependentSkills.Sum(x => (int)x.Points), 0);
    }

    public bool CanUpgradeSkill()
    {
        return IsRequirmentFullfilled() && (int)this.Points < (int)this.MaxPoints;
    }

    public float GetSkillModfierVaule()
    {
        // The bonus grows linearly, so 3 points with Modifier 0.5 give 1.5.
        return (int)this.Points * this.Modifier;
    }

    public float GetSkillModiferTwo()
    {
        return this.ModifierTwo;
    }
}
