/*
 * Percent piercing-damage bonus taken from GameConstants for the item level. A blood stone upgrade
 * or SetBonus can replace it, and it is shown as "Piercing Dmg: +x%" with at most one decimal.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusPiercingDamage : ItemBonus
{
    
    ObscuredFloat PiercingDamageBonus;
    public ItemBonusPiercingDamage(int itemLevel)
    {
        itemBonusType = ItemBonusType.PiercingDamage;
        PiercingDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        // This assigns rather than adds, so calling it again with the same base and stones gives
        // the same value, not a stacked one.
        PiercingDamageBonus = Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    public override void SetBonus(float value)
    {
        PiercingDamageBonus = value;
    }

    public override float GetBonusValue()
    {
        return PiercingDamageBonus;
    }

    public override string Display()
    {
        return "Piercing Dmg: +" + PiercingDamageBonus.ToString("0.#") + "%";
    }
}
