/*
 * Percent weapon-damage bonus taken from GameConstants for the item level. A blood stone upgrade
 * or SetBonus can replace it, it is shown as "Weapon Dmg: +x%", and its worth is 4.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusWeaponDamage : ItemBonus
{
    ObscuredFloat WeaponDamageBonus;
    public ItemBonusWeaponDamage(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.WeaponDamage;
        WeaponDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, (int)itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        // This assigns rather than adds, so the result depends only on baseValue, the stone count
        // and the per-stone increase.
        WeaponDamageBonus = Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    public override void SetBonus(float value)
    {
        WeaponDamageBonus = value;
    }

    public override float GetBonusValue()
    {
        return WeaponDamageBonus;
    }

    public override int GetBonusWorth()
    {
        // 4 replaces the worth ItemBonus would otherwise report.
        return 4;
    }

    public override string Display()
    {
        return "Weapon Dmg: +" + WeaponDamageBonus.ToString("0.#") + "%";
    }
}
