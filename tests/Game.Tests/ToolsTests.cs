using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	static Texture2D Png(string file)
	{
		var t = new Texture2D(1, 1);
		Assert.True(t.LoadImage(File.ReadAllBytes(file)), file);
		return t;
	}

	static string Fresh(string file)
	{
		if (File.Exists(file)) File.Delete(file);
		return file;
	}

	[Fact]
	public void TexturePackagerPacksEachWorldPartAndEachSplitterIntoItsPngAtlas()
	{
		Play.Start("TexturePackager");
		string part = Fresh("Assets/WorldAtlases/1.1.png"), swamp = Fresh("Assets/WorldAtlases/Swamp.png");
		Assert.Contains("Adding atlas splitter Swamp", Play.Tap("TexturePackager.CreateAtlases"));
		Texture2D atlas = Png(part);
		Assert.Equal((40, 16), (atlas.width, atlas.height));
		Assert.Equal(new[] { Color.green, Color.black, Color.red, Color.white }, new[] { atlas.GetPixels(0, 0, 1, 1)[0], atlas.GetPixels(9, 0, 1, 1)[0], atlas.GetPixels(18, 0, 1, 1)[0], atlas.GetPixels(35, 0, 1, 1)[0] });
		Assert.Equal(Color.blue, Png(swamp).GetPixels(0, 0, 1, 1)[0]);
	}

	[Fact]
	public void TexturePackagerSortsWorldObjectsByTheirColliderTopAndPutsShadowsAbove()
	{
		Play.Start("TexturePackager");
		Assert.Contains("DONE. Total count: 8 WorldObject count: 2", Play.Tap("TexturePackager.SetSortingLayers"));
		int Order(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sortingOrder;
		Assert.Equal((85000 - 50, -50 + 200, 85000 - 225), (Order("Tree"), Order("Shadow"), Order("House")));
		GameObject house = GameObject.Find("House"), shadow = new GameObject("House shadow"); // a talker's shadow, without the flag
		shadow.AddComponent<SpriteRenderer>();
		shadow.transform.parent = house.transform;
		house.AddComponent<TalkArea>();
		Play.Tap("TexturePackager.SetSortingLayers");
		Assert.Equal(-225 + 200, Order("House shadow"));
	}

	[Fact]
	public void WorldSceneCreationLaysOutPartsAndPutsPlacedObjectsIntoTheirPartScenes()
	{
		Play.Start("WorldSceneCreation");
		Play.Taps("WorldSceneCreation.CreateWorldParts", "WorldSceneCreation.CreateFogParts");
		Assert.Equal(4, GameObject.Find("WorldSceneLoader").transform.childCount);
		Assert.Equal(new Vector3(42, 42), GameObject.Find("1.1").transform.position); // mainscene's part size
		Assert.Equal(2003, (int)GameObject.Find("1.1fog").GetComponent<FogCollision>().fogWorldInformation);
		Assert.Equal("0.0\n1.1\n", Play.Tap("WorldSceneCreation.PutInRightScene").Replace("\r", ""));
		Transform barrel = GameObject.Find("Barrel").transform, well = GameObject.Find("Well").transform;
		Assert.Equal(("0.0Root", "0.0", "1.1Root", "1.1"), (barrel.parent.name, barrel.gameObject.scene.name, well.parent.name, well.gameObject.scene.name));
	}

	[Fact]
	public void ItemPrefabDataManagerFindsTheGearArtAndSavesEachItemsIconAsAPng()
	{
		string art = Path.Combine(Host.ResourcesPath, "Gear/BackArmor/cape_0007.png");
		Directory.CreateDirectory(Path.GetDirectoryName(art));
		var t = new Texture2D(16, 16);
		t.SetPixels(Enumerable.Repeat(Color.red, 256).ToArray());
		File.WriteAllBytes(art, t.EncodeToPNG());
		try
		{
			Play.Start("ItemPrefabDataManager");
			string icons = Path.Combine(Application.dataPath, "Resources/ItemIcons/BackArmor/");
			Fresh(icons + "BackArmor_0007.png"); Fresh(icons + "BackArmor_9001.png");
			Assert.Contains("Adding: 0007 for type: BackArmor", Play.Tap("ItemPrefabDataManager.generateDataListAuto"));
			Assert.Equal(Color.red, Play.Find<ItemPrefabDataManager>().prefabDataListAuto.Single().mainTexture.GetPixels()[0]);
			Assert.Contains("Processing items: 2", Play.Taps("ItemPrefabDataManager.processAllPrefabData", "wait 2"));
			Assert.Equal((128, 128), (Png(icons + "BackArmor_0007.png").width, Png(icons + "BackArmor_9001.png").height));
		}
		finally { File.Delete(art); }
	}

	[Fact]
	public void HandHeldIconsAreSavedForEachLeftHandPrefab()
	{
		Play.Start("ItemPrefabDataManager");
		string dir = Path.Combine(Application.dataPath, "Resources/ItemIcons/HandHeld/");
		Fresh(dir + "shield_0001.png"); Fresh(dir + "sword_0002.png");
		Assert.Contains("Generating icons for 2 handhelds", Play.Taps("ItemPrefabDataManager.generateHandHeldIcons", "wait 3"));
		Assert.True(File.Exists(dir + "shield_0001.png") && File.Exists(dir + "sword_0002.png"));
	}

	[Fact]
	public void ScreenRecorderWritesTheCamerasScreenshot()
	{
		Play.Start("ItemPrefabDataManager");
		string file = Fresh(Path.Combine(Application.dataPath, "Screenshots/Main Camera.png"));
		Assert.Contains("Wrote screenshot", Play.Tap("ScreenRecorder.takeFuckingScreenshot"));
		Assert.Equal(128, Png(file).width);
		var rec = Play.Find<ScreenRecorder>(); rec.folder = ""; rec.format = ScreenRecorder.Format.PPM; // no folder: the data path
		string ppm = Fresh(Application.dataPath + "/Main Camera.ppm");
		Assert.Contains("Wrote screenshot", Play.Tap("ScreenRecorder.takeFuckingScreenshot"));
		Assert.StartsWith("P6 ", File.ReadAllText(ppm));
	}

	[Fact]
	public void EnemyTestingBrowsesTheGenericEnemiesAndPlaysTheirAnimations()
	{
		Assert.Contains("enemyNameLabel: Grimbeast", Play.Start("EnemyTestingScene"));
		string screen = Play.Taps("EnemyTestingSceneController.nextEnemyClicked", "EnemyTestingSceneController.nextAnimationClicked", "screen");
		Assert.Contains("enemyNameLabel: Rat Wild 1", screen);
		string Clip(string s) => s.Split('\n').Single(l => l.Contains("currentAnimationLabel")).Split(": ")[1].Trim();
		string clip = Clip(screen);
		var browser = Play.Find<EnemyTestingSceneController>();
		browser.playCurrentAnimation();
		Animator enemy = browser.EnemyHolderParent.GetComponentInChildren<Animator>();
		Assert.True(enemy.GetCurrentAnimatorStateInfo(0).IsName(clip), clip);
		// the rat's own clips (its melee act, being hit, dodging), none of the player's
		var next = Enumerable.Range(0, 3).Select(_ => Clip(Play.Taps("EnemyTestingSceneController.nextAnimationClicked", "screen")));
		Assert.Equal(new[] { "gethit", "dodge", "attack", "gethit" }, next.Prepend(clip));
	}

	[Fact]
	public void GearTestCyclesTheRepositorysGearOntoTheCharacter()
	{
		Play.Start("GearTest");
		var chests = ItemRepository.Instance.GetItems(new ItemsFilter(PrimaryType.ChestArmor)).ToList();
		Play.Taps("GearTestController.chestNext", "GearTestController.chestPrevious", "GearTestController.chestPrevious", "GearTestController.lHandHeldNext");
		CharacterEquipment gear = Character.Instance.characterEquipment;
		Assert.Equal(chests[chests.Count - 2].ID, gear.GetEquipedItem(ItemSlotType.Body).ID);
		var weapon = (HandHeld)gear.GetEquipedItem(ItemSlotType.HandLeft);
		Assert.Equal(weapon.getPrefabNameLeft() + "(Clone)", Play.Find<GearTestController>().leftHand.handheldInScene.name);
	}

	[Fact]
	public void PVPMockDataInjectorStartsAMockFightInTheEditorsBattleScene()
	{
		Host.Editor = true;
		try
		{
			Play.Start("BattleScene");
			string screen = Play.Taps("wait 10", "tap strikeButton", "wait 20", "screen");
			Assert.Contains("opponentNameLabel: Rival", screen);
			Assert.Contains("Opponent/RightHandActions/HH_RIGHT_1: Chop", screen);
			// A turn is played by both sides (whether a strike hits rolls on the turn's seed, the clock's millis).
			Assert.Contains("Executing player command: STRIKE", screen);
			Assert.Contains("Executing opponent command: STRIKE", screen);
		}
		finally { Host.Editor = false; }
	}

	[Fact]
	public void LootTestReportsEachLevelsLootCounts()
	{
		Play.Start("Tests");
		string log = Play.Tap("wait 5");
		Assert.Equal(30, log.Split('\n').Count(l => l.StartsWith("Result loot test for level")));
		Assert.Contains("Backarmor: ", log);
	}

	[Fact]
	public void CheatDetecterFlagsGoldThatRoseWithoutTheGame()
	{
		Play.NewCharacter(); // in the world, where the check runs
		Play.Start(keepData: true); // a returning player: the save's gold is loaded, not a cheat
		Play.Taps("StartScreenController.StartButtonClicked", "wait 3", "StartScreenController.slotClicked Slot0", "wait 10");
		Character.Instance.AddGold(100);
		Play.Tap("wait 1");
		Assert.False(ObscuredPrefs.GetBool("IsDisallowed", false));
		Character.Instance.Gold = Character.Instance.Gold + 5000;
		Play.Tap("wait 1");
		Assert.True(ObscuredPrefs.GetBool("IsDisallowed", false) && ObscuredPrefs.GetBool("Admin1"));
	}
}
