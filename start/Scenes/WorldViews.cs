// mainscene's world parts of the screen: the Interact button's label, the dialog (typed text, four answers, next,
// close, talker's name; an answer is a label that is its button), the quest log's quest prefab, the tutorials (their prefabs and arrow).
// Widgets are added by hand: a script the table adds stands in for every placeholder field of its type in the scene.
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class SceneTable
{
	static void WorldViews()
	{
		Hud hud = Object.FindObjectOfType<Hud>();
		WorldWidget<UILabel>(hud.interactButton, "Label");

		// The dialog: its text is typed out, and when it is all shown the answers (or next, or close) come.
		ViewManager views = Object.FindObjectOfType<ViewManager>();
		DialogView d = views.dialogView;
		d.gameObject.AddComponent<UIWidget>();
		d.questLabel.name = "questText";
		d.questLabel.gameObject.AddComponent<TypewriterEffect>().onFinished.Add(new EventDelegate(d.TypeWriterFinsihed));
		for (int i = 0; i < 4; i++)
		{
			int answer = i;
			WorldWidget<UILabel>(d, "Option" + (i + 1)).gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => d.PressButton(answer)));
		}
		WorldWidget<UILabel>(Host.Child(d, "Sprite"), "Name");
		WorldWidget<UIButton>(d, "NextButton").onClick.Add(new EventDelegate(d.ShowNext));
		WorldWidget<UIButton>(d, "CloseButton").onClick.Add(new EventDelegate(d.Close));

		// The quest log's row: title, the button that shows the quest's parts, the marks of the chosen one.
		GameObject quest = new GameObject("Quest");
		WorldWidget<UILabel>(quest, "Title");
		GameObject button = Host.Child(quest, "Button");
		button.AddComponent<UIButton>();
		button.AddComponent<QuestButton>();
		Host.Child(quest, "Things");
		Host.Asset("QuestPrefab", quest);
		views.vampireView.questPartView.questPrefab = quest;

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

	static T WorldWidget<T>(Object parent, string name) where T : Component { return Host.Child(parent, name).AddComponent<T>(); }
}
