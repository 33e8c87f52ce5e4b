using CodeStage.AntiCheat.ObscuredTypes;

public class ItemBonusEquipmentMaxWeight : ItemBonus
{
    ObscuredFloat MaxWeightBonus;
    public ItemBonusEquipmentMaxWeight(int itemLevel)
    {
        itemBonusType = ItemBonusType.EquipmentMaxWeight;
        MaxWeightBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        MaxWeightBonus = value;
    }

    public override float GetBonusValue()
    {
        return MaxWeightBonus;
    }

    public override string Display()
    {
        return "Max Weight: +" + MaxWeightBonus.ToString("0.#");
    }
}
