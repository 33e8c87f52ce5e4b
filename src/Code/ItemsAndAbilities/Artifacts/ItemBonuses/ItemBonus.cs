using System;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class ItemBonus : ItemBonusInterface, ICloneable
{
    public ItemBonusType itemBonusType;

    public ItemQuality ItemQuality { get; set; }

    public int RequiredNumberOfSetItemsForBonus { get; private set; }

    public ItemBonus SetRequiredNumberOfSetItemsForBonus(int numberOfItems)
    {
        RequiredNumberOfSetItemsForBonus = numberOfItems;
        return this;
    }

    public abstract void ApplyBonus(PlayerData playerData);

    public abstract void SetBonus(float value);

    public abstract float GetBonusValue();

    public abstract string Display();

    public virtual void UpgradeBonusFromBloodStone(float baseValue, int numberOfStones)
    {
        SetBonus(Item.BaseToUpgradedValueConverter(baseValue, numberOfStones, GetBloodStoneIncrease()));
    }

    protected virtual float GetBloodStoneIncrease()
    {
        return GameSettings.get().BloodStoneUpgradeIncrease;
    }

    public virtual int GetBonusWorth()
    {
        return 2;
    }

    protected string ApplyQualityColor(string text)
    {
        return ItemQuality == ItemQuality.Basic ? text : ItemQuality.GetColor(text);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public static ItemBonus GetTypeFromBonusType(ItemBonusType bonusType, ObscuredInt itemLevel, float value)
    {
        ItemBonus bonus;
        switch (bonusType)
        {
            case ItemBonusType.MaxHealth: bonus = new ItemBonusMaxHealth(itemLevel); break;
            case ItemBonusType.MaxStamina: bonus = new ItemBonusMaxStamina((int)value); break;
            case ItemBonusType.StaminaRegen: bonus = new ItemBonusStaminaRegen((int)value); break;
            case ItemBonusType.PiercingDamage: bonus = new ItemBonusPiercingDamage(itemLevel); break;
            case ItemBonusType.SlashinDamage: bonus = new ItemBonusSlashingDamage(itemLevel); break;
            case ItemBonusType.SpectralHunter: bonus = new ItemBonusSpectralHunter(itemLevel); break;
            case ItemBonusType.SpellDamage: bonus = new ItemBonusSpellDamage(itemLevel); break;
            case ItemBonusType.StunChance: bonus = new ItemBonusStunChance(itemLevel); break;
            case ItemBonusType.WeaponDamage: bonus = new ItemBonusWeaponDamage(itemLevel); break;
            case ItemBonusType.CriticalChance: bonus = new ItemBonusCritChance(itemLevel); break;
            case ItemBonusType.CriticalHitDamage: bonus = new ItemBonusCritDamage(itemLevel); break;
            case ItemBonusType.DodgeChance: bonus = new ItemBonusDodgeChance(itemLevel); break;
            case ItemBonusType.BlockChance: bonus = new ItemBonusBlockChance(itemLevel); break;
            case ItemBonusType.MaxFocus: bonus = new ItemBonusMaxFocus(itemLevel); break;
            case ItemBonusType.EquipmentMaxWeight: bonus = new ItemBonusEquipmentMaxWeight(itemLevel); break;
            default: throw new ArgumentException("No item bonus of type " + bonusType);
        }
        if (value > 0)
        {
            bonus.SetBonus(value);
        }
        return bonus;
    }
}
