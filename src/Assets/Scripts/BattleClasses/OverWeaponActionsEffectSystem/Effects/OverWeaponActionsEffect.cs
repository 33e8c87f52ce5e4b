/// <summary>
/// Base class for effects counted in weapon actions; effectTick returns true when the manager
/// should drop the effect, and by default it never does.
/// </summary>
public class OverWeaponActionsEffect
{

    public virtual void effectStart(CreatureData caster, CreatureData target)
    {

    }

    public virtual void effectEnd(CreatureData caster, CreatureData target)
    {

    }

    public virtual bool effectTick(CreatureData caster, CreatureData target)
    {
        return false;

    }

    public virtual void effectEnhance(CreatureData caster, CreatureData target)
    {

    }
}
