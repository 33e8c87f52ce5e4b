using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class SavesScratch
{
	readonly ITestOutputHelper o;
	public SavesScratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		Play.Start();
		Play.Taps("StartScreenController.StartButtonClicked", "StartScreenController.tosAndPPOKClicked", "wait 3", "UIInput.Set Bob",
			"tap isMale", "CreateCharacterController.NextButtonClicked", "LineageSelector.changeToNext",
			"CreateCharacterController.StartGame", "wait 2", "Intro.PressSkip", "wait 1", "Intro.PressSkip", "wait 5");
		GameObject go = Host.Inactive(Host.SceneObject("store", typeof(BoxCollider2D)));
		ShopArea area = go.AddComponent<ShopArea>(); Host.Fill(area); area.id = WorldObjectId.VampireStoreOwner; area.specialItems = new[] { 5, 5 };
		go.tag = "CityInteractable"; go.GetComponent<BoxCollider2D>().isTrigger = true; go.transform.position = Play.Find<CharacterMovement>().transform.position; go.SetActive(true);
		o.WriteLine(Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "tap \"Rusty Axe\"", "ShopView.Buy", "ShopView.CloseShop"));
		o.WriteLine(Play.Taps("Hud.ShowVampireView", "drag \"Rusty Axe HandHeld\" WeaponRightSlot", "drag \"Linen Shirt ChestArmor\" Backpack1", "VampireView.ClickClose"));
		o.WriteLine(Play.Taps("AreaManager.InteractWithActiveInteractable", "ShopView.SetSellList", "tap \"Linen Shirt\"", "screen", "ShopView.Sell", "ShopView.CloseShop", "screen"));
		o.WriteLine(string.Join(",", CharacterInventory.Instance.GetItems().Select(i => i.ID + " " + i.Name + " " + Character.Instance.characterEquipment.GetSlotEquipedTo(i))));
	}
}
