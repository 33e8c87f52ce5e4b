/// <summary>
/// Damage effectiveness levels, where NONE aliases Neutral at value zero.
/// </summary>
public enum DamageEffectiveness
{
    Neutral,
    Effective,
    Ineffective,
    NONE = Neutral
}
