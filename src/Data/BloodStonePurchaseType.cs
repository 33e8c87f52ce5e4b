/// <summary>
/// Two blood stone purchase options, bsOne and bsTen, values zero and one.
/// </summary>
public enum BloodStonePurchaseType
{
    bsOne, 
    bsTen
}
