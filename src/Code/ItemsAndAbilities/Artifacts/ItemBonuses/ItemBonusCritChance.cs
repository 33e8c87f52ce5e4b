using CodeStage.AntiCheat.ObscuredTypes;

public class ItemBonusCritChance : ItemBonus
{
    ObscuredFloat CritChanceBonus;
    public ItemBonusCritChance(int itemLevel)
    {
        itemBonusType = ItemBonusType.CriticalChance;
        CritChanceBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        CritChanceBonus = value;
    }

    public override float GetBonusValue()
    {
        return CritChanceBonus;
    }

    public override string Display()
    {
        return "Crit Chance: +" + CritChanceBonus.ToString("0.#") + "%";
    }
}
