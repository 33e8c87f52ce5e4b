// The support tiers that EndView names in capitals: NONE is a player who has bought no support.
public static class SUPPORT_TYPE
{
    public const SupportType NONE = SupportType.None;
}
