public enum ItemQuality
{
    Basic,
    Improved,
    Superior,
    Pristine
}
