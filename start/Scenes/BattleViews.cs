// mainscene's fight views: the victory view's three loot places, each with its name label, its pick-up button and its
// view button (the item's picture and quality sprite); the buttons name the place ("1", "2", "3") as the code reads it.
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void BattleViews()
	{
		VictoryView v = Object.FindObjectOfType<ViewManager>().victoryView;
		GameObject[] places = { v.item1, v.item2, v.item3 };
		for (int i = 0; i < places.Length; i++)
		{
			GameObject place = places[i];
			place.name = (i + 1).ToString();
			Widget<UILabel>(place, "Label");
			UIButton view = Widget<UIButton>(place, "ViewButton");
			Widget<UITexture>(view, "PicObject");
			Widget<UISprite>(view, "IQ");
			view.onClick.Add(new EventDelegate(() => v.ViewItem(place)));
			Widget<UIButton>(place, "Button").onClick.Add(new EventDelegate(() => v.PickUpItem(place)));
		}
	}
}
