using Sylatix.UI;
using ScriptOrder;
using UnityEngine;

public enum SkillId
{
    None,
    LesserHealth,
    MinorHealth,
    MajorHealth,
    GreaterHelath,

    RefreshingCombo,
    HealthyCombo,
    ExtraCombo,

    MaxFocus,
    FocusRegen,
    FocusedMind,

    VampiricTouch,

    HardHitter,
    PreciseHitter,
    HardPreciseHitter,
    StunningStrike,

    HarderHitter,
    Berserker,

    BluntExpert,
    SlashExpert,
    PiercingExpert,

    LesserDodge,
    RefreshingDodge,
    GreaterDodge,
    DodgingDeath,

    GoldFever,
    ExperienceFever,

    StrongBack,
    ExtraPocket,
    Backpacker,

    ShieldMastery,
    RangedDefender,
    Opportunist,

    ArcaneArmor,
    ArcaneDamage,
    ArcaneMastery,

    BleedExpert,
    PoisonExpert,

    BleedMastery,
    PoisonMastery
}

public enum SkillCategory
{
    None,
    Anger,
    Vitality,
    Deceit
}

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
