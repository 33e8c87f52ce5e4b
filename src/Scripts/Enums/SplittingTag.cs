/// <summary>
/// Tags named after terrain and settlement kinds, implicitly numbered 0 to 11.
/// </summary>
public enum SplittingTag
{
    Swamp,
    LeafTrees1,
    BareTrees,
    HuntingVillage,
    DestroyedVillage,
    VampireVillage,
    Ruins,
    StrawShedVillage,
    Church,
    LeafTrees2,
    SpecialHuntingVillage,
    Yorkshire
}
