using System.Linq;
using GameSparks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Online play against the GameSparks stand-in: a new user's Play, the online window (name, chat, dev news, PVP search),
// the leaderboard, the PVP match, cloud saves, supporter status, the server's clock.
public class OnlineTests
{
	const string RivalJson = "{\"level\":3,\"onlineName\":\"Rival\",\"characterName\":\"Ann\",\"isFemale\":true,\"equippedItems\":{\"2\":1,\"4\":3,\"3\":2}}";

	// A new character (Bob) in the world.
	static void NewCharacter() { Play.NewCharacter("Bob", "isMale"); }

	// The online window opened (a new character unless `newCharacter` is false), its rules accepted and `mpName` given.
	static OnlineManager Online(string mpName = "Vlad", bool newCharacter = true)
	{
		if (newCharacter) NewCharacter();
		Play.Taps("OnlineManager.toggleChatWindow", "OnlineManager.chatTermsAccept");
		if (mpName != null) Play.Taps("UIInput.Set " + mpName, "ChangeNameUI.okClicked", "wait 1");
		return Play.Find<OnlineManager>();
	}

	static string Rival() { return GameSparksServer.AddPlayer("Rival", "{\"level\":3,\"totalGearLevel\":6}", RivalJson); }

	// The server's lowest version (SERVER_MIN_VERSION) above the game's: the PVP search and the title screen ask for an update.
	[Fact]
	public void AVersionBelowTheServersLowestIsAskedToUpdate()
	{
		Online();
		System.Environment.SetEnvironmentVariable("SERVER_MIN_VERSION", "1.1");
		try
		{
			Assert.Contains("messageTitle: Please update", Play.Taps("tap pvpTabButton", "OnlineManager.findMatch", "wait 1", "screen"));
			Play.Start(keepData: true);
			string screen = Play.Taps("StartScreenController.StartButtonClicked", "wait 3", "screen");
			Assert.True(Play.Find<StartScreenController>().getNewVersion.activeSelf);
			Assert.DoesNotContain("Slot0", screen); // the saved games' panel stays shut
		}
		finally { System.Environment.SetEnvironmentVariable("SERVER_MIN_VERSION", null); }
	}

	[Fact]
	public void FirstVisitAsksForAnOnlineNameAndKeepsIt()
	{
		Online(null);
		GameSparksServer.AddPlayer("Taken");
		Assert.True(Play.Find<OnlineManager>().changeNameUI.innerWindow.activeSelf);
		Assert.Contains("at least 3 characters", Play.Taps("UIInput.Set ab", "ChangeNameUI.okClicked", "screen"));
		Assert.Contains("Name cannot contain spaces!", Play.Taps("UIInput.Set \"a bc\"", "ChangeNameUI.okClicked", "screen"));
		Assert.Contains("That name is taken", Play.Taps("UIInput.Set Taken", "ChangeNameUI.okClicked", "wait 1", "screen"));
		Assert.Contains("ChatInner/playerMPName: Online name: Vlad", Play.Taps("UIInput.Set Vlad", "ChangeNameUI.okClicked", "wait 1", "screen"));
		Play.Taps("OnlineManager.toggleChatWindow", "OnlineManager.toggleChatWindow", "wait 1");
		Assert.Equal("Vlad", (string)Character.Instance.MPName);
		Assert.False(Play.Find<OnlineManager>().changeNameUI.innerWindow.activeSelf);
		Assert.Contains("Online name: Vlad", Play.Screen());
	}

	[Fact]
	public void ChatLoadsTheHistorySendsAMessageAndPreviewsAPlayer()
	{
		NewCharacter();
		GameSparksServer.PlayerSays(Rival(), "Anyone for a duel?");
		Online(newCharacter: false);
		Assert.Contains("chatMessagesTable/ChatEntryRow(Clone)/messageLabel: Anyone for a duel?", Play.Screen());
		string screen = Play.Taps("UIInput.Set \"Hello all\"", "OnlineManager.sendMessageButtonClicked", "screen");
		Assert.Contains("nameLabel: Vlad", screen);
		Assert.Contains("messageLabel: Hello all", screen);
		Assert.Equal(2, Play.Find<OnlineManager>().insertedMessages.Count);
		Play.Find<OnlineManager>().insertedMessages.First().playerClicked();
		Assert.Contains("previewPlayerWindow/playerPreviewNameLabel: Rival (Rank 50)", Play.Taps("wait 1", "screen"));
	}

	[Fact]
	public void DevNewsShowsWhatTheServerHas()
	{
		Online();
		Assert.Contains("DevNewsContent/devNews: Could not get developer news from server.", Play.Taps("tap \"Dev News\"", "screen"));
		Online();
		System.IO.File.WriteAllText(System.IO.Path.Combine(Play.DataPath, "devnews.txt"), "Patch 1.1: new quests in Avan");
		Assert.Contains("DevNewsContent/devNews: Patch 1.1: new quests in Avan", Play.Taps("tap \"Dev News\"", "screen"));
	}

	[Fact]
	public void RankedAndCasualSearchesEndInNoMatch()
	{
		NewCharacter();
		GameSparksServer.PlayerSays(Rival(), "hi");
		OnlineManager om = Online(newCharacter: false);
		Play.Taps("tap pvpTabButton", "OnlineManager.findMatch");
		Assert.Equal("Abort search", om.searchMatchButtonLabel.text);
		Play.Tap("wait " + GameSparksServer.SearchSeconds);
		Assert.Equal(("Could not find a match!", "Find Match"), (om.PvpStatusLabel.text, om.searchMatchButtonLabel.text));
		om.insertedMessages.First().playerClicked();
		Play.Taps("wait 1", "OnlineManager.findCasualChallengeMatch");
		Assert.Equal("Abort search", om.searchMatchButtonLabel.text);
		Play.Tap("wait " + GameSparksServer.SearchSeconds);
		Assert.Equal(("Could not find a match!", "Find Match"), (om.PvpStatusLabel.text, om.searchMatchButtonLabel.text));
	}

	[Fact]
	public void ASearchCanBeCancelled()
	{
		OnlineManager om = Online();
		Play.Taps("tap pvpTabButton", "OnlineManager.findMatch", "OnlineManager.findMatch");
		Assert.Equal(("Match search cancelled!", "Find Match"), (om.PvpStatusLabel.text, om.searchMatchButtonLabel.text));
		Play.Tap("wait " + GameSparksServer.SearchSeconds);
		Assert.Equal("Match search cancelled!", om.PvpStatusLabel.text);
	}

	[Fact]
	public void LeaderboardListsThePlayersTheServerKnows()
	{
		NewCharacter();
		Rival();
		Online(newCharacter: false);
		string screen = Play.Taps("OnlineManager.OpenLeaderBoard", "screen");
		Assert.Contains("rowsParent/pvpLeaderboardRowExample(Clone)/plrName: Vlad", screen);
		Assert.Contains("rowsParent/pvpLeaderboardRowExample(Clone)/plrName: Rival", screen);
		Assert.Equal(2, Play.Find<PVPLeaderboardManager>().rowsParent.GetComponentsInChildren<PVPLeaderboardRow>().Length);
	}

	// A PVP rank chest where the player stands, then the Interact button.
	static string Chest(int rank)
	{
		PlaceHere<ChestArea>("CityInteractable", c => (c.rankLevelRequired, c.goldReward, c.resetEachXHours, c.areaName, c.chestID) = (rank, 100, 24, "Rank chest", rank));
		return Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "screen");
	}

	[Fact]
	public void WithoutNetworkPlayGoesOfflineAndTheOnlineFunctionsSaySo()
	{
		System.Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
		try
		{
			NewCharacter();
			Assert.True(H.OfflineMode);
			const string offline = "messageText: You cannot access online functions in Offline Mode.";
			Assert.Contains(offline, Play.Taps("OnlineManager.toggleChatWindow", "screen"));
			Play.Tap("BasicUI.closeMessage");
			Assert.Contains(offline, Chest(10));
		}
		finally { System.Environment.SetEnvironmentVariable("GAME_OFFLINE", null); }
	}

	[Fact]
	public void RankChestOpensOnlyForTheRankItNeeds()
	{
		Online();
		Play.Tap("OnlineManager.toggleChatWindow");
		Assert.Contains("chestText: Rank 10 required", Chest(10));
		Play.Taps("ChestView.Close", "Joystick.Push 1 0", "Joystick.Release");
		Assert.Contains("canOpenText: Claim your reward!", Chest(50));
		Play.Tap("ChestView.OpenChest");
		Assert.Equal(125, (int)Character.Instance.Gold);
	}

	// The server keeps its data in the install's file: after a restart the device signs in as the same player.
	[Fact]
	public void ARestartFindsThePlayersNameChatRankChestAndSavesAgain()
	{
		Online("NightOwl77");
		Play.Taps("UIInput.Set Hi", "OnlineManager.sendMessageButtonClicked", "OnlineManager.toggleChatWindow");
		var backup = new SavedData();
		backup.addSavedData();
		Backend.Instance.SavePlayerSaves(ok => { }, backup);
		Chest(50);
		Play.Tap("ChestView.OpenChest");
		Play.Start(keepData: true);
		Play.Taps("StartScreenController.StartButtonClicked", "wait 3", "StartScreenController.slotClicked Slot0", "wait 10");
		Assert.Contains("chestText: 24 hours until chest reset!", Chest(50));
		string screen = Play.Taps("ChestView.Close", "OnlineManager.toggleChatWindow", "wait 1", "UIInput.Set Again", "OnlineManager.sendMessageButtonClicked", "screen");
		Assert.Contains("playerMPName: Online name: NightOwl77", screen);
		Assert.Contains("messageLabel: Hi", screen);
		Assert.Contains("messageLabel: Again", screen);
		SavedData got = null;
		Backend.Instance.GetPlayerSaves((ok, saves) => got = saves);
		Play.Tap("wait 1");
		Assert.NotNull(got);
	}

	[Fact]
	public void SupporterStatusIsSentToTheServerAndShowsInTheChat()
	{
		OnlineManager om = Online();
		Play.Taps("OnlineManager.toggleChatWindow", "Hud.ShopSupportVf", "wait 1");
		UnityEngine.Purchasing.CodelessIAPStoreListener.CompleteForTest(GameConstants.IAP_ID_SUPPORTER);
		Play.Taps("wait 1", "OnlineManager.toggleChatWindow", "wait 1", "UIInput.Set Thanks", "OnlineManager.sendMessageButtonClicked", "wait 1");
		Assert.Equal("badge_supporter", om.insertedMessages.Last().badge.spriteName);
	}

	// As the title screen's cloud connect backs up and imports (its Facebook sign-in is not available here).
	[Fact]
	public void CloudSavesRoundTripAProfileThroughTheServer()
	{
		NewCharacter();
		string profile = PersistenceManager.currentProfile;
		PersistenceManager.initSaves();
		var backup = new SavedData();
		backup.addSavedData();
		backup.addCharacters();
		SavedData got = null;
		Backend.Instance.SavePlayerSaves(ok => Assert.True(ok), backup);
		Play.Tap("wait 1");
		PersistenceManager.DeleteCurrentGame();
		Assert.Empty(PersistenceManager.profilesData);
		Backend.Instance.GetPlayerSaves((ok, saves) => got = saves);
		Play.Tap("wait 1");
		Assert.Equal(1, PersistenceManager.importSaves(got));
		Assert.Equal("Bob", PersistenceManager.GetLoadedBasicProfileData(profile).playerName);
		got.characters[profile] = new SavedCharacter { SaveCount = 999, data = System.Text.Encoding.UTF8.GetBytes("{not a save") }; // newer, unreadable
		Assert.Equal(0, PersistenceManager.importSaves(got));
		Assert.Equal("Bob", PersistenceManager.GetLoadedBasicProfileData(profile)?.playerName); // the local save is kept
		Backend.Instance.DeletePlayerCharacter(ok => Assert.True(ok), profile);
		Backend.Instance.GetPlayerSaves((ok, saves) => got = saves);
		Play.Tap("wait 1");
		Assert.Empty(got.characters);
		Backend.Instance.DeletePlayerSaves(ok => Assert.True(ok));
		Backend.Instance.GetPlayerSaves((ok, saves) => got = saves);
		Play.Tap("wait 1");
		Assert.Null(got);
	}

	// A PVP match that the server starts after a ranked search: BattleScene with its PVP controller, both fighters in place.
	static BattleControllerPVP Match(bool playerStarts = true)
	{
		NewCharacter();
		string rival = Rival();
		Online(newCharacter: false);
		Play.Taps("tap pvpTabButton", "OnlineManager.findMatch", "wait 1");
		GameSparksServer.StartChallenge(rival, playerStarts);
		Play.Tap("wait 8");
		return Play.Find<BattleControllerPVP>();
	}

	static string Commands(params PVPBattleCommand[] commands) { return Newtonsoft.Json.JsonConvert.SerializeObject(commands); }

	[Fact]
	public void ServerStartedMatchPlaysTurnsInLockstep()
	{
		BattleControllerPVP pvp = Match();
		Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
		Assert.True(pvp.enabled);
		Assert.Contains("bigMessageLabelGameObject: You start!", Play.Screen());
		Play.Taps("tap strikeButton", "wait 8");
		Assert.True(pvp.opponentData.Health < pvp.opponentData.maxHealth);
		Assert.False(PVPMatch.Instance.isMyTurn());
		GameSparksServer.OpponentTurn(Commands(PVPBattleCommand.STRIKE));
		Play.Tap("wait 8");
		Assert.True(pvp.playerData.Health < pvp.playerData.maxHealth);
		Assert.True(PVPMatch.Instance.isMyTurn());
	}

	[Fact]
	public void TurnTimeoutsPassTheTurnAndWinAgainstASilentOpponent()
	{
		Match();
		Play.Tap("wait 31");
		Assert.False(PVPMatch.Instance.isMyTurn());
		Play.Tap("wait 50");
		Assert.Equal("mainscene", SceneManager.GetActiveScene().name);
		string screen = Play.Screen();
		Assert.Contains("PvpResultView/result: Victory!", screen);
		Assert.Contains("PvpResultView/newTeeth: +1", screen);
		Assert.Contains("PvpResultView/teeth/rankWhenShowingTeeth: 50", screen);
		Assert.Equal(1, Play.Find<PvpResultView>().teethSymbols.Count(t => t.foregroundSprite.gameObject.activeSelf));
	}

	[Fact]
	public void ForfeitLosesTheMatch()
	{
		Match(playerStarts: false);
		Play.Taps("tap forfeitPVPButton", "wait 8");
		Assert.Equal("mainscene", SceneManager.GetActiveScene().name);
		Assert.Contains("PvpResultView/result: Defeat", Play.Screen());
	}

	[Fact]
	public void OpponentsForfeitWinsTheMatch()
	{
		Match();
		GameSparksServer.OpponentForfeits();
		Assert.Contains("bigMessageLabelGameObject: Opponent forfeited!", Play.Taps("wait 1", "screen"));
		Play.Tap("wait 8");
		Assert.Contains("PvpResultView/result: Victory!", Play.Screen());
	}

	[Fact]
	public void BarrelsResetOnTheServersNewDay()
	{
		NewCharacter();
		Ads.Instance.SetBarellState(1, BarrelAdState.Seen);
		GameObject g = Host.Inactive(Host.SceneObject("Farseer"));
		g.AddComponent<SpriteRenderer>();
		var giver = g.AddComponent<BarellGiver>();
		g.SetActive(true);
		Play.Tap("wait 1");
		int day = H.MillisToDateTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()).ToLocalTime().DayOfYear; // as the game reads the server's clock
		Assert.Equal(day, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(giver.getBarrelResetKey(), 0));
		Assert.Equal(BarrelAdState.NotSeen, Ads.Instance.GetBarellState(1));
	}

	// A place of the world as its scene held it (an area or a region's border), where the player stands.
	static T PlaceHere<T>(string tag, System.Action<T> set) where T : Component
	{
		return Play.Place(typeof(T).Name, CharacterMovement.Instance.GetPosition(), set, tag);
	}

	[Fact]
	public void BloodstoneCraftTakesItsFinishTimeFromTheServersClock()
	{
		NewCharacter();
		PlaceHere<ForgeArea>("CityInteractable", f => { });
		Play.Taps("wait 1", "AreaManager.InteractWithActiveInteractable", "ForgeView.Close", "Joystick.Push 1 0", "Joystick.Release");
		PlaceHere<WorldPartCollision>("WorldPart", w => w.worldPartId = WorldPartId.WestwoodFarm);
		Play.Taps("wait 1", "tap CraftToggleButton", "CraftingManager.PressCraftButton Craft1", "CraftingManager.AddCraft Bloodstone", "wait 1");
		Craft craft = Character.Instance.GetCrafts().Single();
		long expected = System.DateTime.UtcNow.AddSeconds(14400 - 5).Ticks;
		Assert.InRange((long)craft.BsFinishTime, expected - 10 * System.TimeSpan.TicksPerSecond, expected);
	}
}
