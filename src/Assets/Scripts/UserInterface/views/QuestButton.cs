using UnityEngine;

//A quest's button in the quest log: clicking it shows that quest's parts
public class QuestButton : MonoBehaviour
{
	public Quest q;

	public void OnClick()
	{
		QuestPartView view = GetComponentInParent<QuestPartView>();
		if (view != null && q != null)
		{
			view.SetActiveQuest(q, GetComponent<UIButton>());
		}
	}
}
