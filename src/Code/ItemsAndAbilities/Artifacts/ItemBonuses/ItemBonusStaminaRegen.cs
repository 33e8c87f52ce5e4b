/*
 * Flat stamina-regeneration bonus held as an ObscuredInt. It is set from a given whole number,
 * SetBonus overwrites it, and it is shown as "Stamina Regen: +N SP".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusStaminaRegen : ItemBonus
{
    public ObscuredInt StaminaRegenBonus;
    public ItemBonusStaminaRegen(int bonus)
    {
        StaminaRegenBonus = bonus;
        itemBonusType = ItemBonusType.StaminaRegen;


    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        // The cast truncates toward zero, so -1.5 stores -1 and 2.9 stores 2.
        StaminaRegenBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return StaminaRegenBonus;
    }

    public override string Display()
    {
        return "Stamina Regen: +" + StaminaRegenBonus.ToString("0.#") + " SP";
    }
}
