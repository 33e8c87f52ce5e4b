// The game makers' tool scenes, one a tool host: TexturePackager, WorldSceneCreation, ItemPrefabDataManager (with the
// camera's ScreenRecorder and the blueprints), EnemyTestingScene, GearTest, AdminManager, Tests.
// The art they work on is missing: each scene holds the plainest form of what its tool reads.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class SceneTable
{
	// A sprite over a texture of one colour (the world parts' and the items' art, missing, in its plainest form).
	static Sprite Art(string name, int w, int h, Color c)
	{
		var t = new Texture2D(w, h) { name = name };
		t.SetPixels(Enumerable.Repeat(c, w * h).ToArray());
		return Sprite.Create(t, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
	}

	static GameObject Sprited(Object parent, string name, Sprite sprite)
	{
		GameObject g = Host.Child(parent, name);
		g.AddComponent<SpriteRenderer>().sprite = sprite;
		return g;
	}

	// A world part as its scene held it: a "WorldPartRoot" with sprites, world objects (one with a shadow, one scaled
	// by its atlas), a part split into the Swamp atlas, a placeholder sprite and a talker whose answer sets information 61.
	[Scene("TexturePackager")]
	static void TexturePackagerScene()
	{
		Directory.CreateDirectory("Assets/WorldAtlases");
		Host.SceneObject("TexturePackager", typeof(TexturePackager));
		GameObject root = Host.SceneObject("1.1");
		root.tag = "WorldPartRoot";
		Host.SceneObject("1.2").tag = "WorldPartRoot";
		GameObject tree = Sprited(root, "Tree", Art("tree", 8, 16, Color.green));
		Sprited(tree, "Shadow", Art("shadow", 8, 2, Color.black));
		GameObject house = Sprited(root, "House", Art("house", 16, 8, Color.red));
		house.transform.position = new Vector3(3, 2, 0);
		house.AddComponent<AtlasTextureResizer>().resizeFactor = 0.5f;
		foreach (GameObject g in new[] { tree, house })
		{
			g.AddComponent<BoxCollider2D>().isTrigger = true;
			g.AddComponent<UnityToolbag.SortingLayerExposed>();
			g.AddComponent<WorldObject>().HasShadow = g == tree;
		}
		GameObject swamp = Host.Child(root, "Swamp");
		swamp.AddComponent<AtlasSplitter>().SplittingTag = SplittingTag.Swamp;
		Sprited(swamp, "Reed", Art("reed", 4, 4, Color.blue));
		Sprited(root, "Stone", Art("dummy_stone", 4, 4, Color.white));
		var talker = Host.Child(root, "Elder").AddComponent<TalkArea>();
		talker.dialogs.Add(new Dialog { answers = { new DialogAnswer { data = 61 } } });
	}

	// The editor scene that lays out the world: WorldSceneCreation with the containers it fills, and the Placer whose
	// children go into the world part scenes "x.y" (loaded beside it, each with its root).
	[Scene("WorldSceneCreation")]
	static void WorldSceneCreationScene()
	{
		var c = Host.SceneObject("WorldSceneCreation", typeof(WorldSceneCreation)).GetComponent<WorldSceneCreation>();
		c.width = c.height = WorldPartSize; // as mainscene's parts
		c.fogWidth = c.fogHeight = 20;
		c.NumbersInX = c.fogNumbersInX = 2;
		c.NumbersInY = c.fogNumbersInY = 1;
		Host.SceneObject("FogContainer");
		Host.SceneObject("Mapfog");
		Host.SceneObject("WorldSceneLoader");
		GameObject placer = Host.SceneObject("Placer");
		Host.Child(placer, "Barrel").transform.position = new Vector3(10, 10, 0);
		Host.Child(placer, "Well").transform.position = new Vector3(50, 45, 0);
		foreach (string part in new[] { "0.0", "1.0", "0.1", "1.1" })
			SceneManager.LoadSceneAsync(part, LoadSceneMode.Additive).completed += op =>
			{
				Scene was = SceneManager.GetActiveScene();
				SceneManager.SetActiveScene(SceneManager.GetSceneByName(part));
				Host.SceneObject(part + "Root").tag = "WorldPartRoot";
				SceneManager.SetActiveScene(was);
			};
	}

	// The item icons' scene: ItemPrefabDataManager (a back armor's data and a custom one), the camera with its
	// ScreenRecorder, the blueprints (ItemPrefab; the necklace and ring data holders) and two hand-held prefabs.
	[Scene("ItemPrefabDataManager")]
	static void ItemPrefabDataManagerScene()
	{
		foreach (string d in new[] { "/Resources/ItemIcons/BackArmor", "/Resources/ItemIcons/HandHeld", "/Screenshots" }) Directory.CreateDirectory(Application.dataPath + d);
		GameObject cam = Host.SceneObject("Main Camera", typeof(Camera), typeof(ScreenRecorder));
		cam.tag = "MainCamera";
		var rec = cam.GetComponent<ScreenRecorder>();
		rec.format = ScreenRecorder.Format.PNG;
		rec.captureWidth = rec.captureHeight = 128;
		rec.folder = "/Screenshots";
		var m = Host.SceneObject("ItemPrefabDataManager", typeof(ItemPrefabDataManager)).GetComponent<ItemPrefabDataManager>();
		m.dataReqs = new[] { new ItemPrefabDataReq { type = PrimaryType.BackArmor, reqs = new[] { new ItemPrefabDataReq.SearchReq { prefix = "cape_", suffix = "" } } } };
		m.prefabDataListCustom = new[] { new ItemPrefabData { name = "BackArmor_9001", type = PrimaryType.BackArmor, mainTexture = Art("cape_9001", 16, 16, Color.red).texture } };
		Host.Inactive(m.blueprints).name = "Blueprints";
		Host.Child(m.blueprints, "Blueprint_BackArmor_", typeof(ItemPrefab)).GetComponent<ItemPrefab>().type = PrimaryType.BackArmor;
		Host.Child(m.blueprints, "Blueprint_Necklace", typeof(ItemPrefabDataNecklace));
		Host.Child(m.blueprints, "Blueprint_Ring", typeof(ItemPrefabDataRing));
		foreach (var (name, type) in new[] { ("shield_l_0001", typeof(ShieldInScene)), ("sword_l_0002", typeof(HandHeldInScene)) })
		{
			GameObject hh = Host.SceneObject(name, type);
			Sprited(hh, "Sprite", Art(name, 12, 40, Color.white));
			Host.Asset("ItemPrefabs/HandHeld/" + name, hh);
		}
	}

	// The enemy browser: EnemyTestingSceneController; the "Generics" enemies are the game's own monsters.
	[Scene("EnemyTestingScene")]
	static void EnemyTestingScene()
	{
		foreach (EnemyEnum e in new[] { EnemyEnum.RAT_WILD_1, EnemyEnum.WOLF_WILD_1, EnemyEnum.GRIMBEAST })
			Host.Asset("Generics/" + e, Singleton<MonsterManager>.Instance.GetMonster(e));
		Host.SceneObject("EnemyTestingSceneController", typeof(EnemyTestingSceneController));
	}

	// The gear test: the game (GameInitilizer with the items), a character's appearance and animation, its hands, toggles.
	[Scene("GearTest")]
	static void GearTest()
	{
		GameInitilizerWithItems();
		var c = Host.SceneObject("GearTestController", typeof(GearTestController)).GetComponent<GearTestController>();
		c.characterAppearance.gameObject.AddComponent<GenderMainSwitch>();
		c.leftHand.inHand = HeldInHand.Left;
		c.rightHand.inHand = HeldInHand.Right;
		c.characterAppearance.leftHand = c.leftHand;
		c.characterAppearance.rightHand = c.rightHand;
		c.characterAnimationController.creatureController = null;
	}

	[Scene("AdminManager")]
	static void AdminManagerScene() { Host.SceneObject("AdminManager", typeof(AdminManager)); }

	// The loot test: the game (items) and Tests, which runs its loot statistics 5 s after start.
	[Scene("Tests")]
	static void TestsScene()
	{
		GameInitilizerWithItems();
		Host.SceneObject("Tests", typeof(Tests));
	}
}
