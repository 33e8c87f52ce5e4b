// mainscene's world parts of the screen: the Interact button's label, the fog's extent, the dialog (typed text, four answers, next,
// close, talker's name; an answer is a label that is its button), the map (a marker for each quest and each place, the
// custom marker), the minimap's arrow, the travel view (its points in Avan 1.1, Kamengrad 0.3, Easthaven 3.3), the
// daily brutals' trophies and rewards, the quest log's quest prefab, the tutorials (their prefabs and arrow).
// Widgets are added by hand: a script the table adds stands in for every placeholder field of its type in the scene.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void WorldViews()
	{
		Hud hud = Object.FindObjectOfType<Hud>();
		Widget<UILabel>(hud.interactButton, "Label");
		// The map's fog clears around the player as it walks the world's parts.
		hud.PlayerInMap = Object.FindObjectOfType<CharacterMovement>().gameObject;
		hud.fow.mapMin = -Vector2.one * WorldPartSize / 2;
		hud.fow.mapMax = new Vector2(WorldPartsInX, WorldPartsInY) * WorldPartSize + hud.fow.mapMin;

		// The dialog: its text is typed out, and when it is all shown the answers (or next, or close) come.
		ViewManager views = Object.FindObjectOfType<ViewManager>();
		DialogView d = views.dialogView;
		d.gameObject.AddComponent<UIWidget>();
		d.questLabel.name = "questText";
		d.questLabel.gameObject.AddComponent<TypewriterEffect>().onFinished.Add(new EventDelegate(d.TypeWriterFinsihed));
		for (int i = 0; i < 4; i++)
		{
			int answer = i;
			Widget<UILabel>(d, "Option" + (i + 1)).gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => d.PressButton(answer)));
		}
		Widget<UILabel>(Host.Child(d, "Sprite"), "Name");
		Widget<UIButton>(d, "NextButton").onClick.Add(new EventDelegate(d.ShowNext));
		Widget<UIButton>(d, "CloseButton").onClick.Add(new EventDelegate(d.Close));

		// The quest log's row: title, the button that shows the quest's parts, the marks of the chosen one.
		GameObject quest = new GameObject("Quest");
		Widget<UILabel>(quest, "Title");
		GameObject button = Host.Child(quest, "Button");
		button.AddComponent<UIButton>();
		button.AddComponent<QuestButton>();
		Host.Child(quest, "Things");
		Host.Asset("QuestPrefab", quest);
		QuestPartView log = views.vampireView.questPartView;
		log.questPrefab = quest;
		Object.DestroyImmediate(log.activeQuestButton.gameObject); // none chosen yet
		log.activeQuestButton = null;

		WorldMap(hud, views.mapView);
		WorldTravel(views.travelView);

		// Daily brutals: the week's seven trophies (dark, lit) and the chest's coin and shard rewards.
		BrutalsView brutals = views.BrutalsView;
		for (int i = 0; i < 7; i++)
		{
			GameObject trophy = Host.Child(brutals.DBContent, "Trophy" + (i + 1));
			Widget<UISprite>(trophy, "Dark");
			Widget<UISprite>(trophy, "Lit");
			brutals.tropheys.Add(trophy);
		}
		foreach (GameObject reward in new[] { brutals.coin, brutals.shard })
		{
			reward.AddComponent<UISprite>();
			Widget<UILabel>(reward, "Amount");
		}

		// The tutorials: each a prefab shown under the tutorial parent, the arrow that points at a HUD button.
		var tm = Host.SceneObject("TutorialManager", typeof(TutorialManager)).GetComponent<TutorialManager>();
		tm.MapPrefab = Resources.Load<GameObject>("MapTutorial");
		tm.PotionTutorialPrefab = Resources.Load<GameObject>("PotionTutorial");
		GameObject arrow = new GameObject("TutorialArrow");
		arrow.AddComponent<UISprite>();
		arrow.AddComponent<TweenScale>();
		Host.Asset("TutorialArrow", arrow);
		tm.TutorialArrow = arrow;
	}

	// The map: 1 map unit for 100 of the world's; a quest's marker (its name) shows while one of its parts is active, a place
	// shows visited or not; a tap sets the custom marker, which the minimap's arrow on the HUD then points at. The map is
	// always there (the minimap shows it too): opening it turns its zoom camera on.
	static void WorldMap(Hud hud, MapView map)
	{
		map.gameObject.SetActive(true);
		Host.Inactive(map.zoomCamera);
		map.offsetX = map.offsetY = 0.01f;
		foreach (Quest q in QuestFactory.CreateQuests())
		{
			QuestLocation marker = Host.Child(map.locations, q.Id.ToString()).AddComponent<QuestLocation>();
			marker.questPartIds = q.GetQuestSegments().SelectMany(x => x.parts).Select(x => (int)x.Id).ToList();
			Widget<UILabel>(marker, "questLabel");
		}
		foreach (WorldPartId w in Enum.GetValues(typeof(WorldPartId)))
		{
			MapLocation place = Host.Child(map.locations, w.ToString()).AddComponent<MapLocation>();
			place.worldPartId = w;
			Widget<UISprite>(place, "visited");
			Widget<UISprite>(place, "notvisited");
		}
		map.marker.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(map.marker.markerClicked));
		var minimap = hud.MiniMap.AddComponent<MinimapController>();
		minimap.minimapCenter = Host.Child(hud.MiniMap, "Center").transform;
		minimap.minimapMarker = Host.Child(hud.MiniMap, "WaypointArrow").transform;
		minimap.minimapMarker.localPosition = new Vector3(0.2f, 0f);
		minimap.waypointBigMapMarker = map.marker.transform;
		minimap.playerBigMapMarker = map.character.transform;
	}

	// Fast travel: the bat flies to the town's point; the smoke prefab holds its two particle systems.
	static void WorldTravel(TravelView t)
	{
		t.AvanTravelPoint.position = new Vector3(40f, 40f);
		t.KamengradTravelPoint.position = new Vector3(0f, 120f);
		t.EasthavenTravelPoint.position = new Vector3(120f, 120f);
		GameObject smoke = new GameObject("TravelParticles");
		Widget<ParticleSystem>(smoke, "black");
		Widget<ParticleSystem>(smoke, "purple");
		Host.Asset("TravelParticles", smoke);
		t.particlesPrefab = smoke;
		Host.Inactive(t.bat);
	}
}
