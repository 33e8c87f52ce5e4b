/// <summary>
/// Single-member enum naming the Brutal achievement category as value zero.
/// </summary>
public enum AchivementCategory
{
    Brutal
}
