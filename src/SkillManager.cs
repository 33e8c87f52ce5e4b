/*
 * Owns the list of skills and answers point and modifier queries over it. InitSkills fills the
 * list once through SkillFactory. Saving turns the list into an id-to-points dictionary, and
 * LoadSkills writes points back by id, so InitSkills must run first. Unused points are derived
 * from character level rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillManager
{
    private List<Skill> skillList = new List<Skill>();

    public SkillManager()
    {
    }

    public void InitSkills()
    {
        // Guards against a second init, which would otherwise throw on the first duplicate id in
        // AddSkill.
        if (this.skillList.Count > 0)
        {
            throw new Exception("Skills already exists");
        }

        SkillFactory.CreateSkills(this);
    }

    public List<Skill> GetSkills()
    {
        return this.skillList;
    }

    public Skill GetSkill(int id)
    {
        // Single throws when no skill, or more than one, has this id.
        return this.skillList.Single(x => (int)x.Id == id);
    }

    internal void AddSkill(Skill skill)
    {
        if (this.skillList.Any(x => (int)x.Id == (int)skill.Id))
        {
            throw new Exception("Skill already exists");
        }

        this.skillList.Add(skill);
    }

    public int GetUsedSkillPoints()
    {
        return this.skillList.Sum(x => x.Points);
    }

    public int GetUsedSkillPointsForCategory(SkillCategory category)
    {
        return this.skillList.Where(x => x.Category == category).Sum(x => x.Points);
    }

    public int GetUnusedSkillPoints(int characterLevel)
    {
        // Each level after the first grants SkillPointsPerLevel. If that were 2, level 5 would
        // give 8 points minus those spent. Level 1 yields 0, and the result is negative when more
        // points are spent than earned.
        return ((characterLevel - 1) * (int)GameConstants.SkillPointsPerLevel) - this.GetUsedSkillPoints();
    }

    internal Dictionary<int, int> GetSkillListAsPersistenceData()
    {
        var ret = new Dictionary<int, int>();

        foreach (var skill in this.skillList)
        {
            // Dictionary.Add throws on a repeated key; AddSkill keeps ids unique, so each skill
            // gives one entry.
            ret.Add(skill.Id, skill.Points);
        }

        return ret;
    }

    internal void LoadSkills(Dictionary<int, int> skilList)
    {
        foreach (KeyValuePair<int, int> entry in skilList)
        {
            // Each saved id must match a skill created by InitSkills. For an unknown id
            // FirstOrDefault yields null and the assignment throws.
            this.skillList.Where(x => (int)x.Id == entry.Key).FirstOrDefault().Points = entry.Value;
        }
    }

    /// <summary>
    /// use this to calculate partial skilllines, ie for crafting you
    /// only want to count knowledge towards that skill
    /// </summary>
    public float GetSkillModifers(List<SkillId> ids)
    {
        float ret = 0;

        foreach (var skill in this.skillList)
        {
            // Adds Points × Modifier for each skill whose id is listed. Listed ids with no skill
            // add nothing, and a repeated id counts once because the loop runs over skills.
            if (ids.Any(x => (int)x == (int)skill.Id))
            {
                ret += skill.GetSkillModfierVaule();
            }
        }

        return ret;
    }

    public int GetSkillModifersRounded(List<SkillId> ids)
    {
        // Convert.ToInt32 rounds to the nearest integer with halves to even, so 2.5 becomes 2 and
        // 3.5 becomes 4.
        return Convert.ToInt32(this.GetSkillModifers(ids));
    }

    public float GetSkillModifer(SkillId id)
    {
        foreach (var skill in this.skillList)
        {
            if ((int)id == (int)skill.Id)
            {
                return skill.GetSkillModfierVaule();
            }
        }

        // Unlike GetSkill, an unknown id only logs a warning and yields 0.
        Debug.LogWarning("Did not find Skill modifier");
        return 0;
    }

    public int GetSkillModiferRounded(SkillId id)
    {
        return Convert.ToInt32(this.GetSkillModifer(id));
    }

    public float GetSkillModiferTwo(SkillId id)
    {
        foreach (var skill in this.skillList)
        {
            if ((int)id == (int)skill.Id)
            {
                return skill.GetSkillModiferTwo();
            }
        }

        Debug.LogWarning("Did not find Skill modifier");
        return 0;
    }
}
