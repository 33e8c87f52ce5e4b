using CodeStage.AntiCheat.ObscuredTypes;

public class ItemBonusDodgeChance : ItemBonus
{
    ObscuredFloat DodgeChanceBonus;
    public ItemBonusDodgeChance(int itemLevel)
    {
        itemBonusType = ItemBonusType.DodgeChance;
        DodgeChanceBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        DodgeChanceBonus = value;
    }

    public override float GetBonusValue()
    {
        return DodgeChanceBonus;
    }

    public override string Display()
    {
        return "Dodge Chance: +" + DodgeChanceBonus.ToString("0.#") + "%";
    }
}
