/*
 * Percent slashing-damage bonus taken from GameConstants for the item level. A blood stone upgrade
 * or SetBonus can replace it, and it is shown as "Slashing Dmg: +x%" with at most one decimal.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusSlashingDamage : ItemBonus
{

    ObscuredFloat SlashingDamageBonus;
    public ItemBonusSlashingDamage(int itemLevel)
    {
        // The enum member is spelled SlashinDamage, and that member is the key the GameConstants
        // lookup receives.
        itemBonusType = ItemBonusType.SlashinDamage;
        SlashingDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        // The value is rebuilt from baseValue and the stone count instead of being added to the
        // current bonus.
        SlashingDamageBonus = Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    public override void SetBonus(float value)
    {
        SlashingDamageBonus = value;
    }

    public override float GetBonusValue()
    {
        return SlashingDamageBonus;
    }


    public override string Display()
    {
        return "Slashing Dmg: +" + SlashingDamageBonus.ToString("0.#") + "%";
    }
}
