/*
 * Models a hand-held item such as a weapon or shield by adding a per-10-SP damage figure, a weapon
 * type, a hand setting and a list of combo actions to the base Item. LoadFromJson fills the base
 * fields first, then reads the actions and builds a default action from the first one. The blood
 * stone and quality overrides rescale the damage figure from the repository's base item while
 * Item.SetItemUpgrades runs. ItemSpecificValue, getDPS and getAttacksSummary then read the damage
 * figure and the actions, and the summary asks HandHeldAction for each damage number using the
 * wearer's Character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class HandHeld : Item
{
    public HandHeld() 
    {
        PrimaryType = PrimaryType.HandHeld;
    }

    /// <summary>
    /// Built by createHandHeldDefaultAction from the first action. It stays null when the item
    /// loads with no actions, and getAttacksSummary then leaves out the damage line under the name.
    /// </summary>
    public HandHeldAction defaultAction;

    /// <summary>
    /// Damage per 10 SP of cost. HandHeldAction scales it by the action's focus cost, so an action
    /// costing 20 deals twice this value times its modifier.
    /// </summary>
    public ObscuredFloat DamagePer10SP { get; set; }

    public WeaponType weaponType { get; set; }
    public HeldInHand heldInHand { get; set; }

    public List<HandHeldAction> actions = new List<HandHeldAction>();

    /// <summary>
    /// Shields get a quarter of the usual scalar in Item.calculateAndSetCost. Every other weapon
    /// type gets 1, which replaces the base rule that drops any armored hand-held item to 0.75.
    /// </summary>
    public override float getBaseScalar()
    {
        if (weaponType.Equals(WeaponType.Shield)) 
        {
          return 0.25f;
        }

      return 1f;
    }

    public override string GetTypeDescrition()
    {
        return weaponType.ToString();
    }

    /// <summary>
    /// Adds the base item's damage times the quality increase on top of the current value. It
    /// therefore relies on UpgradeFromBloodStone having already reset DamagePer10SP, and
    /// Item.SetItemUpgrades calls the two in that order.
    /// </summary>
    protected override void UpgradeItemQuality(Item baseItem, ItemQuality itemQuality)
    {

        if (baseItem is HandHeld)
        {
            HandHeld hhBaseItem = baseItem as HandHeld;
            DamagePer10SP += (hhBaseItem.DamagePer10SP * GameConstants.GetDamageIncreaseFromQuality(itemQuality));
        }


        base.UpgradeItemQuality(baseItem, itemQuality);
    }

    /// <summary>
    /// Recomputes the value from the base item instead of compounding it, at 5% per stone: a base
    /// of 10 with 2 stones gives 10 + 10 × 0.05 × 2 = 11.
    /// </summary>
    protected override void UpgradeFromBloodStone(Item baseItem, int amountOfStones)
    {
        base.UpgradeFromBloodStone(baseItem, amountOfStones);
        if (baseItem is HandHeld) 
        { 
            HandHeld hhBaseItem = baseItem as HandHeld;
            DamagePer10SP = hhBaseItem.DamagePer10SP + (hhBaseItem.DamagePer10SP * 0.05f * amountOfStones);
        }
    }

    /// <summary>
    /// Every underscore is replaced, so "sword_iron" becomes "sword_l_iron", and a name with two
    /// underscores gets two markers.
    /// </summary>
    public string getPrefabNameLeft() 
    {
        return this.Prefab.Replace("_", "_l_");
    }

    public string getPrefabNameRight()
    {
        return this.Prefab.Replace("_", "_r_");
    }

    /// <summary>
    /// Combines a super-linear damage term with the action-count modifier. With DamagePer10SP = 2
    /// this gives 2 + 2^2.7 ≈ 8.50, and with two actions 8.50 × 1.05 ≈ 8.92.
    /// </summary>
    public override ObscuredFloat ItemSpecificValue()
    {
        return (DamagePer10SP + ((float)Math.Pow(DamagePer10SP, 2.7f))) * GetActionCountModifier();
    }

    /// <summary>
    /// Only two or three actions raise the value, to 1.05 and 1.1. Zero actions, one action or more
    /// than three all yield 1.
    /// </summary>
    float GetActionCountModifier()
    {
        if (actions.Count == 0) 
        {
            return 1f;
        }
        else if (actions.Count == 1)
        {
            return 1f;
        }
        else if (actions.Count == 2)
        {
            return 1.05f;
        }
        else if (actions.Count == 3) 
        {
            return 1.1f;
        }

        return 1f;
    }

    /// <summary>
    /// Needs at least one action, since it reads actions[0]. The copy takes the item's name plus
    /// the first action's class, modifier, spread and type. FocusCost is left at 0 because
    /// isDefaultAction makes HandHeldAction use GameConstants.SPPerFreeStrike in its place.
    /// </summary>
    public void createHandHeldDefaultAction() 
    {
        HandHeldAction firstPrimaryAction = actions[0]; 
        defaultAction = new HandHeldAction();
        defaultAction.ActionName = Name; 
        defaultAction.BattleActClass = firstPrimaryAction.BattleActClass;
        defaultAction.DamageModifier = firstPrimaryAction.DamageModifier;   
        defaultAction.DamageSpread = firstPrimaryAction.DamageSpread; 
        defaultAction.DamageType = firstPrimaryAction.DamageType;   
        defaultAction.isDefaultAction = true;  
    }

    public override void LoadFromJson(JSONObject data, bool isShield = false)
    {
        // weaponType is read before the base call so that the shield flag can be passed on, which
        // makes the base scale armor by 1.5. The incoming isShield argument is not used.
        weaponType = H.ParseEnum<WeaponType>(H.GetJsonString(data, "weaponType", "None"));
        base.LoadFromJson(data, weaponType.Equals(WeaponType.Shield));
        DamagePer10SP = H.GetJsonFloat(data, "damagePer10SP", 1f);
        heldInHand = H.ParseEnum<HeldInHand>(H.GetJsonString(data, "heldInHand", "Both"));
     
        // The data must hold an "actions" array. It is read directly, without the fallback
        // defaults that the H helpers give the other fields.
        foreach (JSONObject jSONObject in data["actions"].list)
        {
            HandHeldAction action = HandHeldActionLoadFromJson(jSONObject);
            if (action != null)
            {
                actions.Add(action);
           }
       }

        // Guards createHandHeldDefaultAction, which needs actions[0] to exist.
        if (actions.Count > 0) 
        {
            createHandHeldDefaultAction();
        }


	}

    /// <summary>
    /// Missing keys fall back to defaults: a Swing action of Blunt type with modifier 1, no spread
    /// and cost 10. FocusCost is read from the "staminaCost" key.
    /// </summary>
    HandHeldAction HandHeldActionLoadFromJson(JSONObject actionJson)
    {
   
        HandHeldAction action = new HandHeldAction
        {
            ActionName = H.GetJsonString(actionJson, "actionName", "Missing"),
            BattleActClass = H.ParseEnum<BattleActClass>(H.GetJsonString(actionJson, "battleActClass", "Swing")),
            DamageType = H.ParseEnum<DamageType>(H.GetJsonString(actionJson, "damageType", "Blunt")),
            DamageModifier = H.GetJsonFloat(actionJson, "damageModifier", 1f),
            DamageSpread = H.GetJsonFloat(actionJson, "damageSpread", 0f),
            FocusCost = H.GetJsonInt(actionJson, "staminaCost", 10)
        };

        return action;

    }


    /// <summary>
    /// Builds color-tagged rich text. It starts with an optional header holding the colored name
    /// and the default action's damage range, then adds one block per action with its type, damage
    /// and focus cost, then optionally the bonuses. When compareItem is given, the action at the
    /// same index (or the compare item's last action) is fetched. With previewUpgrade, the
    /// difference in average damage is appended.
    /// </summary>
    public string getAttacksSummary(Character character, HandHeld compareItem = null, bool previewUpgrade = false, bool includeName = true, bool includeBonuses = true)
    {
        string empty = string.Empty;
        string str;

        if (includeName && defaultAction != null)
        {
            empty += string.Concat(new object[]
                                   {
                NameColorTagged,
                "\nDmg: ",
                   defaultAction.GetMinDamage(this, character),
                "-",
                defaultAction.GetMaxDamage(this, character),
                                "\n\n"
            });
		}
        else if (includeName)
        {
            empty += NameColorTagged + "\n\n";
        }


        empty += "[838b8b]Combo Attacks:[-]\n";
        int index = 0;
        foreach (HandHeldAction action in actions)
        {
            HandHeldAction handHeldAction = null;

            if (compareItem != null)
            {
                handHeldAction = compareItem.GetActionForPresentation(index++);
            }

            // Bleed and Poison types get a tinted type label, and other throws are underlined. The
            // checks run in order, so a bleeding throw is tinted rather than underlined.
            if (action.DamageType.Equals(DamageType.Bleed))
            {
                str = empty;
                empty = str + action.ActionName + " [[960707]" + action.DamageType.ToString() + "[-]]\n";
            }
            else if (action.DamageType.Equals(DamageType.Poison))
            {
                str = empty;
                empty = str + action.ActionName + " [[399600]" + action.DamageType.ToString() + "[-]]\n";
            }
            else if (action.BattleActClass.Equals(BattleActClass.Throw))
            {
                str = empty;
                empty = str + "[u]" + action.ActionName + "[/u]" + " [" + action.DamageType.ToString() + "]\n";
            }
            else
            {
                str = empty;
                empty = str + action.ActionName + " [" + action.DamageType.ToString() + "]\n";
            }

            // A single number is shown only when min and max agree, for example with zero spread
            // and no HardHitter skill bonus, because that bonus is added to the max alone.
            if (action.GetMinDamage(this, character) == action.GetMaxDamage(this, character))
            { 
                 empty += "[CA6868]" + action.GetDamage(this, character).ToString() + " Dmg[-]";
            }
            else
            {
                str = empty;
                empty = str + "[CA6868]" + action.GetMinDamage(this, character) + "-" + action.GetMaxDamage(this, character) + " Dmg[-]";

            }

            if (handHeldAction != null && previewUpgrade)
            {
                // Compares this action's average damage with the compared item's action, each
                // computed against its own item.
                empty += ItemPresentation.GetDiffString((action.GetMinDamage(this, character) + action.GetMaxDamage(this, character)) / 2f, (handHeldAction.GetMinDamage(compareItem, character) + handHeldAction.GetMaxDamage(compareItem, character)) / 2f);
            }

            empty += "\n";
            empty += "[6E9DD8FF]" + action.FocusCost.ToString() + " Focus[-]";

            // Separators go only between actions; the last action is found by comparing against
            // the list's last element.
            if (action != Enumerable.Last(actions))
                empty += "\n\n";
        }
        if (includeBonuses && this.Bonuses != null && this.Bonuses.Count > 0)
        {
            empty += "\n\n[838b8b]Bonus:[-]\n";
            foreach (ItemBonus bonuse in this.Bonuses)
            {
                empty += bonuse.Display();
                if (bonuse != Enumerable.Last<ItemBonus>((IEnumerable<ItemBonus>)this.Bonuses))
                    empty += "\n";
            }
        }

		


        return empty;
    }

    /// <summary>
    /// Adds up every StunChance bonus, and returns 0 when there are none.
    /// </summary>
    public float getStunChance()
    {
        float stunChance = 0;

        Bonuses.Where(x => x.itemBonusType == ItemBonusType.StunChance ).ToList().ForEach
        (x => {
            
            stunChance += x.GetBonusValue();
        });

        return stunChance;
    }

    /// <summary>
    /// Damage per single SP, rounded to one decimal: 25 gives 2.5.
    /// </summary>
    public float getDPS()
    {
        return (float) Math.Round((((float)DamagePer10SP / 10) ),1);
    }

    /// <summary>
    /// Copies the list, then clamps the index. Past the end it returns the last action, and it
    /// returns null only for an empty list, so a compare item with fewer actions still pairs with
    /// something.
    /// </summary>
    public HandHeldAction GetActionForPresentation(int index)
    {
        List<HandHeldAction> actionList = this.actions.ToList();
        if (actionList.Count == 0)
        {
            return null;
        }
        if (actionList.Count > index)
        {
            return actionList[index];
        }
        return  actionList[actionList.Count-1];
    }
}
