using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Cosmetics, real-money purchases (the store answers unpaid), ad barrels, the victory's boost events, redeem codes.
public class EconomyTests
{
	// An area as a world part's scene held it (script and fields, id, tag, a 2x2 trigger), `dx` right of the player.
	static T Place<T>(WorldObjectId id, float dx, Action<T> set = null) where T : AreaInteractable
	{
		return Play.Place<T>(typeof(T).Name + dx, CharacterMovement.Instance.GetPosition() + new Vector3(dx, 0), a => { a.id = id; set?.Invoke(a); }, size: new Vector2(2, 2));
	}

	// A won fight's end as FightInitializer shows it (a rat beaten), its boost event rolled from `seed` (16: gold).
	static void Victory(int seed)
	{
		UnityEngine.Random.InitState(seed);
		ViewManager.Instance.ActivateView(ViewType.Victory, new BattleResult(new List<ObscuredInt> { (int)EnemyEnum.RAT_WILD_1 }) { Gold = 10, Xp = 8 });
		Play.Tap("wait 1");
	}

	// A store that was paid (tests only): its completed purchase goes through the game's grant path.
	static void Paid(string productId, string title = "") { CodelessIAPStoreListener.CompleteForTest(productId, new ProductMetadata("", title, "", "", 0)); }

	static string Message() { return ViewManager.Instance.confirmPopUpView.label.text; }

	[Fact]
	public void CosmeticIsPreviewedButNotSoldWithoutShards()
	{
		Play.NewCharacter();
		string screen = Play.Taps("Hud.ShowCosmeticsView", "CosmeticsView.PressHelmetsCategory", "screen");
		Assert.Contains("CosmeticsView/scrollView/grid/Nero's Mask/CostLabel: 500", screen);
		Assert.Contains("CosmeticsView/HelmetBonus: Might Bonus: 25%", Play.Taps("tap \"Nero's Mask\"", "screen"));
		Play.Tap("tap buyButton");
		Assert.True(ViewManager.Instance.CosmeticView.notEnoigh.activeSelf);
		Assert.Empty(Character.Instance.GetOwnedCosmetics());
		Assert.Null(Character.Instance.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet));
	}

	[Fact]
	public void PaidShardsBuyACosmeticThatIsEquippedAndUnequipped()
	{
		Play.NewCharacter();
		Play.Taps("Hud.ShowCosmeticsView", "CosmeticsView.PressMoreShards");
		Paid(GameConstants.IAP_ID_SHARDS2, "500 Dark Shards");
		Assert.Equal("You have purchased 500 Shards.", Message());
		Play.Taps("tap OkButton", "CosmeticsView.PressHelmetsCategory", "tap \"Nero's Mask\"", "tap buyButton");
		Assert.Equal(0, (int)Character.Instance.DarkShards);
		Assert.Equal("Nero's Mask", (string)Character.Instance.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet).Name);
		Assert.Contains("VampireView/HelmetBoostLabel: Might Bonus: 25%", Play.Taps("CosmeticsView.Close", "Hud.ShowVampireView", "VampireView.ToggleCosmetics", "screen"));
		ViewManager.Instance.vampireView.helmetToogle.transform.Find("LeftButton").SendMessage("OnClick");
		Assert.Null(Character.Instance.characterEquipment.GetEquipedCosmeticItem(CosmeticType.Helmet));
		Assert.Contains("helmetToogle/NoneLabel: -No Helmets Selected-", Play.Screen());
		Assert.Contains(2005, Character.Instance.GetOwnedCosmetics().Select(x => (int)x));
	}

	[Fact]
	public void ShardPackIsUnpaidAndNothingIsGranted()
	{
		Play.NewCharacter();
		string screen = Play.Taps("Hud.ShowCosmeticsView", "CosmeticsView.PressMoreShards", "tap Shards4", "screen");
		Assert.Contains("ConfirmPopUpView/label: Purchasing not available", screen);
		Assert.Equal(0, (int)Character.Instance.DarkShards);
		Assert.False(BasicUI.Instance.smallLoadingWindow.activeSelf);
	}

	[Fact]
	public void SupportTiersAreUnpaidAndTheSupportCheckStays()
	{
		Play.NewCharacter();
		foreach (string tier in new[] { "supportButton", "patronButton", "guardianButton" })
		{
			Play.Taps("Hud.ShopSupportVf", "tap " + tier);
			Assert.StartsWith("Purchasing not available\nProduct ID: ", Message());
			Play.Tap("tap OkButton");
		}
		Assert.Equal(SupportType.None, Character.Instance.GetSupportType());
		Assert.True(ViewManager.Instance.IapView.guardianButton.activeSelf);
	}

	[Fact]
	public void FullVersionIsUnpaidAndTheVampiresLairStaysLocked()
	{
		Play.NewCharacter();
		Place<VampiresLairArea>(WorldObjectId.None, 3, a => a.ShowSupport = true);
		Play.Taps("Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "tap IAPButton");
		Assert.False(UnlockedManager.HasFullVersion());
		Assert.Equal("It's locked.", Message());
		Assert.False(BasicUI.Instance.smallLoadingWindow.activeSelf);
	}

	[Fact]
	public void PaidSupportAndFullVersionAreGranted()
	{
		Play.NewCharacter();
		Play.Tap("Hud.ShopSupportVf");
		Paid(GameConstants.IAP_ID_PATRON);
		Assert.Equal(SupportType.Patron, Character.Instance.GetSupportType());
		Assert.Equal("Thank you for supporting us!", BasicUI.Instance.messageText.text);
		Paid(GameConstants.IAP_ID_FULLVERSION); // no button of it is shown: the listener takes it
		Assert.True(UnlockedManager.HasFullVersion());
	}

	[Fact]
	public void FarseersAdShowsABarrelThatGivesItsReward()
	{
		Play.NewCharacter();
		TalkArea farseer = Place<TalkArea>(WorldObjectId.FarseerAvan, 3, t =>
		{
			var d = new Dialog { text = "Seek a vision?", answers = { new DialogAnswer { type = DialogType.ShowAds } } };
			Host.Fill(d); d.answers.ForEach(Host.Fill);
			t.dialogs.Add(d); t.talkerName = "Farseer"; t.questionMark = null;
		});
		UnityEngine.Random.InitState(3);
		farseer.gameObject.AddComponent<SpriteRenderer>(); // the Farseer's picture: the camera sees it
		var giver = farseer.gameObject.AddComponent<BarellGiver>();
		for (int i = 1; i <= 5; i++) giver.barells.Add(Place<BarellArea>(WorldObjectId.None, 3 + 3 * i, b => b.barellId = i).gameObject);
		Play.Taps("wait 1", "Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 3", "tap Option1", "wait 2");
		Assert.Equal(4, Ads.Instance.GetBarellReward(1)); // this seed's roll: improved XP gain
		Assert.Equal(BarrelAdState.Seen, Ads.Instance.GetBarellState(1));
		Assert.True(giver.barells[0].activeSelf);
		string screen = Play.Taps("tap CloseButton", "Joystick.Push 1 0", "Joystick.Release", "AreaManager.InteractWithActiveInteractable", "wait 1", "screen");
		Assert.Equal(BarrelAdState.RewardReceived, Ads.Instance.GetBarellState(1));
		Assert.Contains("HUDMessageQueue/MessageBox/Message: Improved Xp Gain! +" + GameConstants.AdsIncreaseXpGain + "%", screen);
		Assert.True(Character.Instance.HasPotionEffect(GameConstants.ImprovedXpGain));
	}

	[Fact]
	public void BarrelsOfTheDayAreRolledAndNeedNoAdsForSupporters()
	{
		Play.NewCharacter();
		Ads.Instance.ResetBarells();
		int[] rewards = Enumerable.Range(1, 5).Select(Ads.Instance.GetBarellReward).ToArray();
		Assert.All(Enumerable.Range(1, 5), i => Assert.Equal(BarrelAdState.NotSeen, Ads.Instance.GetBarellState(i)));
		Assert.Equal(3, rewards.Count(r => r < 2));
		Assert.Equal(new[] { 2, 4 }, rewards.Where(r => r >= 2).OrderBy(r => r)); // below level 30: no wild brutals
		Character.Instance.SetSupporter(SupportType.Supporter);
		Ads.Instance.ResetBarells();
		Assert.True(Ads.Instance.AllAdsSeen());
	}

	[Fact]
	public void BoosterWithoutShardsOpensTheShardShopAndSkipGivesTheFightsGold()
	{
		Play.NewCharacter();
		Victory(16);
		Play.Tap("tap buyBoostButton");
		Assert.True(ViewManager.Instance.CosmeticView.moreShards.activeSelf);
		Play.Taps("CosmeticsView.HideMoreShards", "tap skipButton", "wait 25", "VictoryView.PressCloseButton", "tap ConfirmButton");
		Assert.False(ViewManager.Instance.IsActive(ViewType.Cosmetics));
		Assert.Equal(25 + 10, (int)Character.Instance.Gold);
	}

	[Fact]
	public void BoostEventComesAtTheLatestAfterFourFightsWithout()
	{
		Play.NewCharacter();
		var rat = new List<EnemyData> { new EnemyData { enemyId = (int)EnemyEnum.RAT_WILD_1 } };
		string rolls = string.Concat(Enumerable.Range(0, 60).Select(i => BoostEventManager.GetBoostEvent(rat) == BoostEventType.None ? "-" : "B"));
		Assert.DoesNotContain("-----", rolls);
	}

	// A victory over a level-20 monster (its loot's item levels 3 to 8) that dropped a Gold Chest, opened for shards: the
	// chest's Common item of those levels, its Unique and its Mythic item.
	[Fact]
	public void GoldChestGivesACommonAUniqueAndAMythicItem()
	{
		Play.NewCharacter();
		Paid(GameConstants.IAP_ID_SHARDS2, "500 Dark Shards");
		Play.Tap("tap OkButton");
		UnityEngine.Random.InitState(372);
		ViewManager.Instance.ActivateView(ViewType.Victory, new BattleResult { enemyDefeated = { new EnemyData { enemyId = (int)EnemyEnum.RAT_WILD_1, Level = 20 } }, Gold = 10, Xp = 8 });
		string loot = Play.Taps("wait 1", "tap buyBoostButton", "wait 25", "screen");
		Assert.Contains("VictoryView/activeBoostLabel: Gold Chest Opened!", loot);
		Assert.Contains("VictoryView/1/Label: [E5E5E5]Iron Helm[-]", loot);
		Assert.Contains("VictoryView/2/Label: [A22E3C]Tower Shield[-]", loot);
		Assert.Contains("VictoryView/3/Label: [E9811F]Blood Knight's Plate[-]", loot);
	}

	// A brutal's victory after two brutal resets: its loot ends in the brutal's own cape, of the resets' quality (Superior).
	// Each brutal has its cape; the God of Brutal's is the Brutal Cape, always Pristine.
	[Fact]
	public void BrutalsVictoryGivesItsOwnCapeOfTheResetsQuality()
	{
		Play.NewCharacter();
		Character.Instance.UpdateWorldProgress(WorldProgressId.BrutalReset, 2);
		UnityEngine.Random.InitState(1);
		ViewManager.Instance.ActivateView(ViewType.Victory, new BattleResult(new List<ObscuredInt> { (int)EnemyEnum.RATTREEMONSTER }) { Gold = 10, Xp = 8 });
		Assert.Contains("VictoryView/3/Label: [3B6592]Cape of the Rat Tree[-]", Play.Taps("wait 1", "tap skipButton", "wait 25", "screen"));
		Play.Tap("VictoryView.PickUpItem 3");
		Assert.Equal(ItemQuality.Superior, CharacterInventory.Instance.GetItems().Single(i => i.PrimaryType == PrimaryType.BackArmor).Quality);
		List<Item> capes = AchivementsManager.Instance.GetAchivementsOfCategory(AchivementCategory.Brutal).Select(a => LootManager.Instance.GetLoot(new List<EnemyData> { new EnemyData { enemyId = a.enemyId } }).Last()).ToList();
		Assert.All(capes, c => Assert.Equal(PrimaryType.BackArmor, c.PrimaryType));
		Assert.Equal(19, capes.Select(c => (int)c.ID).Distinct().Count());
		Assert.Equal(("Brutal Cape", ItemQuality.Pristine), (capes.Last().Name, capes.Last().Quality));
	}

	[Fact]
	public void RedeemRefusesAMalformedCodeAndShowsTheServersAnswer()
	{
		Play.NewCharacter();
		Assert.Contains("ConfirmPopUpView/label: Wrong redeem code!", Play.Taps("Hud.ShowRedeem", "UIInput.Set abcdefgh", "tap sendButton", "screen"));
		Play.Tap("tap OkButton");
		Assert.False(ViewManager.Instance.IsActive(ViewType.RedeemCode));
		Assert.Contains("ConfirmPopUpView/label: Invalid code!", Play.Taps("Hud.ShowRedeem", "UIInput.Set abcd1234", "tap sendButton", "screen"));
		Assert.Empty(Character.Instance.getRedeemCodesList());
	}

	// The makers' codes (redeemcodes.txt in the install's folder): a known code grants its reward once, then is refused.
	[Fact]
	public void RedeemGrantsAKnownCodeOnce()
	{
		Play.NewCharacter();
		System.IO.File.WriteAllText(System.IO.Path.Combine(Play.DataPath, "redeemcodes.txt"), "GOLD2024 GOLD 500\nMASK2005 ITEM 2005\n");
		Assert.Contains("ConfirmPopUpView/label: 500 Gold Received!", Play.Taps("Hud.ShowRedeem", "UIInput.Set gold2024", "tap sendButton", "screen"));
		Assert.Equal(525, (int)Character.Instance.Gold);
		Play.Tap("tap OkButton");
		Assert.Contains("ConfirmPopUpView/label: Code already used!", Play.Taps("Hud.ShowRedeem", "UIInput.Set gold2024", "tap sendButton", "screen"));
		Assert.Equal(new[] { "GOLD 500" }, Character.Instance.getRedeemCodesList());
		Assert.Contains("ConfirmPopUpView/label: Nero's Mask Received!", Play.Taps("tap OkButton", "Hud.ShowRedeem", "UIInput.Set mask2005", "tap sendButton", "screen"));
		Assert.Equal(new[] { "GOLD 500", "ITEM 2005" }, Character.Instance.getRedeemCodesList());
		Assert.Contains(2005, ES2.Load<PersistenceData>(System.IO.Directory.GetFiles(System.IO.Path.Combine(Play.DataPath, "saves")).Single()).cosmetics);
	}
}
