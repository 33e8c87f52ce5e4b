using System.Collections.Generic;
using UnityEngine;

public static class DisplayCosmeticsHelper
{
	static int[] GetBonuses(CosmeticItem item)
	{
		if (item == null)
		{
			return new int[5];
		}
		return new int[] { item.Bonus1, item.Bonus2, item.Bonus3, item.Bonus4, item.Bonus5 };
	}

	// Shows one bonus object per bonus the wings give (its label holds the value) and explains them.
	public static void SetBonuses(CosmeticItem item, GameObject bonus1, GameObject bonus2, GameObject bonus3, GameObject bonus4, GameObject bonus5, UILabel explanationLabel)
	{
		int[] bonuses = GetBonuses(item);
		GameObject[] bonusObjects = { bonus1, bonus2, bonus3, bonus4, bonus5 };
		List<string> lines = new List<string>();
		for (int i = 0; i < bonusObjects.Length; i++)
		{
			SetBonusObject(bonusObjects[i], bonuses[i]);
			if (bonuses[i] != 0)
			{
				lines.Add("Bonus " + (i + 1) + ": +" + bonuses[i]);
			}
		}
		explanationLabel.text = string.Join("\n", lines.ToArray());
	}

	// The bonus sprites ("bonus1".."bonus5") on a cosmetic's button in the store list.
	public static void SetBonusUi(CosmeticItem item, GameObject cosmeticItem)
	{
		int[] bonuses = GetBonuses(item);
		for (int i = 0; i < bonuses.Length; i++)
		{
			Transform sprite = cosmeticItem.transform.Find("bonus" + (i + 1));
			if (sprite != null)
			{
				SetBonusObject(sprite.gameObject, bonuses[i]);
			}
		}
	}

	public static void DisableAllBonusSprites(GameObject cosmeticItem)
	{
		SetBonusUi(null, cosmeticItem);
	}

	static void SetBonusObject(GameObject bonusObject, int value)
	{
		bonusObject.SetActive(value != 0);
		UILabel label = bonusObject.GetComponentInChildren<UILabel>(true);
		if (label != null && value != 0)
		{
			label.text = "+" + value;
		}
	}
}
