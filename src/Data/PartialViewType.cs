/// <summary>
/// Six partial view kinds, from inventory to forge, numbered zero to five.
/// </summary>
public enum PartialViewType 
{
    InventoryPartView,
    CharacterPartView,
    QuestPartView,
    SkillPartView,
    AbilityPartView,
    ForgePartView
}
