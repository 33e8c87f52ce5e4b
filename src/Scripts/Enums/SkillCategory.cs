/// <summary>
/// Skill categories, with None as 0 and the default, then three named categories.
/// </summary>
public enum SkillCategory
{
    None,
    Anger,
    Vitality,
    Deceit
}
