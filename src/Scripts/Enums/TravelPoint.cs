/// <summary>
/// Three travel points with explicit values 0 to 2; Avan is the default.
/// </summary>
public enum TravelPoint
{
    Avan = 0,
    Kamengrad = 1,
    Easthaven = 2,
}
