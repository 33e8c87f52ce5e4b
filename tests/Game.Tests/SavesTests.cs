using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class SavesTests
{
	// A new user's first run: title screen, terms, a new character (Bob, male, the second lineage), the intro skipped, play until saved.
	static void NewCharacter() { Play.NewCharacter("Bob", "isMale", nextLineage: true); }

	// The same install started again, its start button pressed: the title screen with the saved slots.
	static string Restart()
	{
		Play.Start(keepData: true);
		Play.Taps("StartScreenController.StartButtonClicked", "wait 3");
		return Play.Screen();
	}

	// An area of the world where the player stands, as its world part's scene held it (script, fields, id, tag, trigger).
	static T Place<T>(WorldObjectId id, System.Action<T> set) where T : AreaInteractable
	{
		T area = Play.Place<T>(id.ToString(), Play.Find<CharacterMovement>().transform.position, a => { a.id = id; set(a); });
		Play.Tap("wait 1");
		return area;
	}

	static string[] SaveFiles() { return Directory.GetFiles(Path.Combine(Play.DataPath, "saves")); }
	static PersistenceData Saved() { return ES2.Load<PersistenceData>(SaveFiles().Single()); }

	[Fact]
	public void NewGameIsSavedWhenItStarts()
	{
		NewCharacter();
		PersistenceData data = Saved();
		Assert.Equal(("Bob", LineageEnum.Magistrav, 1), (data.Name, data.Lineage, data.Level));
		Assert.Equal(Path.GetFileNameWithoutExtension(SaveFiles()[0]), ObscuredPrefs.GetString("lastPlayedProfile"));
	}

	[Fact]
	public void SecondRunShowsTheSlotAndChoosingItLoadsTheCharacter()
	{
		NewCharacter();
		PersistenceData data = Saved();
		string screen = Restart();
		Assert.Contains("Slot0/nameLabel: Bob of Magistrav", screen);
		Assert.Contains("Slot0/lvlLabel: LVL 1", screen);
		Play.Taps("StartScreenController.slotClicked Slot0", "wait 10");
		Character c = Character.Instance;
		Assert.Equal(("Bob", LineageEnum.Magistrav, data.Gold, data.Level), ((string)c.Name, c.Lineage, (int)c.Gold, (int)c.Level));
		Assert.Contains("Hud/coinAmount: " + data.Gold, Play.Screen());
		Assert.Equal(data.inventoryItems.Select(x => (x.Id, x.equipiedSlot)), CharacterInventory.Instance.GetItems().Select(x => ((int)x.ID, (int)c.characterEquipment.GetSlotEquipedTo(x))));
		Assert.Equal(data.quests.Select(x => (x.QuestPartId, x.QuestStatus)), QuestManager.Instance.GetAllQuestsAsPersistanceData().Select(x => (x.QuestPartId, x.QuestStatus)));
	}

	[Fact]
	public void WhatChangesInPlayIsSavedWhereItChangesAndIsThereAfterARestart()
	{
		NewCharacter();
		// Buy an axe at the village store; in the vampire view put it in the right hand and take the shirt off (saved on close).
		Place<ShopArea>(WorldObjectId.VampireStoreOwner, a => a.specialItems = new[] { 5 });
		Play.Taps("AreaManager.InteractWithActiveInteractable", "tap \"Rusty Axe\"", "ShopView.Buy", "ShopView.CloseShop",
			"Hud.ShowVampireView", "drag \"Rusty Axe HandHeld\" WeaponRightSlot", "drag \"Linen Shirt ChestArmor\" Backpack1", "VampireView.ClickClose");
		Assert.Contains(Saved().inventoryItems, i => i.Id == 5 && i.equipiedSlot == (int)ItemSlotType.HandRight);
		// Sell the shirt (saved when the shop closes).
		int before = Character.Instance.Gold;
		Play.Taps("AreaManager.InteractWithActiveInteractable", "ShopView.SetSellList", "tap \"Linen Shirt\"", "ShopView.Sell", "ShopView.CloseShop");
		Assert.Equal((before + 1, before + 1), ((int)Character.Instance.Gold, Saved().Gold));
		// Deputy Maria gives the package quest, and takes the package (its part finished, saved).
		Dialog ask = new Dialog { text = "Take this package.", answers = { new DialogAnswer { type = DialogType.StartQuest, questId = QuestId.PackageForGrandma } } };
		ask.requirement.DisquActiveOrFinishedeQuest = QuestId.PackageForGrandma;
		ask.requirement.DisquActiveOrFinishJump = 2;
		Dialog handIn = new Dialog { text = "The package?", answers = { new DialogAnswer { type = DialogType.TalkInteraction } } };
		foreach (Dialog d in new[] { ask, handIn }) { Host.Fill(d); d.answers.ForEach(Host.Fill); }
		Place<TalkArea>(WorldObjectId.DeputyMaria, t => { t.talkerName = "Maria"; t.dialogs = new() { ask, handIn }; t.questionMark = null; });
		Play.Taps("AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "wait 1", "AreaManager.InteractWithActiveInteractable", "wait 2", "tap Option1", "wait 1");
		Assert.Contains(Saved().quests, q => q.QuestPartId == 151 && q.QuestStatus == (int)QuestStatus.Finished);
		int gold = Character.Instance.Gold; // with the quest's reward

		Restart();
		Play.Taps("StartScreenController.slotClicked Slot0", "wait 10");
		Item axe = CharacterInventory.Instance.GetItems().Single(i => i.ID == 5);
		Assert.Equal((gold, ItemSlotType.HandRight), ((int)Character.Instance.Gold, Character.Instance.characterEquipment.GetSlotEquipedTo(axe)));
		Assert.True(QuestManager.Instance.GetQuest(QuestId.PackageForGrandma).IsQuestPartFinished(151));
	}

	[Fact]
	public void SettingsMenuTogglesChangeTheSettingsAndShowThemAfterARestart()
	{
		NewCharacter();
		Play.Taps("Hud.ShowMenuView", "tap MusicToggle", "tap ChatGlobalToggle", "UIPopupList.set_value \"Russian (Beta)\"");
		Assert.False(H.getSoundSetting() || H.getChatGlobalSetting());
		Assert.Equal(Language.Russian, LanguageManager.ActiveLanguage);
		Restart();
		Play.Taps("StartScreenController.slotClicked Slot0", "wait 10", "Hud.ShowMenuView");
		MenuView m = Play.Find<MenuView>();
		Assert.Equal((false, false, true), (m.MusicToggle.value, m.ChatGlobalToggle.value, m.ChatMentionToggle.value));
	}

	[Fact]
	public void DeletingASlotAsksAndOnlyYesRemovesTheSave()
	{
		NewCharacter();
		Restart();
		Play.Tap("StartScreenController.slotLongClicked Slot0");
		Assert.Contains("deleteConfirmWindow/deleteTextLabel: Are you sure you want to delete the character Bob (level 1)?", Play.Screen());
		Play.Tap("StartScreenController.deleteProfileNo");
		Assert.DoesNotContain("deleteTextLabel", Play.Screen());
		Assert.Single(SaveFiles());
		Play.Taps("StartScreenController.slotLongClicked Slot0", "StartScreenController.deleteProfileYes");
		Assert.Empty(SaveFiles());
		Assert.DoesNotContain("Slot0/nameLabel", Play.Screen());
	}

	[Fact]
	public void CloudSaveWithACancelledLoginShowsTheFailureAndKeepsTheLocalSave()
	{
		NewCharacter();
		Play.Start(keepData: true);
		Play.Taps("StartScreenController.cloudConnectClicked", "StartScreenController.yesFacebookLinkClicked", "wait 3");
		Assert.Contains("messageWindow/messageText: Cloud Connect failed!", Play.Screen());
		Assert.False(ObscuredPrefs.GetBool("cloudConnected", false));
		Assert.Contains("Slot0/nameLabel: Bob of Magistrav", Restart());
	}

	[Fact]
	public void NewGamePlusRaisesTheResetCountAndClearsTheStory()
	{
		NewCharacter();
		// The region border of Avan (world-part scene data) beside the start: walking in records the place.
		Play.Place<WorldPartCollision>("Avan", new Vector3(0, 2.11f), w => w.worldPartId = WorldPartId.Avan, "WorldPart", new Vector2(2, 2));
		Play.Taps("Joystick.Push 1 0", "Joystick.Release");
		Assert.Contains(WorldPartId.Avan, Character.Instance.placesVisited);
		// The reset NPC's answer shows the reset view (ShowResetAction); its button resets the world.
		Assert.Contains("ResetView/label: Reset to difficulty: | Painful", Play.Taps("ViewManager.ActivateView ShowReset", "screen"));
		Play.Taps("ResetView.PressedReset", "wait 15");
		Assert.Equal((1, 0), ((int)Character.Instance.ResetCount, Character.Instance.placesVisited.Count));
		Play.Taps("Hud.ExitGameClick", "ConfirmPopUpView.PressYes");
		Assert.Equal((1, 0), (Saved().ResetCount, Saved().placesVisited.Count));
	}

	[Fact]
	public void AnOldSaveWithoutTheNewerTagsLoadsWithTheirDefaults()
	{
		NewCharacter();
		string file = SaveFiles().Single();
		JObject json = JObject.Parse(File.ReadAllText(file));
		foreach (string tag in new[] { "SaveCount", "DarkShards", "BloodStones", "fogOfWarData", "customMarkerPosition", "worldProgress", "SupportType", "CurrentStreak",
			"HasKilledDailyMonster", "CollectRewardAt", "NameDailyMonster", "DailyMonsterId", "FightAreaDailyMonster", "DayForBrutalMonster", "Cosmetics",
			"EquippedCosmetics", "BloodStonesUpgrades", "FinishTimePotions", "HideHelmet", "StartDate", "RedeemCodes", "ResetCount", "ItemQualities" })
			Assert.True(((JObject)json[""]).Remove(tag), tag);
		File.WriteAllText(file, json.ToString());
		File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), "broken.sav"), "{not a save");
		Assert.Contains("Slot0/nameLabel: Bob of Magistrav", Restart());
		Play.Taps("StartScreenController.slotClicked Slot0", "wait 10");
		Character c = Character.Instance;
		Assert.Equal(("Bob", 0, 0L), ((string)c.Name, (int)c.ResetCount, c.StartDate));
		Assert.Equal(3, CharacterInventory.Instance.GetItems().Count);
	}
}
