/*
 * Percent spell-damage bonus taken from GameConstants for the item level. A blood stone upgrade or
 * SetBonus can replace it, and it is shown as "Spell Dmg: +x%".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusSpellDamage : ItemBonus
{
    ObscuredFloat DamageBonus;
    public ItemBonusSpellDamage(int itemLevel)
    {
        itemBonusType = ItemBonusType.SpellDamage;
        DamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        // The explicit ObscuredFloat cast stores the converter's float, which depends only on
        // baseValue, the stone count and the per-stone increase.
        DamageBonus = (ObscuredFloat) Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    public override void SetBonus(float value)
    {
        DamageBonus = value;
    }

    public override float GetBonusValue()
    {
        return DamageBonus;
    }

    public override string Display()
    {
        // The "0.#" format drops a zero fraction, so 10 shows as "Spell Dmg: +10%".
        return "Spell Dmg: +"+DamageBonus.ToString("0.#")+"%";
    }
}
