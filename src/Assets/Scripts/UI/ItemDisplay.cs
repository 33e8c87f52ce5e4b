/*
 * Builds NGUI colour-tagged text for an item tooltip. When previewUpgrade is set, armor, bonuses,
 * resistances and weapon damage are each followed by a coloured difference against itemCompare.
 * GetDiffString does the rounding and colouring for all of these comparisons.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ItemPresentation {

	Item item;
	Item itemCompare;
	/// <summary>
	/// When true, itemCompare must be non-null, since the armor, bonus, resistance and damage paths
	/// read it.
	/// </summary>
	public bool previewUpgrade;
	
	public ItemPresentation(Item itemToPresent, Item compareItem = null){
		item = itemToPresent;
		itemCompare = compareItem;
	}
	
	// Including bsString
	public string GetName(){
		return item.NameColorTagged;
	}

	public string GetNameAndUpgrade(){
		return GetName() + " " + GetUpdgradeString ();
	}

	/// <summary>
	/// A zero count gives an empty string instead of "0".
	/// </summary>
	public string GetBloodStoneString(){
		if (item.BloodStones == 0)
			return string.Empty;
		return item.BloodStones.ToString ();
	}

	public Texture GetTexture(){
		return item.GetIconTexture (Character.Instance);
	}

	public string GetItemPresentationAndName(){
		string result = item.NameColorTagged + "\n";
		result += GetItemPresentation ();
		return result;
	}

	/// <summary>
	/// Get a string representing the weight in kg.
	/// </summary>
	/// <returns>
	/// Returns a string representing the weight in kg.
	/// </returns>
	public string GetWeightString(){
		string result = string.Empty;
		// Formats with one decimal and a trailing space, for example 2.5 gives "2.5 kg ".
		result += item.GetWeightRounded ( ).ToString ("0.0") + " kg ";
		return result;
	}

	public string GetUpdgradeString(){
		// Example: 2 bloodstones with previewUpgrade gives "[d85e35]+3[-]". Zero without preview
		// gives an empty string.
		ObscuredInt showUpgraded = item.BloodStones;
		if (previewUpgrade)
			showUpgraded ++;
		if (showUpgraded == 0) {
			return string.Empty;
		}
		return "[d85e35]+" + showUpgraded + "[-]";
	}

	public string GetItemPresentation(){
		string result = string.Empty;
		if (item.Armor > 0f)
			result = result +  GetArmorString () + "\n\n";
		// Damage of weapon type if any

		if (item.PrimaryType == PrimaryType.HandHeld) {
            result = result + GetWeaponString() + "\n\n";
        }

        if (item.Bonuses.Count > 0) {
            result += "[838b8b]Bonus:[-]\n";
		}
		
		if(item.HasAnyResistanceValues()){
			result += GetResistanceString();
		} 
		// i pairs each bonus with the one at the same index in itemCompare. If the compare item
		// has fewer bonuses, the value is compared against 0.
		int i = 0;
		foreach (ItemBonus b in item.Bonuses) {
			if (previewUpgrade) {
				result += b.Display ();
				float mainValue = b.GetBonusValue();
				float compareValue = 0f;
				if(itemCompare.Bonuses.Count > i)
					compareValue = itemCompare.Bonuses[i].GetBonusValue();
				result += GetDiffString (mainValue, compareValue);
				result += "\n";
			} else {
				result = result +  b.Display() + "\n";
			}
			i++;
		}

		if (item.PrimaryType == PrimaryType.UsableItem) {
			result += GetPotionSpecificDesc();
		}

		return result;
	}

	private string GetPotionSpecificDesc(){
		if (item.ID == GameConstants.TravelPotionId) {
			return "Fast travel.";
		} else if(item.ID == GameConstants.IncreaseEncounterPotionId){
			return "Increase encounter rate for enemies.";
		}
		return string.Empty;
	}

	/// <summary>
	/// Get a string representing the armor of the current item. 
	/// </summary>
	/// <returns>
	/// Returns a string representing the armor of the current item. 
	/// </returns>
	private string GetArmorString(){
		string result = string.Empty;
		result = result + "Armor: " + item.Armor.ToString("0.#");
		if (previewUpgrade) {
			result += GetDiffString(item.Armor, itemCompare.Armor);
		}
		return result;
	}
	
	private string GetWeaponString(){
		// The cast assumes a HandHeld; GetItemPresentation calls this only for
		// PrimaryType.HandHeld.
		HandHeld h = (HandHeld)item;
		HandHeld compHeld = (HandHeld)itemCompare;
		return h.getAttacksSummary(Character.Instance, compHeld, previewUpgrade, false, false);
	}

	public string getDefaultDmg(){
		if (item is HandHeld) {
			HandHeld h = (HandHeld)item;
			HandHeld compHeld = (HandHeld)itemCompare;
			if (h.defaultAction == null) return string.Empty;
			int minDmg = h.defaultAction.GetMinDamage(h, Character.Instance);
			int maxDmg = h.defaultAction.GetMaxDamage(h, Character.Instance);
			if (previewUpgrade) {
				int minDmgCompare = h.defaultAction.GetMinDamage(compHeld, Character.Instance);
				int maxDmgCompare = h.defaultAction.GetMaxDamage(compHeld, Character.Instance);
				// Compares the average of min and max. Example: 10-20 against 8-16 gives 15 and
				// 12, and GetDiffString returns "([00FF00]+3[-])" with no leading space.
				return "Dmg: " + minDmg + "-" + maxDmg + GetDiffString((minDmg + maxDmg) / 2f, (minDmgCompare + maxDmgCompare) / 2f, false, true, true);
			}else 
				return "Dmg: " + minDmg + "-" + maxDmg;
		}
		return string.Empty;
	}
	private string GetResistanceString(){
		string result = string.Empty;
		int i = 0;
		foreach (Resistance r in item.Resistances) {
			if (previewUpgrade)
                result += r.DamageType + " Resistance: +" + decimal.Round ((decimal)(float)r.GetResistance, 1) +  GetDiffString(r.GetResistance, itemCompare.Resistances[i].Amount) + "\n";
			else
                result += r.DamageType + " Resistance: +" + decimal.Round ((decimal)(float)r.GetResistance, 1) + "\n";
            i++;
		}
		return result;
	}
    /// <summary>
    /// Rounds both values to 1 decimal, or 2 with allowSeveralDecimal, before subtracting. A gain
    /// below the threshold (0.1, or 0.05 for a fractional difference) returns only the optional
    /// space. Example: 5.04 against 5.0 rounds to 0 and gives " ". With allowSeveralDecimal, 5.07
    /// against 5.0 gives " ([00FF00]+0.07[-])".
    /// </summary>
    public static string GetDiffString(float mainValue, float compareValue, bool invertValues = false, bool skipSpace = false, bool allowSeveralDecimal = false){

		decimal decimalMain = (decimal)mainValue;
		decimal decimalCompare = (decimal)compareValue;

		
		int round = 1;
		if (allowSeveralDecimal)
			round = 2;
		decimal difference = decimal.Round(decimalMain, round) - decimal.Round(decimalCompare, round);

		string returnString = string.Empty;
		if (!skipSpace)
			returnString = " ";
		// A whole-number difference falls to the else branch even with allowSeveralDecimal, so
		// 3.00 prints as "3".
		if (allowSeveralDecimal && difference % 1 != 0) {// Added % 1 to make it many decimal points
			if (difference >= 0.05M) {
				return returnString + "(" + GetPosColor (invertValues) + "+" + difference.ToString ("0.0#") + "[-])";
			} else if (difference < 0) {
				return returnString +  "(" + GetNegColor (invertValues) + difference.ToString ("0.0#") + "[-])";
			}
		}
		else {
			if (difference >= 0.1M)
			return returnString +  "(" + GetPosColor (invertValues) + "+" + difference.ToString ("0.#") + "[-])";
			else if (difference < 0)
			return returnString +  "(" + GetNegColor (invertValues) + difference.ToString ("0.#") + "[-])";
		}
		return returnString;
	}
	/// <summary>
	/// Gains are green and losses are orange-red; invertValues swaps them. Each colour method calls
	/// the other with false, so the recursion stops after one step.
	/// </summary>
	static string GetNegColor(bool invertValues){
		if (invertValues)
			return GetPosColor (false);
		return "[d85e35]";
	}

	static string GetPosColor(bool invertValues){
		if (invertValues)
			return GetNegColor (false);
		return "[00FF00]";
	}

	private string GetHandHeldActionString(HandHeld w){
		int i = 0;
		string atkSummary = string.Empty;
		foreach (HandHeldAction hha in w.actions) {
			atkSummary += hha.DamageType.ToString ();
			i++;
			// Skipping the separator after the last action avoids a trailing slash, for example
			// "Slash/Pierce".
			if (i == w.actions.Count)
				continue;
			atkSummary += "/";
		}
		return atkSummary;
	}
}
