/// <summary>
/// Three creature types: HUMANOID, BEAST and SPECTRAL, numbered zero to two.
/// </summary>
public enum CreatureType
{
    HUMANOID,
    BEAST,
    SPECTRAL
}
