// mainscene: the world. GameInitilizer (with the items table), the cheat check, Hud, ViewManager, BasicUI, AreaManager, the player,
// the world parts' loaders under WorldSceneLoader, and the animation sequences that the code plays by name (the new game's "Intro",
// the Witchmaster's defeat's "WakeUpVampire").
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class SceneTable
{
	// 4 x 4: the travel points lie in 1.1, 0.3 and 3.3. Wider than 40 and the player's 1, so that walking on, the player leaves a
	// part's "Out" before it meets the "In" of the part two over (at 40 it meets that first, and the unload drops the part just loaded).
	const int WorldPartsInX = 4, WorldPartsInY = 4, WorldPartSize = 42;

	// The game's start-up object with the items table (GameInitilizer.asset); the tool scenes hold it too.
	// The table (src/Resources/Items.bytes: the items' JSON XORed with ItemsPersistance's key) holds, beside the first items,
	// items 500-506 and the brutals' capes 510-527 (AchivementsFactory), whose numbers are chosen: levels and rarities so that
	// each of LootManager's level bands has a Common, a Rare and a Unique item, and a Mythic one for the Gold Chest; armor,
	// weight and damage per 10 SP near the table's items of the same level (the acts' modifier 1, spread 0.1, focus 10 as
	// theirs); the plate's weight 21, so that the first gear with it (23 of 45) is past the Light load (half); the capes'
	// level 15, armor 5 and weight 1 as the Brutal Cape's. Their bonuses' values come from GameConstants by the item's level.
	// The Rusty Axe's damage per 10 SP is chosen, 9: a new character with it, after the starting rat, wins Sava's beast at the
	// Normal start funnel (level 2, health 100, between Easy's 90 and Hard's 115; with 5 no fight of twelve was won).
	static void GameInitilizerWithItems() { Host.SceneObject("GameInitilizer", typeof(GameInitilizer)).GetComponent<GameInitilizer>().asset = Resources.Load<TextAsset>("Items"); }

	[Scene("mainscene")]
	static void MainScene()
	{
		BasicUIRoot();
		GameInitilizerWithItems();
		Host.SceneObject("CheatDetecter", typeof(CheatDetecter)); // watches the gold once the game is loaded
		// No interactable is active at the start (its serialized field held none).
		var areas = Host.SceneObject("AreaManager", typeof(AreaManager)).GetComponent<AreaManager>();
		FieldInfo active = typeof(AreaManager).GetField("activeInteractable", BindingFlags.Instance | BindingFlags.NonPublic);
		Object.DestroyImmediate(((Component)active.GetValue(areas)).gameObject);
		active.SetValue(areas, null);
		Host.SceneObject("Player", typeof(CharacterMovement), typeof(CharacterCollisions), typeof(BoxCollider2D), typeof(Rigidbody2D));
		Host.SceneObject("Hud", typeof(Hud));
		// The views, named as their types (the code looks for "MapView"), hidden until ViewManager shows one.
		var views = Host.SceneObject("ViewManager", typeof(ViewManager)).GetComponent<ViewManager>();
		foreach (FieldInfo f in typeof(ViewManager).GetFields().Where(f => typeof(View).IsAssignableFrom(f.FieldType)))
			Host.Inactive(((View)f.GetValue(views)).gameObject).name = f.FieldType.Name;
		GameObject sequences = Host.SceneObject("AnimationSequenceHandler", typeof(AnimationSequenceHandler));
		foreach (string name in new[] { "Intro", "WakeUpVampire" }) Host.Child(sequences, name, typeof(AnimationSequencePlayer));

		// World parts "x.y" as WorldSceneCreation lays them out: an "In" trigger that loads the part's scene, an "Out" one that unloads.
		GameObject loader = Host.SceneObject("WorldSceneLoader");
		for (int y = 0; y < WorldPartsInY; y++)
			for (int x = 0; x < WorldPartsInX; x++)
			{
				GameObject part = Host.Child(loader, x + "." + y, typeof(DrawWorldPart));
				part.GetComponent<DrawWorldPart>().Init(x, y);
				part.transform.position = new Vector2(x * WorldPartSize, y * WorldPartSize);
				foreach (var (suffix, margin, tag) in new[] { ("In", 20, "WorldPartScene"), ("Out", 60, "WorldPartSceneOut") })
				{
					GameObject t = Host.Child(part, part.name + suffix, typeof(BoxCollider2D));
					t.tag = tag;
					var box = t.GetComponent<BoxCollider2D>();
					box.isTrigger = true;
					box.size = new Vector2(WorldPartSize + margin, WorldPartSize + margin);
				}
			}
		ItemViews();
		EconomyViews();
		WorldViews();
		BattleViews();
		OnlineWindow();
		SettingsMenu();
	}
}
