/*
 * Holds one damage type's resistance as a base Amount plus two offsets. GetResistance sums them
 * into the effective value, and ReduceOffsetFracture lowers the fracture offset within -100 to 0.
 * GetDefaultResistance builds preset amounts per setter, and Clone gives a shallow copy.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

/// <summary>
/// Percent 0-100, with 100 being immune.
/// </summary>

[Serializable]
public class Resistance : ICloneable
{
    [HideInInspector]
	public DamageType DamageType;
	public ObscuredFloat Amount;
    [HideInInspector]
    public ObscuredFloat Offset;  // higher is better
    [HideInInspector]
    public ObscuredFloat 			OffsetFracture;
	private float value;

    public Resistance()
    {

    }

    public Resistance(DamageType damageType, float value)
    {
        DamageType = damageType;
        Amount = value;
    }

    public ObscuredFloat GetResistance
    {
        get
        {
            // Effective value is the plain sum, e.g. Amount 30, Offset 5 and OffsetFracture -10
            // give 25.
            float resistance = (float)Amount + (float)Offset + (float)OffsetFracture;
            H.print("Armor is " + Amount + ". Offset is " + Offset + ". OffsetFracture is " + OffsetFracture + ". Calculated Resistance is " + resistance);
            return resistance;
        }
    }

    public void ReduceOffsetFracture(int red)
    {
        OffsetFracture -= red;
        // The clamp keeps the fracture offset a penalty only: from -95, reducing by 10 stops at
        // -100, and a negative red from 0 cannot push it above 0.
        OffsetFracture = Mathf.Clamp(OffsetFracture, -100f, 0f);
    }

    public static Resistance GetDefaultResistance(DamageType type, ResitanceSetter setter)
    {
        Resistance resistance = new Resistance();
        resistance.DamageType = type;

        // A setter with no matching case leaves Amount unassigned.
        switch (setter)
            {
                case ResitanceSetter.Immune:
                    resistance.Amount = 100;
                    break;
                case ResitanceSetter.VeryStrong:
                    resistance.Amount = 60;
                    break;
                case ResitanceSetter.Strong:
                    resistance.Amount = 30;
                    break;
                case ResitanceSetter.Weak:
                    resistance.Amount = 5;
                    break;
                case ResitanceSetter.VeryWeak:
                    resistance.Amount = 0;
                    break;
                case ResitanceSetter.Default:
                    resistance.Amount = 10;
                    break;
            }

        return resistance;
    }

    public object Clone()
    {
        // Shallow copy of every field, including DamageType and both offsets.
        return MemberwiseClone();
    }

    public void UpgradeResistanceFromBloodStone(float baseValue, int numberOfBloodstones)
    {
        // Overwrites Amount rather than adding to it, using the value the converter derives from
        // the base value and bloodstone count.
        Amount = Item.BaseToUpgradedValueConverter(baseValue, numberOfBloodstones, -1f);
    }
}
