using CodeStage.AntiCheat.ObscuredTypes;

public class ItemBonusCritDamage : ItemBonus
{
    ObscuredFloat CritDamageBonus;
    public ItemBonusCritDamage(int itemLevel)
    {
        itemBonusType = ItemBonusType.CriticalHitDamage;
        CritDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        CritDamageBonus = value;
    }

    public override float GetBonusValue()
    {
        return CritDamageBonus;
    }

    public override string Display()
    {
        return "Crit Dmg: +" + CritDamageBonus.ToString("0.#") + "%";
    }
}
