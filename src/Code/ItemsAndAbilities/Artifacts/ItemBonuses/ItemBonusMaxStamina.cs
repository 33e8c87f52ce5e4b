/*
 * Flat max-stamina bonus held as an ObscuredInt. It is set from a given whole number rather than
 * from item level, SetBonus overwrites it, and it is shown as "Max Stamina: +N SP".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

public class ItemBonusMaxStamina : ItemBonus
{
    public ObscuredInt MaxStaminaBonus;
    public ItemBonusMaxStamina(int bonus)
    {
        MaxStaminaBonus = bonus;
        itemBonusType = ItemBonusType.MaxStamina;


    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        // The cast truncates toward zero, so 4.9 stores 4.
        MaxStaminaBonus = (int) value;
    }

    public override float GetBonusValue()
    {
        return MaxStaminaBonus;
    }

    public override string Display()
    {
        return "Max Stamina: +"+MaxStaminaBonus.ToString("0.#") + " SP";
    }

}
