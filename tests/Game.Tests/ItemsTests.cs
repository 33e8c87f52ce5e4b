// Items and the economy from mainscene with a new character: inventory, skills and abilities, respec, shop, crafting,
// forge; and the rules they rest on (bonus sums, costs, sell value, forge chance, quality gates).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemsTests
{
	static Character Me { get { return Character.Instance; } }
	static CharacterInventory Bag { get { return CharacterInventory.Instance; } }

	// The village store (an axe, a sword, small potions) where the player stands; its buy taps for each name given.
	static void Shop(params string[] buy)
	{
		Place<ShopArea>(WorldObjectId.VampireStoreOwner, a => a.specialItems = new int[] { 5, 20, GameConstants.SmallHealthPotionId });
		Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable");
		foreach (string name in buy) Play.Taps("tap \"" + name + "\"", "ShopView.Buy");
	}

	// A place of the world as its scene held it (script and fields, id, tag, trigger) where the player stands: the player
	// walks into it and can tap Interact.
	static T Place<T>(WorldObjectId id = WorldObjectId.None, Action<T> set = null, string tag = "CityInteractable") where T : AreaInteractable
	{
		return Play.Place<T>(typeof(T).Name, Play.Find<CharacterMovement>().transform.position, a => { a.id = id; set?.Invoke(a); }, tag);
	}

	// Treasure chests of the world: gold (a TreasureChest world information), or dark shards (a DarkShardChest one).
	static void OpenChest(int worldInformationId, ChestType type)
	{
		var chest = Place<TreasureChest>(set: c => { c.WorldInformationId = worldInformationId; c.ChestType = type; c.gameObject.AddComponent<SpriteRenderer>(); });
		Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable");
		UnityEngine.Object.Destroy(chest.gameObject);
		Play.Tap("wait 1");
	}

	// The Rusty Axe bought at the village store and taken in the right hand; the rolls seeded.
	static void ArmWithTheAxe()
	{
		UnityEngine.Random.InitState(4);
		H.initDeterministicRandomFromLong(4);
		Shop("Rusty Axe");
		Play.Taps("ShopView.CloseShop", "Hud.ShowVampireView", "drag \"Rusty Axe HandHeld\" WeaponRightSlot", "VampireView.ClickClose");
	}

	// A fight area (its monster) where the player stands, placed; the fight started by Interact.
	static Action Fight(EnemyEnum enemy)
	{
		Action place = () => Place<FightArea>(WorldObjectId.RatTree, a => a.monsters.Add(new MonsterContainer { id = enemy, monsterRequirment = new DialogRequirement() }));
		place();
		Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "wait 5");
		return place;
	}

	// A fight played to its end; back in the world (its part holding the area again) the victory view's taps, then its close.
	static void FightToTheEnd(Action placeAgain, params string[] victory)
	{
		Play.FightToTheEnd();
		placeAgain();
		Play.Tap("wait 25");
		Play.Taps(victory);
		Play.Tap("VictoryView.PressCloseButton");
	}

	[Fact]
	public void ShopBuysSellsRefusesWithoutGoldOrRoomAndSavesOnClose()
	{
		Play.NewCharacter();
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
		Play.Start(keepData: true);
		Play.Taps("StartScreenController.StartButtonClicked", "wait 3", "StartScreenController.slotClicked Slot0", "wait 10");
		Assert.Equal(50, (int)Me.Gold);
		Assert.Equal(4, Bag.GetItems().Count(i => i.ID == GameConstants.SmallHealthPotionId));
		Assert.False(Bag.HasItemWithId(5));
	}

	[Fact]
	public void InventoryEquipsComparesMovesAndHidesTheHelmet()
	{
		Play.NewCharacter();
		OpenChest(1000, ChestType.Big);
		Shop("Rusty Axe", "Iron Sword");
		Play.Taps("ShopView.CloseShop", "Hud.ShowVampireView");
		Play.Tap("drag \"Rusty Axe HandHeld\" WeaponRightSlot");
		string compare = Play.Taps("tap \"Iron Sword HandHeld\"", "screen", "CompareItemsView.HidePopUps");
		Assert.Contains("CompareItemsView/nameLabelLeft: [356A4C]Iron Sword[-]", compare);
		Assert.Contains("CompareItemsView/nameLabelRight: [E5E5E5]Rusty Axe[-]", compare);
		Play.Taps("drag \"Iron Sword HandHeld\" WeaponRightSlot", "drag \"Rusty Axe HandHeld\" Backpack7", "drag \"Linen Shirt ChestArmor\" Backpack1");
		Item sword = Bag.GetItems().Single(i => i.ID == 20), axe = Bag.GetItems().Single(i => i.ID == 5);
		Assert.Equal(ItemSlotType.HandRight, Me.characterEquipment.GetSlotEquipedTo(sword));
		Assert.Equal(7, (int)axe.InventorySlotPlace);
		Assert.False(Me.characterEquipment.HasEquipedItemInSlot(ItemSlotType.Body));
		string sheet = Play.Taps("VampireView.ClickCharacter", "screen");
		Assert.Contains("characterPartView/armorLabel: 2", sheet);
		Assert.Contains("characterPartView/rightHandAttack: [356A4C]Iron Sword[-] | Dmg: 14-17", sheet);
		Assert.Contains("characterPartView/weightLabel: 4/45", sheet);
		// A helmet (bought with shards of a paid pack) can be hidden from the vampire view.
		Play.Taps("VampireView.ClickClose", "Hud.ShowCosmeticsView", "CosmeticsView.PressMoreShards");
		UnityEngine.Purchasing.CodelessIAPStoreListener.CompleteForTest(GameConstants.IAP_ID_SHARDS2, new UnityEngine.Purchasing.ProductMetadata("", "500 Dark Shards", "", "", 0));
		Play.Taps("tap OkButton", "CosmeticsView.PressHelmetsCategory", "tap \"Nero's Mask\"", "tap buyButton", "CosmeticsView.Close", "Hud.ShowVampireView", "tap helmetToggle");
		Assert.True(Me.HideHelmet);
		Assert.False(ViewManager.Instance.vampireView.characterAppearanceController.characterHeadGearObject.activeSelf);
		ViewManager.Instance.vampireView.characterAppearanceController.setup(Me); // set up again: no beard shows under the hidden helmet
		Assert.False(ViewManager.Instance.vampireView.characterAppearanceController.characterBeardObject.activeSelf);
	}

	[Fact]
	public void CraftingStartsCancelsFinishesAtOnceAndCollects()
	{
		Play.NewCharacter();
		Play.Place<WorldPartCollision>("WestwoodFarm", Play.Find<CharacterMovement>().transform.position, w => w.worldPartId = WorldPartId.WestwoodFarm, "WorldPart");
		OpenChest(2000, ChestType.Small);
		string started = Play.Taps("tap CraftToggleButton", "CraftingManager.PressCraftButton Craft1", "CraftingManager.AddCraft SmallHealthPotion", "screen");
		Assert.Contains("Craft1/TimeLabel: 04:5", started);
		Assert.Contains("Craft1/InstaFinish/CostLabel: 1", started);
		Assert.Contains("Cancel crafting?", Play.Taps("CraftingManager.PressCraftButton Craft1", "screen", "ConfirmPopUpView.PressYes"));
		Assert.Empty(Me.GetCrafts());
		Play.Taps("CraftingManager.PressCraftButton Craft1", "CraftingManager.PressCraftButton Craft1", "CraftingManager.AddCraft SmallHealthPotion");
		Assert.Contains("Craft1/TimeLabel: Done!", Play.Taps("CraftingManager.InstaFinish Craft1", "screen"));
		Assert.Equal(4, (int)Me.DarkShards);
		Play.Tap("CraftingManager.PickUp Craft1");
		Assert.Empty(Me.GetCrafts());
		Assert.True(Bag.HasItemWithId(GameConstants.SmallHealthPotionId));
		// A bloodstone finished at once whose craft comes done before the server's time answers: the slot is picked up after it.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("VisitedForge", true); // the forge visited: its recipe shows
		Play.Taps("CraftingManager.PressCraftButton Craft1", "CraftingManager.PressCraftButton Craft1", "CraftingManager.AddCraft Bloodstone");
		CraftPresentation slot = CraftingManager.Instance.craftPresentations[0];
		(slot.craft.FinishTime, slot.craft.BsFinishTime) = (DateTime.UtcNow.Ticks + TimeSpan.TicksPerSecond * 5, DateTime.UtcNow.Ticks);
		CraftingManager.Instance.InstaFinish(GameObject.Find("Craft1").GetComponent<CraftButton>());
		slot.SetTimeText();
		Play.Taps("wait 1", "CraftingManager.PickUpBloodstone Craft1");
		Assert.Equal((int)GameSettings.get().BloodstonesGainedFromCrafting, (int)Me.BloodStones);
	}

	[Fact]
	public void ForgeForgesMeltsAndSellsBloodStonesButHidesQualityBeforeAReset()
	{
		Play.NewCharacter();
		OpenChest(1000, ChestType.Huge);
		OpenChest(2000, ChestType.Huge);
		OpenChest(2001, ChestType.Small);
		Place<ForgeArea>();
		UnityEngine.Random.InitState(1);
		Assert.Contains("ForgeView/bsCount: 1", Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "screen")); // a first stone for the first visit
		Assert.Contains("ForgeView/successChance: 75%", Play.Taps("ForgeView.PressSelectItem", "tap \"Linen Shirt ChestArmor\"", "screen"));
		Assert.False(ViewManager.Instance.ForgeView.UpgradeItemQualityButton.activeSelf);
		Item shirt = Me.characterEquipment.GetEquipedItem(ItemSlotType.Body);
		Assert.Contains("ForgeView/successChance: 60%", Play.Taps("ForgeView.Forge", "wait 3", "screen"));
		Assert.Equal(1, (int)shirt.BloodStones);
		Assert.Equal(1.035f, (float)shirt.Armor, 3);
		Assert.Equal(0, (int)Me.BloodStones);
		Assert.Contains("Unbound item and receive 1 Bloodstone?", Play.Taps("ForgeView.MeltItem", "screen", "ConfirmPopUpView.PressYes"));
		Assert.Equal(0, (int)shirt.BloodStones);
		Assert.Equal(1, (int)Me.BloodStones);
		Assert.Equal(20, (int)Me.DarkShards);
		Assert.Contains("Buy 1 bloodstone?", Play.Taps("ForgeView.PressBuyBsOneGold", "screen", "ConfirmPopUpView.PressYes"));
		Play.Taps("ForgeView.PressBuyBsOneShards", "ConfirmPopUpView.PressYes");
		Assert.Equal(3, (int)Me.BloodStones);
		Assert.Equal(100, (int)Me.Gold);
		Assert.Equal(0, (int)Me.DarkShards);
	}

	[Fact]
	public void SkillsAndAbilitiesSpendTheNewLevelsPointsAndRespecGivesThemBack()
	{
		Play.NewCharacter();
		ArmWithTheAxe();
		FightToTheEnd(Fight(EnemyEnum.LEPRICONXP));
		Assert.Equal(2, (int)Me.Level);
		Assert.Contains("skillPartView/unUsedSkillPoints: 4", Play.Taps("Hud.GoToLevelupView", "screen"));
		string skill = Play.Taps("SkillPartView.ToogleTreeDarkness", "tap LesserHealth", "SkillPartView.UpgradeSkill", "screen");
		Assert.Contains("skillPartView/unUsedSkillPoints: 3", skill);
		Assert.Contains("SkillTreeVitality/Buttons/LesserHealth/SkillRank: 1/3", skill);
		Assert.Equal(57, Me.MaxHealth);
		Assert.Contains("Sharpen/Points: 1/10", Play.Taps("VampireView.ClickAbility", "AbilityPartView.ToggleTreeIntstinct", "tap Sharpen", "AbilityPartView.UpgradeAbility", "screen"));
		Play.Tap("VampireView.ClickClose");
		// The trainer's respec, for gold (100 a level), then (the points spent again) for dark shards.
		OpenChest(1000, ChestType.Big);
		for (int i = 0; i < 5; i++) OpenChest(2000 + i, ChestType.Huge);
		var dialog = new Dialog { text = "Forget what you learned?" };
		Host.Fill(dialog);
		dialog.answers.Add(new DialogAnswer { buttonAnswer = "Yes", type = DialogType.Respecce });
		Host.Fill(dialog.answers[0]);
		Place<TalkArea>(WorldObjectId.None, t => { t.talkerName = "Trainer"; t.dialogs.Add(dialog); });
		string respec = Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "wait 3", "tap Option1", "screen", "RespeeceView.RespecceGold");
		Assert.Contains("RespeeceView/goldCost: 200", respec);
		Assert.Equal(265 - 200, (int)Me.Gold);
		Assert.Equal(4, Me.skillManager.GetUnusedSkillPoints(2));
		Assert.Equal(1, Me.abilityManager.GetUnusedNonMightAbilityPoints(2));
		Play.Taps("Hud.GoToLevelupView", "SkillPartView.ToogleTreeDarkness", "tap LesserHealth", "SkillPartView.UpgradeSkill", "VampireView.ClickClose");
		Play.Taps("AreaManager.InteractWithActiveInteractable", "wait 3", "tap Option1", "RespeeceView.RespecceShards");
		Assert.Equal(0, (int)Me.DarkShards);
		Assert.Equal(4, Me.skillManager.GetUnusedSkillPoints(2));
	}

	[Fact]
	public void ASkillTreesLinesLightToTheSkillsThatUnlock()
	{
		Play.NewCharacter();
		Me.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(2)); // a victory's XP: 4 skill points
		Play.Taps("Hud.GoToLevelupView", "SkillPartView.ToogleTreeDarkness", "tap LesserHealth", "SkillPartView.UpgradeSkill", "SkillPartView.UpgradeSkill", "SkillPartView.UpgradeSkill");
		Transform lines = ViewManager.Instance.vampireView.skillPartView.SkillTreeVitality.transform.Find("Lines");
		Assert.Equal(new Color32(255, 103, 88, 255), (Color32)lines.Find("LesserHealth-MinorHealth").GetComponent<UISprite>().color);
		Assert.Equal(Color.white, lines.Find("MinorHealth-MajorHealth").GetComponent<UISprite>().color);
		Assert.Equal(4, lines.GetComponentsInChildren<SkillLine>().Count(l => l.UnlockedBy.Single() == SkillId.VampiricTouch));
		foreach (SkillId health in new[] { SkillId.MinorHealth, SkillId.MajorHealth }) // 25 points each open Greater Health
			for (int i = 0; i < 25; i++) Me.skillManager.GetSkill((int)health).Upgrade(Me);
		int hp = Me.Health; // Greater Health's point adds its HP as the other health skills' do
		Me.skillManager.GetSkill((int)SkillId.GreaterHelath).Upgrade(Me);
		Assert.Equal(hp + 8, (int)Me.Health);
	}

	[Fact]
	public void PillarFightWonGivesAMightThatCanBeActivated()
	{
		Play.NewCharacter();
		ArmWithTheAxe();
		Me.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(20)); // for the guard of level 3
		// The sacred bush circle: standing in it shows the pillar, whose guard fights.
		Action circle = () => Place<HiddenPillarArea>(WorldObjectId.Pillar1, a => { a.pillarWorldEvent = WorldEventId.ShowPillar1; a.pillar.AddComponent<BoxCollider2D>(); }, "DynamicInteractable");
		circle();
		Play.Tap("wait 14");
		Assert.Equal("Pillarguard 1", (string)Play.Find<BattleControllerSingleplayer>().enemyController.enemyData.Name);
		FightToTheEnd(circle);
		Assert.Equal(1, (int)Me.abilityManager.GetAbility(AbilityId.Revitalize).Points);
		string might = Play.Taps("Hud.ShowVampireView", "VampireView.ClickAbility", "AbilityPartView.ToggleTreeMight", "tap Revitalize", "AbilityPartView.ActiveMight", "screen");
		Assert.Equal((int)AbilityId.Revitalize, (int)Me.ActiveMightId);
		Assert.Contains("MightButton/Revitalize/Points: ACTIVE", might);
	}

	[Fact]
	public void LootWithoutRoomOverflowsAndTheRedSlotsAreDroppedOnClose()
	{
		Play.NewCharacter();
		Shop();
		Play.Tap("ShopView.SetFilterPotions");
		for (int i = 0; i < 4; i++) Play.Taps("tap \"Small Health Potion\"", "ShopView.Buy");
		Play.Tap("ShopView.CloseShop");
		UnityEngine.Random.InitState(3);
		H.initDeterministicRandomFromLong(3);
		FightToTheEnd(Fight(EnemyEnum.RAT_WILD_1), "tap Button"); // its loot: a medium potion
		Item medium = Bag.GetOpenWithTooManyItems().Single();
		Assert.Equal((int)GameConstants.MediumHeallthPotionId, (int)medium.ID);
		Play.Tap("Hud.ShowVampireView");
		Assert.Equal("Overflow1", UnityEngine.Object.FindObjectsOfType<GUIItem>().Single(g => g.Item == medium).transform.parent.name);
		// The found potion kept in place of a small one, which goes to the red slot and is dropped on close.
		Assert.Contains("Drop items in the red slots?", Play.Taps("drag \"Medium Health Potion UsableItem\" UsableItems1Slot", "VampireView.ClickClose", "screen", "ConfirmPopUpView.PressYes"));
		Assert.Empty(Bag.GetOpenWithTooManyItems());
		Assert.Equal(3, Bag.GetItems().Count(i => i.ID == GameConstants.SmallHealthPotionId));
		Assert.Equal(ItemSlotType.UsableItem1, Me.characterEquipment.GetSlotEquipedTo(medium));
		// Drunk from the inventory, it heals 39% of the max health.
		Assert.Contains("drinkInfoLabel: HP: 16/50", Play.Taps("Hud.ShowVampireView", "tap \"Medium Health Potion UsableItem\"", "screen", "CompareItemsView.Drink"));
		Assert.Equal(36, (int)Me.Health);
		Assert.False(Bag.HasItem(medium));
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<GUIItem>(), g => g.Item == medium);
	}

	// Gear outside sets, as a player has it: a store of helmets and gloves; a plate heavy enough (21) that the first gear
	// with it is a Medium load (dodge -5%) until a rank of Strong Back (+2) makes it Light; a weapon in each hand, so that
	// the compare view offers the left hand; a shield there, which gives its block chance.
	[Fact]
	public void HelmetsGlovesShieldsAndHeavyArmorAreSoldWornAndCompared()
	{
		Play.NewCharacter();
		var helmsAndGloves = new[] { PrimaryType.HeadArmor, PrimaryType.GloveArmor }.Select(t => new ShopItemsAmountAndType { PrimaryType = t, Rarity = ItemRarity.None, Amount = 1, TierMin = 1, TierMax = 10 }).ToArray();
		Place<ShopArea>(WorldObjectId.VampireStoreOwner, a => { a.maxItems = 2; a.criterias = helmsAndGloves; });
		string store = Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "screen", "ShopView.CloseShop");
		Assert.Contains("Name: [E5E5E5]Iron Helm[-]", store);
		Assert.Contains("Name: [356A4C]Leather Gloves[-]", store);
		foreach (int id in new[] { 500, 501, 504, 506 }) Bag.TryAddItem(Table(id)); // found: the knife, the venom dagger, the shield, the plate
		Me.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(2)); // a victory's XP: 4 skill points
		string heavy = Play.Taps("Hud.ShowVampireView", "drag \"Blood Knight's Plate ChestArmor\" BodySlot", "VampireView.ClickCharacter", "screen");
		Assert.Contains("weightLabel: 23/45", heavy);
		Assert.Contains("weightPeneltyLabel: Dodge -5%", heavy);
		Assert.Contains("bluntResLabel: 17%", heavy); // the plate's 15 armor and the trousers' and shoes' 1 each block 17% of a blow, as in a fight
		Play.Taps("VampireView.ClickClose", "Hud.GoToLevelupView", "SkillPartView.ToogleTreeBlood", "tap LesserDodge", "SkillPartView.UpgradeSkill", "SkillPartView.UpgradeSkill", "SkillPartView.UpgradeSkill");
		Assert.Contains("weightLabel: 23/47", Play.Taps("tap StrongBack", "SkillPartView.UpgradeSkill", "VampireView.ClickCharacter", "screen"));
		Assert.Equal(EquipLoad.Light, Me.EquipLoad);
		Play.Taps("VampireView.ClickInventory", "drag \"Serrated Knife HandHeld\" WeaponRightSlot", "drag \"Venom Dagger HandHeld\" WeaponLeftSlot", "tap \"Tower Shield HandHeld\"");
		string left = Play.Taps("CompareItemsView.PressCompareLeft", "screen");
		Assert.Contains("equipeHandLabel: Equipped left hand", left);
		Assert.Contains("nameLabelRight: [356A4C]Venom Dagger[-]", left);
		Assert.Contains("shieldBlockLabel: 17.0%", Play.Taps("CompareItemsView.HidePopUps", "drag \"Tower Shield HandHeld\" WeaponLeftSlot", "VampireView.ClickCharacter", "screen"));
	}

	// The knife (its act bleeds, with a stun chance) and the venom dagger (its act poisons) in Mira's hands: a dual strike
	// fills the rat's bleed and poison meters and (this seed's roll) stuns it; on its turn it stands stunned and the poison ticks.
	[Fact]
	public void BleedPoisonAndStunWeaponsTakeEffectInAFight()
	{
		Play.NewCharacter();
		foreach (var (id, hand) in new[] { (500, ItemSlotType.HandRight), (501, ItemSlotType.HandLeft) })
		{
			Item weapon = Table(id);
			Bag.TryAddItem(weapon);
			Me.characterEquipment.EquipItem(weapon, hand);
		}
		UnityEngine.Random.InitState(49);
		H.initDeterministicRandomFromLong(49);
		Fight(EnemyEnum.RAT_WILD_1);
		BattleControllerSingleplayer battle = Play.Find<BattleControllerSingleplayer>();
		EnemyData rat = battle.enemyController.enemyData;
		Play.Taps("tap dualStrikeButton", "wait 2");
		Assert.True(rat.stunned);
		Assert.True(rat.bleedMeter > 0);
		int poison = rat.poisonMeter, health = rat.Health;
		Play.Tap("wait 8");
		Assert.True(rat.poisonMeter < poison);
		Assert.True(rat.Health < health);
		Assert.Equal(50, (int)battle.playerData.Health);
	}

	// The rules: a new game started in mainscene ("The tester"), items taken from the table as the game takes them.
	static Item Table(int id) { return ItemRepository.Instance.GetItem(id); }

	[Fact]
	public void SetBonusesAddUpOnlyWithEnoughItemsOfTheSet()
	{
		Play.Start("mainscene");
		CharacterEquipment eq = Me.characterEquipment;
		eq.EquipItem(Table(294), ItemSlotType.FingerRight); // Dequan's ring: crit chance 4
		Assert.Equal(2 + 4, Me.CriticalChance);
		eq.EquipItem(Table(233), ItemSlotType.Neck); // amulet: crit damage 26; two of the set: crit chance 7
		Assert.Equal(2 + 4 + 7, Me.CriticalChance);
		Assert.Equal(150 + 26, Me.CriticalHitDamage);
		eq.EquipItem(Table(244), ItemSlotType.Glove); // gloves: crit chance 4; all three: crit damage 65
		Assert.Equal(2 + 4 + 4 + 7, Me.CriticalChance);
		Assert.Equal(150 + 26 + 65, Me.CriticalHitDamage);
		eq.EquipItem(Table(300), ItemSlotType.FingerLeft); // one of another set (max health 71): not its set bonus
		Assert.Equal(50 + 71, Me.MaxHealth);
	}

	[Fact]
	public void CostsAndSellValuesFollowLevelQualityAndBloodStones()
	{
		Play.Start("mainscene");
		Assert.Equal(new[] { 4, 5, 8, 22, 28 }, new int[] { GameConstants.SmallHealthPotionId, GameConstants.MediumHeallthPotionId,
			GameConstants.BigHealthPotionId, GameConstants.TravelPotionId, GameConstants.IncreaseEncounterPotionId }.Select(id => (int)Table(id).Cost)); // potions by the level
		Assert.Equal(0, Table(GameConstants.SmallHealthPotionId).GetSellValue());
		Assert.Equal(1, Table(5).GetSellValue()); // the least an item sells for
		Item sword = Table(20);
		Assert.Equal(147, (int)sword.Cost);
		Assert.Equal(17, sword.GetSellValue());
		sword.SetItemUpgrades(2, ItemQuality.Improved);
		Assert.Equal(157 + 22, (int)sword.Cost); // 3.5% a stone, then 15% of the base for the quality
		Assert.Equal(38, sword.Bonuses.Single(b => b.itemBonusType == ItemBonusType.MaxHealth && b.ItemQuality == ItemQuality.Improved).GetBonusValue());
		Assert.Equal(147, (int)Table(20).Cost); // the table's item stays as it was
	}

	[Fact]
	public void ForgeChanceFallsWithEachStoneAndQualityIsGatedByStonesAndResets()
	{
		Play.Start("mainscene");
		ForgeManager forge = ForgeManager.Instance;
		Assert.Equal(new[] { 70, 45, 1, 0 }, new[] { 0, 1, 9, 10 }.Select(n => forge.GetForgeChance(PrimaryType.HandHeld, n)));
		Assert.Equal(new[] { 75, 60, 2, 0 }, new[] { 0, 1, 9, 10 }.Select(n => forge.GetForgeChance(PrimaryType.ChestArmor, n)));
		Item full = Table(20);
		full.SetItemUpgrades(10, ItemQuality.Basic);
		Assert.False(forge.TryForgeItem(full));
		Assert.Equal(160, forge.GetBloodStonesForMelting(PrimaryType.HandHeld, 10));
		// Quality, for a character after its first reset: up to the reset's quality, with the stones the next quality
		// asks and its price.
		Me.ResetCount = 1;
		Me.AddBloodStones(10);
		Item shirt = Me.characterEquipment.GetEquipedItem(ItemSlotType.Body);
		shirt.SetItemUpgrades(2, ItemQuality.Basic);
		ForgeView view = ViewManager.Instance.ForgeView;
		ViewManager.Instance.ActivateView(ViewType.ForgeView);
		forge.SelectItemForForgeing(shirt);
		Assert.False(view.UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled); // 3 stones needed
		shirt.SetItemUpgrades(3, ItemQuality.Basic);
		forge.SelectItemForForgeing(shirt);
		Assert.True(view.UpgradeItemQualityButton.GetComponent<UIButton>().isEnabled);
		Play.Tap("ForgeView.UpgradeQuality");
		Assert.Equal(ItemQuality.Improved, shirt.Quality);
		Assert.Equal(10 - 8, (int)Me.BloodStones);
		Assert.False(view.UpgradeItemQualityButton.activeSelf); // Improved is the first reset's quality
	}
}
