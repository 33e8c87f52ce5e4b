public enum AbilityType
{
    Control,
    Instinct,
    Might
}
