// Items and the economy from mainscene with a new character: inventory, skills and abilities, respec, shop, crafting,
// forge; and the rules they rest on (bonus sums, costs, sell value, forge chance, quality gates).
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemsTests
{
	static Character Me { get { return Character.Instance; } }
	static CharacterInventory Bag { get { return CharacterInventory.Instance; } }

	// Mira, a new character, in the world (title screen, terms, creation, the intro skipped).
	static void NewCharacter()
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 5", "UIInput.Set Mira", "tap isFemale",
			"CreateCharacterController.NextButtonClicked", "CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 3");
	}

	// The village store (an axe, a sword, small potions) where the player stands; its buy taps for each name given.
	static void Shop(params string[] buy)
	{
		Place<ShopArea>(WorldObjectId.VampireStoreOwner).specialItems = new[] { 5, 20, 33 };
		Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable");
		foreach (string name in buy) Play.Taps("tap \"" + name + "\"", "ShopView.Buy");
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
	public void ShopBuysSellsRefusesWithoutGoldOrRoomAndSavesOnClose()
	{
		NewCharacter();
		OpenChest(1000, ChestType.Small);
		Assert.Equal(75, (int)Me.Gold);
		Shop("Rusty Axe");
		Assert.Equal(65, (int)Me.Gold);
		Assert.Contains("buyLabel: 147", Play.Taps("tap \"Iron Sword\"", "ShopView.Buy", "screen"));
		Assert.Equal(65, (int)Me.Gold);
		Play.Tap("ShopView.SetFilterPotions");
		for (int i = 0; i < 5; i++) Play.Taps("tap \"Small Health Potion\"", "ShopView.Buy");
		Assert.Contains("Not enough space in inventory!", Play.Taps("screen", "ConfirmPopUpView.PressYes"));
		Assert.Equal(49, (int)Me.Gold);
		Assert.Contains("sellLabel: 1", Play.Taps("ShopView.SetSellList", "tap \"Rusty Axe\"", "screen", "ShopView.Sell"));
		Play.Tap("ShopView.CloseShop");
		Assert.Equal(50, (int)Me.Gold);
		Play.Start("StartScene", keepData: true);
		Play.Taps("tap Slot0", "wait 5");
		Assert.Equal(50, (int)Me.Gold);
		Assert.Equal(4, Bag.GetItems().Count(i => i.ID == GameConstants.SmallHealthPotionId));
		Assert.False(Bag.HasItemWithId(5));
	}

	[Fact]
	public void InventoryEquipsComparesMovesAndDrinks()
	{
		NewCharacter();
		OpenChest(1000, ChestType.Big);
		Shop("Rusty Axe", "Iron Sword", "Small Health Potion");
		string s = Play.Taps("ShopView.CloseShop", "Hud.ShowVampireView", "eval gui", "drag \"Rusty Axe HandHeld\" WeaponRightSlot", "tap \"Iron Sword HandHeld\"", "screen", "CompareItemsView.HidePopUps",
			"drag \"Iron Sword HandHeld\" WeaponRightSlot", "eval gui", "drag \"Rusty Axe HandHeld\" Backpack7", "drag \"Linen Shirt ChestArmor\" Backpack1", "eval gui", "eval inv", "VampireView.ClickCharacter", "screen",
			"VampireView.ClickInventory", "tap \"Small Health Potion UsableItem\"", "screen", "CompareItemsView.Drink", "eval inv", "eval gui");
		System.IO.File.WriteAllText("/tmp/items-run/out.txt", s);
	}
}
