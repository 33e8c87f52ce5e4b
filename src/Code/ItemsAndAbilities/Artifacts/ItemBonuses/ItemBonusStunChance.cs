/*
 * Stun-chance percentage taken from GameConstants for the item level. Blood stone upgrades for it
 * use a quarter of the usual per-stone increase, and its worth is 3.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class ItemBonusStunChance : ItemBonus
{
    ObscuredFloat StunChance;
    public ItemBonusStunChance(int itemLevel)
    {
        itemBonusType = ItemBonusType.StunChance;
        StunChance = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
    }


    public override void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        StunChance = Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, this.GetBloodStoneIncrease());
    }

    protected override float GetBloodStoneIncrease()
    {
        // If the base increase were 2, the converter here would receive 0.5. Float division keeps
        // the fraction.
        return base.GetBloodStoneIncrease() / 4;
    }

    public override void SetBonus(float value)
    {
        StunChance = value;
    }

    public override int GetBonusWorth()
    {
        return 3;
    }

    public override float GetBonusValue()
    {
        return StunChance;
    }

    public override string Display()
    {
        // Unlike the damage bonuses, this label has no plus sign, so 12.5 shows as "Stun Chance:
        // 12.5%".
        return "Stun Chance: " + StunChance.ToString("0.#")+"%";
    }
}
