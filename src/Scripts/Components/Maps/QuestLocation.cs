/*
 * Decides whether a map quest marker is shown. Vampire lairs show with the full version or any
 * support type other than None. Brutal markers are hidden once the character holds their world
 * information and shown otherwise. Other markers show for an active quest part in questPartIds,
 * labelled with its quest name, and then the world information rule can hide them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestLocation : MonoBehaviour
{
	/// <summary>
	/// Zero turns off the world information check.
	/// </summary>
	public int DisWorldInformationId = 0;
	public List<int> questPartIds = new List<int>();
	public GameObject PositionHelper = null;
	public bool isBrutal = false;
	public bool IsVampireLair = false;

	public void Setup()
	{
		if(this.IsVampireLair)
		{
			if(UnlockedManager.HasFullVersion())
			{
				base.gameObject.SetActive(true);
				return;
			}

			if(Singleton<Character>.Instance.GetSupportType() == SupportType.None)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				base.gameObject.SetActive(true);
			}

			return;
		}

		if(this.isBrutal)
		{
			SetFromWI();
		}
		else
		{
			this.SetFromQuestId();
		}
	}

	private void SetFromQuestId()
	{
		QuestPart part = null;
		bool found = false;
		// Stops at the first listed part that exists and is active, so list order decides which
		// quest names the label.
		foreach(int questPartId in this.questPartIds)
		{
			part = Singleton<QuestManager>.Instance.GetQuestPart(questPartId);
			
			if(part != null && part.Status == QuestStatus.Active)
			{
				found = true;
				break;
			}
		}
		
		if(!found)
		{
			base.gameObject.SetActive(false);
			return;
		}
		
		if(part != null)
		{
			UILabel label = base.transform.Find("questLabel").GetComponent<UILabel>();
			base.gameObject.SetActive(true);
			
			label.text = part.Parent.Name;
			if(part.Parent.Id == QuestId.CombatArena)
			{
				label.color = new Color(255, 0, 0);
			}
		}

		SetFromWI();
	}

	private void SetFromWI()
	{
		if(this.DisWorldInformationId != 0)
		{
			if(Singleton<Character>.Instance.HasWorldInformation(this.DisWorldInformationId))
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				base.gameObject.SetActive(true);
			}
		}
	}
}
