/*
 * Drives the skill screen: three skill trees, each a GameObject with "Buttons" and "Lines"
 * children, plus a detail panel for the skill last picked. Only one tree is shown at a time. Each
 * tree toggle calls SetCategoryButton to disable the chosen category button and show only its
 * tree, and SetTreeButtons refreshes ranks, lock state and line colors from the character's skill
 * manager. SetSkillInfo stores the picked skill in activeSkill, which UpgradeSkill spends a point
 * on before refreshing every tree and counter. ResetSkillInfo clears activeSkill whenever the tree
 * changes or the view activates.
 */
using UnityEngine;

public class SkillPartView : PartialView
{
	public GameObject SkillTreeAnger;

	public GameObject SkillTreeVitality;

	public GameObject SkillTreeDeciet;

	public GameObject SkillInfo;

	public UILabel headerLabel;

	public UIButton weaponCategoryButton;

	public UIButton darknessCategoryButton;

	public UIButton bloodCategoryButton;

	public UILabel unUsedSkillPoints;

	public GameObject unUsedSkillHeader;

	public GameObject pointsDataSkills;

	public UILabel skillName;

	public UILabel skillDesc;

	public UIButton upgradeButton;

	public GameObject upgradeArrow;

	/// <summary>
	/// Skill shown in the detail panel and the one UpgradeSkill acts on; SetSkillInfo sets it and
	/// ResetSkillInfo nulls it.
	/// </summary>
	private Skill activeSkill;

	/// <summary>
	/// Highlight color for the rank labels of skills with points and for lines whose unlocking
	/// skills all meet their requirements.
	/// </summary>
	private Color32 bloodlineColor = new Color32(byte.MaxValue, 103, 88, byte.MaxValue);

	/// <summary>
	/// Opens on the anger tree with an empty detail panel, the current unused point count and the
	/// points badge.
	/// </summary>
	public override void Init()
	{
		upgradeButton.gameObject.SetActive(value: false);
		SetTreeButtons(SkillTreeAnger);
		ToogleTreeWeapon();
		weaponCategoryButton.isEnabled = false;
		ResetSkillInfo();
		SetUnUsedSkillPoints();
		SetPointsData();
	}

	/// <summary>
	/// Runs on each switch to this tab, so a skill picked on an earlier visit is dropped and the
	/// point count is read again.
	/// </summary>
	public override void Activate()
	{
		ResetSkillInfo();
		upgradeButton.gameObject.SetActive(value: false);
		SetUnUsedSkillPoints();
	}

	/// <summary>
	/// The weapon, darkness and blood toggles map to the Anger, Vitality and Deciet trees. Each
	/// follows the same order: hide the upgrade button, refresh that tree's buttons, then switch
	/// category and header.
	/// </summary>
	public void ToogleTreeWeapon()
	{
		upgradeButton.gameObject.SetActive(value: false);
		SetTreeButtons(SkillTreeAnger);
		SetCategoryButton(weaponCategoryButton, SkillTreeAnger);
		headerLabel.text = "ANGER";
	}

	public void ToogleTreeDarkness()
	{
		upgradeButton.gameObject.SetActive(value: false);
		SetTreeButtons(SkillTreeVitality);
		SetCategoryButton(darknessCategoryButton, SkillTreeVitality);
		headerLabel.text = "VITALITY";
	}

	public void ToogleTreeBlood()
	{
		upgradeButton.gameObject.SetActive(value: false);
		SetTreeButtons(SkillTreeDeciet);
		SetCategoryButton(bloodCategoryButton, SkillTreeDeciet);
		headerLabel.text = "DECIET";
	}

	private void SetPointsData()
	{
		// Level is cast to int before asking for the free points; SetUnUsedSkillPoints and
		// UpgradeSkill use the same query.
		int unusedSkillPoints = Singleton<Character>.Instance.skillManager.GetUnusedSkillPoints((int)Singleton<Character>.Instance.Level);
		// The badge is hidden at zero or fewer points; 3 points shows "3 Points!".
		if (unusedSkillPoints > 0)
		{
			pointsDataSkills.gameObject.SetActive(value: true);
			pointsDataSkills.GetComponentInChildren<UILabel>().text = unusedSkillPoints + " Points!";
		}
		else
		{
			pointsDataSkills.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// A skillId of 0 means the button has no skill assigned, and the panel is left unchanged.
	/// spriteName replaces the upgrade button sprite only when it is non-empty, so UpgradeSkill
	/// passes string.Empty to keep the current sprite.
	/// </summary>
	public void SetSkillInfo(int skillId, string spriteName)
	{
		if (skillId == 0)
		{
			H.print("Skillbutton not set up");
			return;
		}
		upgradeButton.gameObject.SetActive(value: true);
		Skill skill = Singleton<Character>.Instance.skillManager.GetSkill(skillId);
		skillName.text = skill.GetTranslatedName();
		skillDesc.text = skill.GetDescription();
		activeSkill = skill;
		upgradeButton.gameObject.SetActive(value: true);
		if (!string.IsNullOrEmpty(spriteName))
		{
			upgradeButton.normalSprite = spriteName;
		}
		// The arrow shows only when the skill can still be upgraded and at least one point is
		// free.
		if (skill.CanUpgradeSkill() && Singleton<Character>.Instance.skillManager.GetUnusedSkillPoints((int)Singleton<Character>.Instance.Level) > 0)
		{
			upgradeArrow.SetActive(value: true);
		}
		else
		{
			upgradeArrow.SetActive(value: false);
		}
	}

	/// <summary>
	/// Does nothing unless a point is free and the skill can be upgraded. After the upgrade all
	/// three trees are refreshed, not only the visible one, so ranks and locks are current when the
	/// player switches tree.
	/// </summary>
	public void UpgradeSkill()
	{
		if (Singleton<Character>.Instance.skillManager.GetUnusedSkillPoints((int)Singleton<Character>.Instance.Level) >= 1 && activeSkill.CanUpgradeSkill())
		{
			activeSkill.Upgrade(Singleton<Character>.Instance);
			// Rereads the skill so its name, description and arrow reflect the spent point.
			SetSkillInfo((int)activeSkill.Id, string.Empty);
			SetUnUsedSkillPoints();
			SetTreeButtons(SkillTreeAnger);
			SetTreeButtons(SkillTreeVitality);
			SetTreeButtons(SkillTreeDeciet);
			SetPointsData();
		}
	}

	/// <summary>
	/// Enables all three category buttons and hides all trees first. It then disables only the
	/// chosen button and shows only its tree, so exactly one tree is visible.
	/// </summary>
	private void SetCategoryButton(UIButton button, GameObject tree)
	{
		ResetSkillInfo();
		weaponCategoryButton.isEnabled = true;
		darknessCategoryButton.isEnabled = true;
		bloodCategoryButton.isEnabled = true;
		SkillTreeAnger.SetActive(value: false);
		SkillTreeVitality.SetActive(value: false);
		SkillTreeDeciet.SetActive(value: false);
		button.isEnabled = false;
		tree.SetActive(value: true);
	}

	private void SetUnUsedSkillPoints()
	{
		int unusedSkillPoints = Singleton<Character>.Instance.skillManager.GetUnusedSkillPoints((int)Singleton<Character>.Instance.Level);
		unUsedSkillPoints.text = unusedSkillPoints.ToString();
		unUsedSkillHeader.SetActive(value: true);
	}

	/// <summary>
	/// Each child of "Buttons" is expected to carry UIButton and SkillButton plus "SkillRank" and
	/// "LevelReq" children. Buttons whose skillId is None are skipped.
	/// </summary>
	public void SetTreeButtons(GameObject tree)
	{
		Transform buttons = tree.transform.Find("Buttons");
		Transform lines = tree.transform.Find("Lines");
		foreach (Transform item in buttons)
		{
			UIButton button = item.GetComponent<UIButton>();
			SkillButton skillButton = item.GetComponent<SkillButton>();
			if (skillButton.skillId == SkillId.None)
			{
				continue;
			}
			Skill skill = Singleton<Character>.Instance.skillManager.GetSkill((int)skillButton.skillId);
			UILabel skillRankLabel = item.transform.Find("SkillRank").GetComponent<UILabel>();
			// The rank text reads points over maximum, for example "2/5".
			skillRankLabel.text = skill.Points + "/" + skill.MaxPoints;
			if (skill.Points > 0)
			{
				skillRankLabel.color = bloodlineColor;
			}
			// A locked skill shows its missing points in LevelReq, blanks its rank text and gets "
			// locked" appended to its sprite name. The Contains check stops repeated refreshes
			// from appending it twice: "fang" becomes "fang locked" once.
			if (!skill.IsRequirmentFullfilled())
			{
				button.transform.Find("LevelReq").gameObject.SetActive(value: true);
				button.transform.Find("LevelReq").GetComponent<UILabel>().text = skill.GetMissingPoints().ToString();
				button.transform.Find("SkillRank").GetComponent<UILabel>().text = string.Empty;
				UIButton itemButton = item.transform.GetComponent<UIButton>();
				if (!itemButton.normalSprite.Contains("locked"))
				{
					itemButton.normalSprite = itemButton.normalSprite + " locked";
				}
				SetLines(lines);
			}
			else
			{
				// Once requirements are met, the " locked" suffix is stripped to return to the
				// base sprite.
				button.transform.Find("LevelReq").gameObject.SetActive(value: false);
				UIButton itemButton = item.transform.GetComponent<UIButton>();
				if (itemButton.normalSprite.Contains("locked"))
				{
					itemButton.normalSprite = itemButton.normalSprite.Replace(" locked", string.Empty);
				}
				SetLines(lines);
			}
		}
	}

	/// <summary>
	/// A line gets bloodlineColor only when every skill in its UnlockedBy list meets its
	/// requirements, and an empty list counts as unlocked. Otherwise the line is set to opaque
	/// white.
	/// </summary>
	private void SetLines(Transform lines)
	{
		foreach (SkillLine skillLine in lines.GetComponentsInChildren<SkillLine>())
		{
			bool unlocked = true;
			foreach (SkillId skillId in skillLine.UnlockedBy)
			{
				if (!Singleton<Character>.Instance.skillManager.GetSkill((int)skillId).IsRequirmentFullfilled())
				{
					unlocked = false;
				}
			}
			if (unlocked)
			{
				skillLine.GetComponent<UISprite>().color = bloodlineColor;
			}
			else
			{
				skillLine.GetComponent<UISprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			}
		}
	}

	/// <summary>
	/// Empties the detail panel and drops activeSkill. The upgrade button is hidden by the callers,
	/// not here.
	/// </summary>
	private void ResetSkillInfo()
	{
		skillName.text = string.Empty;
		skillDesc.text = string.Empty;
		activeSkill = null;
		upgradeArrow.SetActive(value: false);
	}
}
