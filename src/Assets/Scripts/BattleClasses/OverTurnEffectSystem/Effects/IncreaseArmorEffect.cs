/*
 * Over-turn effect that raises every resistance Offset on the target by increaseBy while it lasts,
 * turns on the earth dome visual, and shows the remaining turns in the over-time UI. The end step
 * undoes both changes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class IncreaseArmorEffect : OverTurnsEffect
{
    public ObscuredInt increaseBy;

    public int overTurns;

    public int turnsLeft;

    public IncreaseArmorEffect(PlayerController battleController)
    {
        this.creatureController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in IncreaseArmorEffect. turnsLeft: " + turnsLeft);
        // The Offset added here is removed at effectEnd by subtracting increaseBy, so increaseBy
        // must not change while the effect is active.
        target.GetResistances().ForEach(x => x.Offset += increaseBy); // increae all resistiences
        creatureController.setEarthDomeEffect(true);
        startOteElement(turnsLeft);
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseArmorEffect. turnsLeft: " + turnsLeft);
        target.GetResistances().ForEach(x => x.Offset -= increaseBy); // decrease all resistances
        creatureController.setEarthDomeEffect(false);
        endOteElement();
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseArmorEffect. turnsLeft: " + turnsLeft);
        // The count goes down before the check, so overTurns 2 ends on the second tick.
        turnsLeft--;
        if (turnsLeft <= 0)
        {
            yield return this.creatureController.StartCoroutine(this.effectEnd(caster, target));
            this.effectEnded = true;
        }
        else
        {
            this.effectEnded = false; // sanity flag.
            updateOteElement(turnsLeft);
        }
    }

    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        // Only the duration is extended. The resistance offset is not applied a second time.
        turnsLeft += overTurns;
        startOteElement(turnsLeft);
        yield break;
    }
}
