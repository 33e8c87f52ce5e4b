/// <summary>
/// Single-member enum holding the WorldInformation achievement type as value zero.
/// </summary>
public enum AchivementType
{
    WorldInformation
}
