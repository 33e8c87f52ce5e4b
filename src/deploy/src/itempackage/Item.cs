/*
 * Base class for items. It holds identity, presentation, armor, weight, level, rarity, bonuses and
 * resistances, and derives cost, sell value and asset paths from them. LoadFromJson fills the
 * stored fields and calculateAndSetCost prices the item from them. SetItemUpgrades re-derives
 * stats from the repository's base item with the same ID, applying blood stones before quality.
 * Subclasses such as HandHeld hook in through the virtual upgrade, scalar and value methods.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json.Linq;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Item : ICloneable
{
    /// <summary>
    /// Running total used by calculateAndSetCost across its steps.
    /// </summary>
    private ObscuredFloat tempCost;

    private ObscuredInt cost;

    public ObscuredInt ID { get; set; }

    public string Name { get; set; }

    public string NameColorTagged
    {
        get
        {
            return GetColorTag() + Name + "[-]";
        }
    }

    public string Prefab { get; set; }

    public PrimaryType PrimaryType { get; set; }

    public ItemQuality Quality { get; private set; }

    public SecondaryItemType SecondaryItemType { get; set; }

    public ObscuredInt BloodStones { get; private set; }

    /// <summary>
    /// Reads prefer a nonzero price from GameConstants.GetDynamicItemCost for this ID and otherwise
    /// fall back to the stored cost. Because Cost += reads through this getter, an upgrade on an
    /// item with a dynamic price builds on that price.
    /// </summary>
    public ObscuredInt Cost
    {
        get
        {

		int dynamicCost = GameConstants.GetDynamicItemCost(this.ID);
		if (dynamicCost == 0) 
		{
			return this.cost;
		}
			return dynamicCost;

        }
        private set
        {
            cost = value;
        }
    }

    public List<Resistance> Resistances = new List<Resistance>();
    public List<ItemBonus> Bonuses = new List<ItemBonus>();
    public ObscuredInt InventorySlotPlace { get; set; }

    public ObscuredFloat Armor;
    public ObscuredInt PriceArmor;

    public ObscuredFloat Weight { get; set; }

    public ObscuredInt ItemLevel { get; set; }

    public ItemRarity Rarity { get; set; }

    public virtual string GetTypeDescrition()
    {
        return string.Empty;
    }

    public ObscuredInt ItemSetID { get; set; }

    /// <summary>
    /// Looks up the unmodified item by ID and rebuilds stats from it. The blood stone step must run
    /// first: it resets armor, cost and bonuses from the base values and swaps in copied bonus and
    /// resistance lists, which the quality step then adds to.
    /// </summary>
    public void SetItemUpgrades(int numberOfBloodStones, ItemQuality itemQuality)
    {
        Item baseItem = Singleton<ItemRepository>.Instance.GetItem((int)ID);
        UpgradeFromBloodStone(baseItem, numberOfBloodStones);
        UpgradeItemQuality(baseItem, itemQuality);
    }

    #region Blood Stone + Quality + Cost / Value Calculations
    /// <summary>
    /// Stats are recomputed from the base item instead of compounded, so calling this again with a
    /// different stone count replaces the earlier result.
    /// </summary>
    protected virtual void UpgradeFromBloodStone(Item baseItem, int numberOfBloodStones)
    {
        BloodStones = numberOfBloodStones;
        Armor = (float)BaseToUpgradedValueConverter((float)baseItem.Armor, numberOfBloodStones, -1f);
        PriceArmor = BaseToUpgradedValueConverter((int)baseItem.PriceArmor, numberOfBloodStones, -1f);
        Cost = BaseToUpgradedValueConverter((int)baseItem.Cost, numberOfBloodStones, -1f);
        UpgradeBonus(baseItem, numberOfBloodStones);
        UpgradeResistance(baseItem, numberOfBloodStones);
    }

    /// <summary>
    /// A quality whose underlying value is zero, or any usable item, is left unchanged. Otherwise
    /// bonuses not marked Basic are dropped and the rest grow by the quality increase. Cost and
    /// armor grow by a fraction of the base values, each resistance gains a flat amount, and a
    /// max-health bonus for the new quality is appended.
    /// </summary>
    protected virtual void UpgradeItemQuality(Item baseItem, ItemQuality itemQuality)
    {
        if (itemQuality != 0 && PrimaryType != PrimaryType.UsableItem)
        {
            var qualityBonuses = Bonuses.Where(x => !x.ItemQuality.Equals(ItemQuality.Basic)).ToList();
            foreach (var bonus in qualityBonuses)
            {
                Bonuses.Remove(bonus);
            }
            var quality = (int)itemQuality - (int)Quality;
            Cost += (int)((int)baseItem.Cost * GameConstants.GetCostIncreaseFromQuality(itemQuality));
            Armor += ((float)baseItem.Armor * GameConstants.GetArmorIncreaseFromQuality(itemQuality));
            foreach (var res in Resistances)
            {
                res.Amount += GameConstants.GetResIncreaseFromQuality(itemQuality);
            }
            foreach (var bonus in Bonuses)
            {
                bonus.SetBonus(bonus.GetBonusValue() + GameConstants.GetItemQualityBonusIncrease(bonus.itemBonusType, itemQuality));
            }

            Bonuses.Add(new ItemBonusMaxHealth(itemQuality, ItemLevel));
            Quality = itemQuality;
        }
    }

    /// <summary>
    /// Clones each bonus into a new list before upgrading, so the objects shared with a
    /// MemberwiseClone source stay untouched. Only bonuses that have a Basic counterpart of the
    /// same type on the base item are upgraded; the others keep their value.
    /// </summary>
    void UpgradeBonus(Item baseItem, int numberOfBloodstones)
    {
        var newBonusList = new List<ItemBonus>();

        for (int i = 0; i < Bonuses.Count(); i++)
        {
            newBonusList.Add(Bonuses[i].Clone() as ItemBonus);
        }

        Bonuses = newBonusList;

        foreach (ItemBonus newBonus in newBonusList)
        {
            ItemBonus baseBonus = baseItem.Bonuses.Where(x => x.itemBonusType == newBonus.itemBonusType && x.ItemQuality.Equals(ItemQuality.Basic)).FirstOrDefault();
            if (baseBonus != null)
            {
                newBonus.UpgradeBonusFromBloodStone(baseBonus.GetBonusValue(), numberOfBloodstones);
            }

        }


    }
    /// <summary>
    /// Pairs resistances by position, so the base item must list at least as many resistances in
    /// the same order. A shorter base list makes the index throw.
    /// </summary>
    void UpgradeResistance(Item baseItem, int numberOfBloodstones)
    {
        var newResList = new List<Resistance>();

        for (int i = 0; i < Resistances.Count(); i++)
        {
            newResList.Add(Resistances[i].Clone() as Resistance);

        }

        Resistances = newResList;

        for (int i = 0; i < newResList.Count(); i++)
        {
            Resistance baseRes = baseItem.Resistances[i];
            newResList[i].UpgradeResistanceFromBloodStone(baseRes.Amount, numberOfBloodstones);
        }
    }

    List<Resistance> GetNewResistanceList()
    {
        var newResList = new List<Resistance>();

        for (int i = 0; i < Resistances.Count(); i++)
        {
            newResList.Add(Resistances[i].Clone() as Resistance);

        }

        return newResList;
    }

    /// <summary>
    /// -1 means "use GameSettings.BloodStoneUpgradeIncrease". Each stone adds the same fraction of
    /// the base: 100 with an increase of 0.1 and 3 stones gives 130.
    /// </summary>
    public static float BaseToUpgradedValueConverter(float baseValue, int numberOfStones, float overrideGameConstant = -1f)
    {
        var increase = GameSettings.get().BloodStoneUpgradeIncrease;
        if (overrideGameConstant != -1f)
        {
            increase = overrideGameConstant;
        }
        return (baseValue + (baseValue * increase * numberOfStones));
    }

    /// <summary>
    /// Convert.ToInt32 rounds to the nearest integer, with ties going to even, instead of
    /// truncating.
    /// </summary>
    public static int BaseToUpgradedValueConverter(int baseValue, int numberOfStones, float overrideGameConstant = -1f)
    {
        return System.Convert.ToInt32(BaseToUpgradedValueConverter((float)baseValue, numberOfStones, overrideGameConstant));
    }

    /// <summary>
    /// Item level plus 3, plus a rarity step. Level 2 Rare gives 6 and level 2 Mythic gives 20;
    /// other rarities add nothing.
    /// </summary>
    public virtual int getItemLevelForBaseCalc()
    {
        int itemLevel = this.ItemLevel + 3;

        switch (this.Rarity)
        {
            case ItemRarity.Rare:
                itemLevel += 1;
                break;
            case ItemRarity.Unique:
                itemLevel += 3;
                break;
            case ItemRarity.Legendary:
                itemLevel += 5;
                break;
            case ItemRarity.Set:
                itemLevel += 5;
                break;
            case ItemRarity.Mythic:
                itemLevel += 15;
                break;
            default:
                break;
        }

        return itemLevel;

    }

    public string GetQualityBackground()
    {
        if (Quality == ItemQuality.Improved)
        {
            return "itemquality 1 ver1";
        }
        else if (Quality == ItemQuality.Superior)
        {
            return "itemquality 2 ver1";
        }
        else if (Quality == ItemQuality.Pristine)
        {
            return "itemquality 3 ver1";

        }
        else { 
            return string.Empty;
        }
    }


    /// <summary>
    /// Armored hand-held items get 0.75 of the level-based cost term; everything else gets 1.
    /// </summary>
    public virtual Single getBaseScalar()
    {
        if (this.PrimaryType.Equals(PrimaryType.HandHeld) && this.Armor > 0f)
        {
            return 0.75f;
        }
        return 1f;
    }


    public float getBonusesWorth()
    {
        return this.Bonuses.Select(x => x.GetBonusWorth()).Sum() * getBonusCostModifier();
    }

    /// <summary>
    /// Grows with (ItemLevel + 1)^1.92 times GetItemBonusModifier. Level 0 gives 2, and level 9
    /// gives about 10^1.92 × 2 ≈ 166.
    /// </summary>
    public float getBonusCostModifier()
    {
        return Mathf.Pow(((int)ItemLevel + 1), 1.92f) * GetItemBonusModifier();
    }

    /// <summary>
    /// Shared by all items and given a fixed seed, so a run that prices items in the same order
    /// gets the same fluctuations, while a different order changes them.
    /// </summary>
    static System.Random rDeter = new System.Random(20180415); 

    /// <summary>
    /// Adds a squared PriceArmor term and a level term (exponent 2.1 for armor, 2.71 for weapons)
    /// scaled by getBaseScalar, then bonus worth and 1.5 per resistance point. It subtracts 12 for
    /// items that are not jewelry or usable, applies a random factor, subtracts 45 for weapons or
    /// 17 otherwise, and floors the result at 10. A level-6 weapon's level term alone is 6^2.71 ≈
    /// 129.
    /// </summary>
    public virtual void calculateAndSetCost()
    {

        tempCost = 0.0f; 

        tempCost += (float)Math.Pow(PriceArmor, 2);

        if (IsArmor())
        {
            tempCost += Mathf.Pow(this.getItemLevelForBaseCalc(), 2.1f);
        }
        else if (IsWeapon())
        {
            tempCost += Mathf.Pow(this.getItemLevelForBaseCalc(), 2.71f);
        }
     
        tempCost *= this.getBaseScalar();

        tempCost += this.getBonusesWorth();
        tempCost += (Resistances.Sum(x => x.Amount) * 1.5f);

        if (!this.PrimaryType.Equals(PrimaryType.Necklace) &&
            !this.PrimaryType.Equals(PrimaryType.Ring) &&
            !this.PrimaryType.Equals(PrimaryType.UsableItem))
        {
            tempCost -= 12f;
        }

        // Next excludes its upper bound, so the factor runs from 0.94 to 1.05 in steps of 0.01.
        float fluctuation = rDeter.Next(94, 106) / 100.0f;

        tempCost *= fluctuation;

        if (this.IsWeapon())
        {
            tempCost -= 45f;
        }
        else
        {
            tempCost -= 17f;
        }

        tempCost = Mathf.Clamp(tempCost, 10f, Single.MaxValue);

        // Stores into the backing field; a nonzero dynamic cost for this ID still overrides it
        // when read.
        this.cost = Convert.ToInt32(tempCost);

	}

    string GetColorTag()
    {
        return Rarity.GetColorString();
    }

    public string GetQualityString() 
    {
        return Quality.GetColor(Quality.ToString());
    }

    public virtual ObscuredFloat ItemSpecificValue()
    {
        return 0;
    }

    /// <summary>
    /// Falls linearly from 1.28 at weight 0 to 1.0 at weight 10 (weight 5 gives 1.14). It is
    /// clamped to 0–1.28, so weights above about 45.7 give 0.
    /// </summary>
    public float WeightModifier()
    {
        float Max = 1.28f;

        var wModifier = Max - ((float)Weight * (Max - 1f) / 10);

        return Mathf.Clamp(wModifier, 0f, Max);
    }

    public virtual ObscuredFloat GetItemBonusModifier()
    {
        return 2f;
    }

    /// <summary>
    /// Usable items sell for 10% of Cost, truncated, which can be 0. Others sell for 12%,
    /// truncated, with a minimum of 1, so a cost of 50 sells for 6.
    /// </summary>
    public virtual int GetSellValue()
    {
        if (PrimaryType.Equals(PrimaryType.UsableItem))
        {
            return (int)((int)Cost * 0.1f);
        }
        else
        {
            int val = (int)((int)Cost * 0.12f);
            if (val < 1)
            {
                return 1;
            }
            else
            {
                return val;
            }
        }
    }

    public float GetWeightRounded()
    {
        return (float) Math.Round((double)(float)Weight, 1);
    }
    #endregion

    #region Determine Item Type 

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a HandHeld counts as armor only when its Armor is
    /// positive.
    /// </summary>
    public bool IsArmor()
    {
        return this.PrimaryType.Equals(PrimaryType.BackArmor) ||
            this.PrimaryType.Equals(PrimaryType.ChestArmor) ||
            this.PrimaryType.Equals(PrimaryType.FeetArmor) ||
            this.PrimaryType.Equals(PrimaryType.HeadArmor) ||
            this.PrimaryType.Equals(PrimaryType.GloveArmor) ||
            this.PrimaryType.Equals(PrimaryType.LegArmor) ||
            this.PrimaryType.Equals(PrimaryType.HandHeld) && this.Armor > 0f;
    }

    /// <summary>
    /// A hand-held item with Armor below 1 counts as a weapon.
    /// </summary>
    public bool IsWeapon()
    {
        return this.PrimaryType.Equals(PrimaryType.HandHeld) && this.Armor < 1f;
    }

    /// <summary>
    /// Only the first resistance's amount is checked.
    /// </summary>
    public bool HasAnyResistanceValues()
    {
        return this.Resistances != null && this.Resistances.Count > 0 && (Resistances.FirstOrDefault().Amount) > 0;
    }

    /// <summary>
    /// These types get a gender suffix in icon and prefab paths; back armor does not.
    /// </summary>
    public bool IsGenderDependant()
    {
        return  this.PrimaryType.Equals(PrimaryType.ChestArmor) ||
            this.PrimaryType.Equals(PrimaryType.FeetArmor) ||
            this.PrimaryType.Equals(PrimaryType.HeadArmor) ||
            this.PrimaryType.Equals(PrimaryType.GloveArmor) ||
            this.PrimaryType.Equals(PrimaryType.LegArmor);
    }

    #endregion

    #region Prefab and Graphics Stuff

    public virtual GameObject GetPrefab(Character character)
    {
        return Resources.Load(this.GetPrefabPath(character), typeof(GameObject)) as GameObject;
    }

    public virtual Texture2D GetIconTexture(Character character)
    {
        return Resources.Load<Texture2D>(this.GetIconPath(character));
    }

    /// <summary>
    /// Builds a path under a Resources folder: a HeadArmor with prefab "helm" for a female
    /// character gives "ItemIcons/HeadArmor/helm_f".
    /// </summary>
    protected string GetIconPath(Character character)
    {
        string iconPath = "ItemIcons/" + PrimaryType + "/" + Prefab;
        if (IsGenderDependant())
        {
            iconPath += GetGenderString(character);
        }
        return iconPath;
    }

    protected string GetPrefabPath(Character character)
    {
        string prefabPath =  "ItemPrefabs/" + PrimaryType + "/" + Prefab;
        if (IsGenderDependant())
        {
            prefabPath += GetGenderString(character);
        }
        return prefabPath;
    }

    /// <summary>
    /// Uses the global Character singleton to pick the gendered icon, and expects picObject to
    /// carry a UITexture.
    /// </summary>
    public void RenderItemInGui(Transform picObject)
    {
        var texture = GetIconTexture(Singleton<Character>.Instance);
        var texture_CM = picObject.GetComponent<UITexture>();
        texture_CM.mainTexture = texture;
        

    }

	#endregion

    /// <summary>
    /// Shallow copy: the Bonuses and Resistances lists and their elements are shared with the
    /// source until UpgradeBonus and UpgradeResistance replace them.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    #region Json Parsing
    /// <summary>
    /// Method loads the specifed item from Serialized json format
    /// </summary>
    /// <param name="data">item json object that is being loaded from the Serialized json file</param>
    public virtual void LoadFromJson(JSONObject data, bool isShield = false)
    {
        ID = H.GetJsonInt(data, "id", 0);
        Name = H.GetJsonString(data, "name", "Name missing");
        Cost = H.GetJsonInt(data, "cost", 0);
        Prefab = H.GetJsonString(data, "prefab", "default");
        // ItemType has no fallback; it must be present and parse as a PrimaryType.
        PrimaryType = H.ParseEnum<PrimaryType>(data["ItemType"].str);
        Armor = H.GetJsonInt(data, "armor", 0);
        // Shields get 1.5× armor rounded to a whole number, so 8 becomes 12.
        if (isShield)
        {
            Armor = Mathf.RoundToInt(Armor * 1.5f);
        }

        PriceArmor = H.GetJsonInt(data, "pricearmor", 0);
        Weight = H.GetJsonFloat(data, "weight", 0);

        ItemLevel = H.GetJsonInt(data, "itemLevel", 0);
        Rarity = H.ParseEnum<ItemRarity>(H.GetJsonString(data, "rarity", "0"));

        if(data.keys.Contains("bonuses")) {
			
            foreach(JSONObject obj in data["bonuses"].list) {
                ItemBonusType bonusType = H.ParseEnum<ItemBonusType>(obj["bonustype"].str);
                // The bonus value is truncated to a whole number before use.
                float value = (int)obj["bonusvalue"].f;
                Bonuses.Add(ItemBonus.GetTypeFromBonusType(bonusType, ItemLevel, value));
			}
            // Sorted by display text so bonuses are listed in a stable order.
            Bonuses = Bonuses.OrderBy(x => x.Display()).ToList();
        }

        if(data.keys.Contains("resistances")) {
			
            foreach(JSONObject obj in data["resistances"].list) {
                DamageType resType = H.ParseEnum<DamageType>(obj["damagetype"].str);
                // Read as an integer, so resistance amounts from JSON are whole numbers.
                float value = (int)obj["resistancevalue"].i;
                Resistances.Add(new Resistance(resType, (value)));
			}
		}
	}

    #endregion

    

    public virtual void wear(CharacterAppearanceController cac) { }

    /// <summary>
    /// Gives "_f" for female characters and "_m" otherwise.
    /// </summary>
    protected string GetGenderString(Character character)
    {
        return !character.IsFemale ? "_m" : "_f";
    }
}
