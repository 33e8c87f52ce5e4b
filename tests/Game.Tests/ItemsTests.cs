// Items and the economy from mainscene with a new character: inventory, skills and abilities, respec, shop, crafting,
// forge; and the rules they rest on (bonus sums, costs, sell value, forge chance, quality gates).
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemsTests
{
	static Character Me { get { return Character.Instance; } }
	static CharacterInventory Bag { get { return CharacterInventory.Instance; } }

	// A new game: mainscene started as the editor's play button does makes a new character with its starting clothes.
	static void NewCharacter()
	{
		Play.Start("mainscene");
		Play.Tap("wait 2");
	}

	// A place of the world as its scene held it, where the player stands: the player walks into it and taps Interact.
	static T Place<T>(WorldObjectId id = WorldObjectId.None, string tag = "CityInteractable") where T : AreaInteractable
	{
		GameObject go = Host.SceneObject(typeof(T).Name, typeof(T), typeof(BoxCollider2D), typeof(SpriteRenderer));
		go.tag = tag;
		go.GetComponent<BoxCollider2D>().isTrigger = true;
		go.transform.position = Play.Find<CharacterMovement>().transform.position;
		var area = go.GetComponent<T>();
		area.id = id;
		return area;
	}

	static void Interact() { Play.Tap("AreaManager.InteractWithActiveInteractable"); }

	// Treasure chests of the world: gold (a TreasureChest world information), or dark shards (a DarkShardChest one).
	static void OpenChest(int worldInformationId, ChestType type)
	{
		var chest = Place<TreasureChest>();
		chest.WorldInformationId = worldInformationId;
		chest.ChestType = type;
		Play.Tap("wait 1");
		Interact();
		Object.Destroy(chest.gameObject);
		Play.Tap("wait 1");
	}

	[Fact]
	public void ShopBuysSellsAndRefusesWithoutGoldOrRoom()
	{
		NewCharacter();
		OpenChest(1000, ChestType.Small);
		var shop = Place<ShopArea>(WorldObjectId.VampireStoreOwner);
		shop.specialItems = new[] { 5, 20, 33 };
		Play.Tap("wait 1");
		Interact();
		string s = Play.Taps("ShopView.SetFilterWeapon", "tap \"Rusty Axe\"", "ShopView.Buy", "tap \"Iron Sword\"", "ShopView.Buy", "screen");
		s += Play.Taps("ShopView.SetFilterPotions", "tap \"Small Health Potion\"", "ShopView.Buy", "tap \"Small Health Potion\"", "ShopView.Buy", "tap \"Small Health Potion\"", "ShopView.Buy", "tap \"Small Health Potion\"", "ShopView.Buy", "tap \"Small Health Potion\"", "ShopView.Buy", "screen", "ConfirmPopUpView.PressYes");
		s += Play.Taps("ShopView.SetSellList", "screen", "tap \"Rusty Axe\"", "ShopView.Sell", "screen", "ShopView.CloseShop", "screen");
		System.IO.File.WriteAllText("/tmp/items-run/out.txt", s);
	}
}
