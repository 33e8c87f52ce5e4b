// mainscene's item and character views: the vampire view (its character preview, inventory slots and equipment
// slots, cosmetic toggles, menu buttons, skill trees and ability buttons) and its item prefab, the shop's list row and
// panels, the HUD's crafting panel with its recipes, the forge's quality parts.
// Widgets are added by hand, not through Host.Child's scripts: a script the table adds stands in for every
// placeholder field of its type in the scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void ItemViews()
	{
		ViewManager views = Object.FindObjectOfType<ViewManager>();
		VampireView v = views.vampireView;
		Preview(v.characterAppearanceController);
		v.helmetToggle.onChange.Add(new EventDelegate(v.ToogleDisplayHelmet)); // hides the helmet
		foreach (UIButton b in new[] { v.inventory, v.character, v.bloodlines, v.abilites, v.quests }) Widget<UILabel>(b, "Label");
		// The cosmetics panel (shown instead of the grid) holds the cosmetic toggles: their arrows equip the previous / next
		// owned cosmetic (or none).
		foreach (CosmeticToogle t in new[] { v.hairToogle, v.helmetToogle, v.wingsToogle, v.faceTatooToggle, v.beardToogle })
		{
			t.transform.SetParent(v.cosmetics.transform, false);
			Widget<UISprite>(t, "LeftButton").gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(t.PressLeft));
			Widget<UISprite>(t, "RightButton").gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(t.PressRight));
			Widget<UILabel>(t, "Name"); Widget<UITexture>(t, "Sprite"); Widget<UILabel>(t, "NoneLabel");
		}

		// Inventory: the backpack's slots, the red slots of the overflow (dropped on close), the equipment slots
		// (a surface on each slot's frame, emptied when its item is gone), and the item that lies in a slot (its
		// picture, upgrade and quality marks).
		InventoryPartView inv = v.inventoryPartView;
		for (int i = 1; i <= 20; i++) ItemSlot(inv.itemGrid, "Backpack" + i, PrimaryType.None, ItemSlotType.UsableItem);
		for (int i = 1; i <= 5; i++) ItemSlot(inv.overFlowGrid, "Overflow" + i, PrimaryType.None, ItemSlotType.Delete);
		var equip = new (UISprite, PrimaryType, ItemSlotType)[] {
			(inv.equipAreaBody, PrimaryType.ChestArmor, ItemSlotType.Body), (inv.equipAreaAmulet, PrimaryType.Necklace, ItemSlotType.Neck),
			(inv.equipAreaLegs, PrimaryType.LegArmor, ItemSlotType.Legs), (inv.equipAreaFeet, PrimaryType.FeetArmor, ItemSlotType.Feet),
			(inv.equipAreaRingLeft, PrimaryType.Ring, ItemSlotType.FingerLeft), (inv.equipAreaRingRight, PrimaryType.Ring, ItemSlotType.FingerRight),
			(inv.equipAreaWeaponLeft, PrimaryType.HandHeld, ItemSlotType.HandLeft), (inv.equipAreaWeaponRight, PrimaryType.HandHeld, ItemSlotType.HandRight),
			(inv.equipAreaCape, PrimaryType.BackArmor, ItemSlotType.Back), (inv.equipAreaHelmet, PrimaryType.HeadArmor, ItemSlotType.Head),
			(inv.equipAreaGloves, PrimaryType.GloveArmor, ItemSlotType.Glove), (inv.equipAreaUsableItems1, PrimaryType.UsableItem, ItemSlotType.UsableItem1),
			(inv.equipAreaUsableItems2, PrimaryType.UsableItem, ItemSlotType.UsableItem2), (inv.equipAreaUsableItems3, PrimaryType.UsableItem, ItemSlotType.UsableItem3),
			(inv.equipAreaUsableItems4, PrimaryType.UsableItem, ItemSlotType.UsableItem4), (inv.equipAreaUsableItems5, PrimaryType.UsableItem, ItemSlotType.UsableItem5) };
		inv.resetAbleSlots = equip.Select(e => ItemSlot(e.Item1, e.Item1.name.Replace("equipArea", "") + "Slot", e.Item2, e.Item3)).ToList();
		GameObject item = new GameObject("GUIItem");
		var gui = item.AddComponent<GUIItem>();
		item.AddComponent<BoxCollider>();
		Widget<UITexture>(item, "PicObject");
		gui.bsUpgradeSprite = Widget<UISprite>(item, "BsUpgrade");
		gui.itemQualitySprite = Widget<UISprite>(item, "Quality");
		Host.Asset("GUIItem", item);
		inv.guiItemPrefab = item;

		// The shop: a row of its list (name, price, picture, quality background), the chosen item's panel, the
		// weight line, the buy and sell tabs.
		ShopView shop = views.shopView;
		GameObject row = new GameObject("ShopItem");
		row.AddComponent<StoreButton>();
		row.AddComponent<BoxCollider>();
		Widget<UILabel>(row, "CostLabel"); Widget<UILabel>(row, "Name"); Widget<UITexture>(row, "PicObject"); Widget<UISprite>(row, "Background");
		Host.Asset("ShopItem", row);
		shop.shopItemPrefab = row;
		Widget<UILabel>(shop.ActiveItem, "Info");
		Widget<UITexture>(Widget<UILabel>(shop.ActiveItem, "Name"), "PicObject");
		shop.weight.transform.SetParent(Host.Child(shop, "Weight").transform, false);
		shop.buyLabel.transform.SetParent(shop.BuyButton.transform, false);
		shop.sellLabel.transform.SetParent(shop.SellButton.transform, false);
		shop.SellCategoryButton.AddComponent<UIButton>();
		shop.BuyCategoryButton.AddComponent<UIButton>();

		// Crafting (on the HUD, by its toggle button): three craft slots (the third unlocked by a skill), each with its
		// time, finish-now (price) and pick-up buttons, and the recipes with their brewing times.
		Hud hud = Object.FindObjectOfType<Hud>();
		GameObject craftingGo = Host.Inactive(Host.Child(hud.crafting, "CraftingManager"));
		var crafting = craftingGo.AddComponent<CraftingManager>();
		crafting.craftingParent = Host.Child(craftingGo, "CraftingParent");
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = Host.Child(crafting.craftingParent, "Craft" + (i + 1));
			slot.AddComponent<CraftButton>().craftButtonId = i;
			Widget<UILabel>(slot, "TimeLabel"); Host.Child(slot, "DoneButtons"); Host.Child(slot, "BloodstonePickUp");
			Widget<UILabel>(Host.Child(slot, "InstaFinish"), "CostLabel");
			Widget<UITexture>(slot, "Sprite");
			Widget<UILabel>(Widget<UISprite>(slot, "craftUiSprite"), "Label");
			crafting.craftingObjects.Add(slot);
		}
		crafting.UnlockableCraftingObject = crafting.craftingObjects[2];
		var recipes = new (string, int, int)[] { ("SmallHealthPotion", GameConstants.SmallHealthPotionId, 300), ("MediumHealthPotion", GameConstants.MediumHeallthPotionId, 600),
			("BigHealthPotion", GameConstants.BigHealthPotionId, 1200), ("TravelPotion", GameConstants.TravelPotionId, 1800),
			("EncounterPotion", GameConstants.IncreaseEncounterPotionId, 1800), ("Bloodstone", GameConstants.BloodStoneId, 14400) };
		foreach (var (name, id, seconds) in recipes)
		{
			GameObject recipe = Host.Child(crafting.craftingParent, name);
			recipe.AddComponent<UIButton>();
			Widget<UILabel>(recipe, "time"); Widget<UILabel>(recipe, "Label");
			var r = recipe.AddComponent<ChooseRecepitButton>();
			r.itemId = id;
			r.secondsToCraft = seconds;
			crafting.craftingRecepies.Add(recipe);
		}
		Host.Fill(crafting);
		crafting.activeCraftingObject = null; // no slot chosen yet
		craftingGo.SetActive(true);
		hud.CraftToggleButton.AddComponent<BrewToggleButton>(); // knows the places with a brewing table
		hud.CraftToggleButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(crafting.ToggleCrafting));

		// The forge: the chosen item's quality frame and the quality upgrade button.
		ForgeView forge = views.ForgeView;
		forge.ItemQualityObject.AddComponent<UISprite>();
		forge.UpgradeItemQualityButton.AddComponent<UIButton>();

		// Skill trees (a button per skill of the tree, with its rank and requirement labels, and a line from each skill
		// that SkillFactory makes it depend on, lit once its requirement is met) and ability buttons.
		SkillPartView sk = v.skillPartView;
		Widget<UILabel>(sk.pointsDataSkills, "Label");
		var skills = new SkillManager();
		skills.InitSkills();
		FieldInfo dependsOn = typeof(Skill).GetField("DependentSkills", BindingFlags.Instance | BindingFlags.NonPublic);
		var trees = new[] { (sk.SkillTreeAnger, SkillCategory.Anger), (sk.SkillTreeVitality, SkillCategory.Vitality), (sk.SkillTreeDeciet, SkillCategory.Deceit) };
		foreach (var (tree, category) in trees)
		{
			GameObject buttons = Host.Child(tree, "Buttons");
			GameObject lines = Host.Child(tree, "Lines");
			foreach (Skill s in skills.GetSkills().Where(s => s.Category == category))
			{
				SkillId id = (SkillId)(int)s.Id;
				UISprite b = Widget<UISprite>(buttons, id.ToString());
				b.spriteName = id.ToString().ToLower();
				b.gameObject.AddComponent<UIButton>();
				b.gameObject.AddComponent<SkillButton>().skillId = id;
				Widget<UILabel>(b, "SkillRank"); Widget<UILabel>(b, "LevelReq");
				foreach (Skill from in (List<Skill>)dependsOn.GetValue(s))
					Widget<UISprite>(lines, (SkillId)(int)from.Id + "-" + id).gameObject.AddComponent<SkillLine>().UnlockedBy = new[] { id };
			}
		}
		AbilityPartView ab = v.abilityPartView;
		Widget<UILabel>(ab.pointsDataAbility, "Label");
		var abilities = new AbilityManager();
		abilities.InitAbilites();
		var groups = new[] { (ab.InspireButtonsButtons, AbilityType.Control), (ab.InstinctButtonsButtons, AbilityType.Instinct), (ab.MightButton, AbilityType.Might) };
		foreach (var (group, type) in groups)
			foreach (Ability a in abilities.GetAbilities(type))
			{
				GameObject b = Host.Child(group, a.Id.ToString());
				b.AddComponent<UIButton>();
				b.AddComponent<AbilityButton>().AbilityId = a.Id;
				foreach (string n in new[] { "Name", "Points", "ReqLevel" }) Widget<UILabel>(b, n);
				foreach (string n in new[] { "Lock", "TextureUnlocked", "TextureLocked" }) Host.Child(b, n);
			}
	}

	// A slot that an item can be dragged onto.
	static DragAndDropSurface ItemSlot(Object parent, string name, PrimaryType type, ItemSlotType slot)
	{
		GameObject go = Host.Child(parent, name);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		var s = go.AddComponent<DragAndDropSurface>();
		s.itemSurfaceType = type;
		s.itemSlotType = slot;
		return s;
	}
}
