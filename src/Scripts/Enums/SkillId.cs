/// <summary>
/// Skill identifiers, numbered implicitly from None as 0 in declaration order, so inserting or
/// reordering a member shifts the numeric value of every later one. Members are grouped loosely by
/// the inline comments, such as health and combo powers, dodging, blocking and arcane damage.
/// </summary>
public enum SkillId
{
    None,

    //Health power
    LesserHealth,
    MinorHealth,
    MajorHealth,
    GreaterHelath,

    //Combo Power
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
    BluntExpert,
    SlashExpert,
    PiercingExpert,
    Berserker,

    LesserDodge,

    RefreshingDodge,

    GreaterDodge,

    DodgingDeath,

    GoldFever,
    ExperienceFever,
    StrongBack,

    ExtraPocket,

    Backpacker,

    //Block physical attacks
    ShieldMastery,

    RangedDefender,

    Opportunist,

    //Block magic damage
    ArcaneArmor,

    //magic damage
    ArcaneDamage,

    //magic damage
    ArcaneMastery,

    BleedExpert,

    PoisonExpert,

    BleedMastery,

    PoisonMastery
}
