/*
 * Extension helpers for item quality display, slot and enemy category tests, random list picks,
 * copying item lists, swapping list entries and building a scene hierarchy path. Each works only
 * on its arguments and shares no state.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public static class ExtensionMethods
{
	/// <summary>
	/// Basic hides the sprite and stops. Improved, Superior and Pristine show it with a bronze,
	/// silver or gold shield. Any other value leaves the sprite as it was.
	/// </summary>
	public static void SetItemQualitySprite(this ItemQuality itemQuality, UISprite sprite)
	{
		if (itemQuality == ItemQuality.Basic)
		{
			sprite.gameObject.SetActive(false);
			return;
		}
		if (itemQuality == ItemQuality.Improved)
		{
			sprite.gameObject.SetActive(true);
			sprite.spriteName = "bronze_shield";
		}
		else if (itemQuality == ItemQuality.Superior)
		{
			sprite.gameObject.SetActive(true);
			sprite.spriteName = "silver_shield";
		}
		else if (itemQuality == ItemQuality.Pristine)
		{
			sprite.gameObject.SetActive(true);
			sprite.spriteName = "gold_shield";
		}
	}

	//MISC
	public static bool IsUsuableItemSlot(this ItemSlotType slot)
	{	
		return (slot == ItemSlotType.UsableItem1 || slot == ItemSlotType.UsableItem2 
			||
			slot == ItemSlotType.UsableItem3 || slot == ItemSlotType.UsableItem4 
			||
			slot == ItemSlotType.UsableItem5);
	}
		
	public static bool IsLepriconEnemy(this EnemyEnum enemy)
	{
		return 
			(
				enemy == EnemyEnum.LEPRICONGOLD
				||
				enemy == EnemyEnum.LEPRICONITEMS
				||
				enemy == EnemyEnum.LEPRICONXP
			);
	}
		
	/// <summary>
	/// Wraps the text in an NGUI [RRGGBB]...[-] color tag. Null or empty text falls back to the
	/// enum name, so Superior with no text gives "[BAB5B5]Superior[-]". Unknown values get black,
	/// the same as Basic.
	/// </summary>
	public static string GetColor(this ItemQuality itemQuality, string text = "")
	{
		if (string.IsNullOrEmpty(text))
			text = itemQuality.ToString(); //enum tostring

		switch (itemQuality)
		{
		case ItemQuality.Basic:
			return "[000000]" + text + "[-]";
		case ItemQuality.Improved:
			return "[945f33]" + text + "[-]";
		case ItemQuality.Superior:
			return "[BAB5B5]" + text + "[-]";
		case ItemQuality.Pristine:
			return "[D79C40]" + text + "[-]";
		default:
			return "[000000]" + text + "[-]";
		}
	}  

	public static T GetRandomFromList<T>(this List<T> list)
	{
		if (list.Count == 0)
			return default(T);

		return list[H.RangeRandom(0, list.Count)];
	}

	public static T GetRandomFromListRemoveUsed<T>(this List<T> list)
	{
		if (list.Count == 0)
			return default(T);
		var res = list.GetRandomFromList();
		// A null result is not removed. That covers a null element and also default(T) for
		// reference types. Remove deletes the first equal entry, so with duplicates that entry may
		// not be the one at the drawn index.
		if (res != null)
		{
			list.Remove(res);
		}
		return res;
	}

	public static List<Item> CloneItemCollection(this IEnumerable<Item> collection)
	{
		List<Item> clone = new List<Item>();
		foreach (var item in collection) {
			clone.Add((Item)item.Clone());
		}

		return clone;
	}  

	public static void Swap<T>(this IList<T> list, int indexA, int indexB)
	{
		T tmp = list[indexA];
		list[indexA] = list[indexB];
		list[indexB] = tmp;
	}

	public static string GetGameObjectPath(this UnityEngine.GameObject obj) 
	{
		// Walks up the parents and prepends each name. A child "B" under root "A" yields "/A/B".
		string path = "/" + obj.name;
		while (obj.transform.parent != null) {
			obj = obj.transform.parent.gameObject;
			path = "/" + obj.name + path;
		}
		return path;
	}
}
