/*
 * Lets the player pick the damage type used for conjuring. Each of the four buttons stores its
 * type on the character, asks the vampire view's ability panel to show the choice, and then hides
 * this view.
 */
using UnityEngine;

public class ChooseConjureDamageTypeView : View
{
    public override void Init(object data, object secondaryData = null)
    {

    }

    public void PressFire()
    {
        ChooseDamageType(DamageType.Fire);
    }

    public void PressDark()
    {
        ChooseDamageType(DamageType.Dark);
    }

    public void PressLightning()
    {
        ChooseDamageType(DamageType.Lightning);
    }

    public void PressMagic()
    {
        ChooseDamageType(DamageType.Magic);
    }

    /// <summary>
    /// The type is stored before the ability panel is refreshed so the panel reads the new value.
    /// AccessView must return a VampireView; otherwise the cast yields null.
    /// </summary>
    private void ChooseDamageType(DamageType damageType)
    {
        Character.Instance.ConjureDamageType = damageType;
        VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        vampireView.abilityPartView.ShowChoosenConjureDamageType();
        PressedClose();
    }

    public void PressedClose()
    {
        MonoSingleton<ViewManager>.Instance.HideView(ViewType.ChooseConjureDamageType);
    }
}
