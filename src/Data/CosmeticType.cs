/// <summary>
/// Cosmetic kinds; value 3 is unnamed, Material aliases Wings, Tatoo aliases FaceTattoos.
/// </summary>
public enum CosmeticType
{
    None,
    Wings,
    Helmet,
    HairStyle = 4,
    Beard = 5,
    FaceTattoos = 6,
    Material = Wings,
    Tatoo = FaceTattoos
}
