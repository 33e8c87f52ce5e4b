/*
 * Turns a GameSparks data object into a redeem type and amount.
 */
using GameSparks.Core;
using System;

public class Redeem
{
    public RedeemType redeem;

    public int amount;

    /// <summary>
    /// The "type" string is parsed case-insensitively into RedeemType. Any exception is logged, and
    /// the partly filled object is still returned: a bad type leaves redeem at its default value
    /// and amount at 0.
    /// </summary>
    public static Redeem loadFromGSData(GSData redeemData)
    {
        Redeem redeem = new Redeem();
        try
        {
            RedeemType redeemType = (RedeemType)Enum.Parse(typeof(RedeemType), redeemData.GetString("type"), true);
            redeem.redeem = redeemType;
            redeem.amount = (int)redeemData.GetInt("amount");
        }
        catch (Exception ex)
        {
            H.print(ex.Message);
        }
        return redeem;
    }
}
