/// <summary>
/// Four lineages, Nosferatu to Equides, numbered zero to three in order.
/// </summary>
public enum LineageEnum
{
    Nosferatu,
    Magistrav,
    Ranjeni,
    Equides
}
