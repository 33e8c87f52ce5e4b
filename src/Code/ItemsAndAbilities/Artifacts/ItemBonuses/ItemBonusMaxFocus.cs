using CodeStage.AntiCheat.ObscuredTypes;

public class ItemBonusMaxFocus : ItemBonus
{
    ObscuredFloat MaxFocusBonus;
    public ItemBonusMaxFocus(int itemLevel)
    {
        itemBonusType = ItemBonusType.MaxFocus;
        MaxFocusBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void SetBonus(float value)
    {
        MaxFocusBonus = value;
    }

    public override float GetBonusValue()
    {
        return MaxFocusBonus;
    }

    public override string Display()
    {
        return "Max Focus: +" + MaxFocusBonus.ToString("0.#");
    }
}
