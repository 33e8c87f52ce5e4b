/*
 * Displays one battle over-time effect icon. setData writes the remaining turns or a text label.
 * For PvPHpIncrease, the health buff multiplier followed by "X" replaces the turns.
 */
using UnityEngine;

public enum BattleDisplayType {
	Skill, Ability, Fracture, PvPHpIncrease
};

public class OverTimeEffectElement : MonoBehaviour
{
	public UILabel turnsLeftLabel;

	public AbilityId ability;
	public SkillId skill;
	public BattleDisplayType type;

	public void setData(int turnsLeft)
	{
		turnsLeftLabel.text = turnsLeft.ToString();
		if (type == BattleDisplayType.PvPHpIncrease) {
			turnsLeftLabel.text = GameSettings.get().HealthPvPBuff+ "X";
		}
	}

	public void setData(string turnsLeft)
	{
		turnsLeftLabel.text = turnsLeft;
	}
}
