/*
 * Percent XP bonus named SpectralHunter. It is looked up from GameConstants by item level, can be
 * replaced by a blood stone upgrade or SetBonus, and is shown as "Spectral Hunter: +x% XP".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusSpectralHunter : ItemBonus
{
    
    ObscuredFloat SpectralHunterBonus;
    public ItemBonusSpectralHunter(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.SpectralHunter;
        // The int cast takes the plain value out of the ObscuredInt level before the lookup.
        SpectralHunterBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, (int)itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }

    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        // This assigns rather than adds, so the result depends only on baseValue, the stone count
        // and the per-stone increase.
        SpectralHunterBonus = Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    public override void SetBonus(float value)
    {
        SpectralHunterBonus = value;
    }

    public override float GetBonusValue()
    {
        return SpectralHunterBonus;
    }

    public override string Display()
    {
        return "Spectral Hunter: +" + SpectralHunterBonus.ToString("0.#") + "% XP";
    }
}
