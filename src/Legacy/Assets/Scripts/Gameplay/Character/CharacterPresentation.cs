/*
 * Builds display text for the character from the equipment's per-hand attack summaries.
 */
using System;
using C = GameConstants;

public class CharacterPresentation
{
    public CharacterPresentation()
    {
    }

    public string FullPresentation
    {
        get
        {
            // Right hand first, then left, then the resistance text, separated by blank lines; an
            // empty hand reads "Hand is empty".
            return GetDamageRangeStringRight() + "\n\n" + GetDamageRangeStringLeft() + "\n\n" + GetResistancesString();
        }
    }

    public String GetDamageRangeStringRight()
    {
        return Singleton<Character>.Instance.characterEquipment.GetRightHandHeldActionsInfo(Character.Instance);
    }

    public String GetDamageRangeStringLeft()
    {
        return Singleton<Character>.Instance.characterEquipment.GetLeftHandHeldActionsInfo(Character.Instance);
    }

    private string GetResistancesString()
    {
        return "TODO Morgan";
    }

    private string GetEquipLoadString()
    {
        // Both weights and the load fraction are formatted to one decimal place.
        return "Equip Load: " + Character.Instance.EquipLoad + " (" + Character.Instance.CurrentEquipmentWeight.ToString("0.0") + "/" + Character.Instance.MaxEquipmentWeight.ToString("0.0") + ", " + Character.Instance.GetEquipLoadFraction().ToString("0.0") + "%)";
    }
}
