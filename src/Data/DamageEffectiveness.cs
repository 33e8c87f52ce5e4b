public enum DamageEffectiveness
{
    Neutral,
    Effective,
    Ineffective
}
