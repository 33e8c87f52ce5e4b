/// <summary>
/// Ability ids: the first ten run 0 to 9, the last six are fixed at 200 to 205.
/// </summary>
public enum AbilityId
{
    None,
    Prepare,
    Sharpen,
    Bite,
    Fortify,
    Petrify,
    Conjure,
    Fracture,
    BatSwarm,
    Backstab,
    Revitalize = 200,
    Clarity = 201,
    Vigour = 202,
    Daemon = 203,
    Greed = 204,
    Magus = 205
}
