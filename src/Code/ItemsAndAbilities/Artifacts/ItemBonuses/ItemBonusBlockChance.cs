using CodeStage.AntiCheat.ObscuredTypes;

public class ItemBonusBlockChance : ItemBonus
{
    ObscuredFloat BlockChanceBonus;
    public ItemBonusBlockChance(int itemLevel)
    {
        itemBonusType = ItemBonusType.BlockChance;
        BlockChanceBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        BlockChanceBonus = value;
    }

    public override float GetBonusValue()
    {
        return BlockChanceBonus;
    }

    public override string Display()
    {
        return "Block Chance: +" + BlockChanceBonus.ToString("0.#") + "%";
    }
}
