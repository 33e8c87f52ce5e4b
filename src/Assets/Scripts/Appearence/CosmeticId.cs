public static class CosmeticId
{
    public const int none = 0;
}
