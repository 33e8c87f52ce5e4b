/*
 * When pressed down, the button shows its skill's info in the Vampire view's skill panel, passing
 * the skill id and the button's normal sprite.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    public SkillId skillId;

    public void OnPress(bool IsDown)
    {
        if (IsDown)
        {
            var view = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;

            view.skillPartView.SetSkillInfo((int)this.skillId, this.GetComponent<UIButton>().normalSprite);
        }
    }
}
