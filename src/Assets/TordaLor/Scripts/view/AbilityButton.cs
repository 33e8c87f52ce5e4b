/*
 * On press, shows the ability in the vampire view and disables the pressed button. The static
 * activeButton, shared by every instance, is re-enabled when another button is pressed or enabled.
 */
using UnityEngine;

public class AbilityButton : MonoBehaviour 
{
	public AbilityId AbilityId;

	static UIButton activeButton;

	public void OnEnable()
	{
		if(activeButton != null)
		{
            activeButton.isEnabled = true;
		}
	}

	public void OnPress(bool IsDown)
	{
		if (IsDown)
		{
			VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
			vampireView.abilityPartView.SetAbilityInfo(this.AbilityId);
			if (activeButton != null)
			{
				activeButton.isEnabled = true;
			}

			activeButton = GetComponent<UIButton>();
			activeButton.isEnabled = false;
		}
	}
}
