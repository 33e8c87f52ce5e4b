/*
 * Max-health item bonus. Its value comes from GameConstants for the item level, and optionally the
 * quality. A blood stone upgrade or SetBonus can replace it, and it is displayed as a
 * quality-coloured label. The amount is kept in an ObscuredFloat, and GetBonusValue hands it out
 * as a plain float.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusMaxHealth : ItemBonus
{
    ObscuredFloat MaxHealthBonus;
    public ItemBonusMaxHealth(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.MaxHealth;
        // itemBonusType is set before the lookup because it is one of the arguments that picks the
        // value.
        MaxHealthBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, (int) itemLevel);
    }

    public ItemBonusMaxHealth(ItemQuality itemQuality, ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.MaxHealth;
        this.ItemQuality = itemQuality;
        MaxHealthBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, (int)itemLevel, (int) itemQuality);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        // This assigns rather than adds. The result depends only on baseValue, the stone count and
        // the per-stone increase, and never on the current bonus.
        MaxHealthBonus = Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    public override void SetBonus(float value)
    {
        MaxHealthBonus = value;
    }

    public override int GetBonusWorth()
    {
        return 3;
    }

    public override float GetBonusValue()
    {
        return MaxHealthBonus;
    }

    /// <summary>
    /// The "0.#" format keeps at most one decimal. For example, 5 becomes "Max HP +5" before
    /// ApplyQualityColor wraps it.
    /// </summary>
    public override string Display()
    {
        if (this.ItemQuality == ItemQuality.Normal)
        {
            return ApplyQualityColor("Max HP +" + MaxHealthBonus.ToString("0.#"));
        }
        else
        {
            return ApplyQualityColor("Max HP +" + MaxHealthBonus.ToString("0.#"));
        }
    }
}
