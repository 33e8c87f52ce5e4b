/*
 * Runs over-turn effects on a target's dots list as coroutines. It ticks each effect in turn and
 * removes those that report they have ended. Adding an effect either starts a new one or enhances
 * the one of the same type that is already on the target.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OverTurnsEffectManager : MonoBehaviour
{
    public CreatureData playerData;
    public CreatureData opponentData;

    public IEnumerator tickCreatureData(CreatureData data, CreatureData target)
    {
        if (target.dots != null)
        {
            // Goes over a snapshot, so effects can be removed from target.dots during the loop.
            foreach (OverTurnsEffect ote in target.dots.ToList())
            {
                bool effectEnded = false;
                // Each tick is waited on in full before the next effect ticks, so effects resolve
                // one after another.
                yield return StartCoroutine(ote.effectTick(data, target));
                effectEnded = ote.effectEnded;
                if (effectEnded)
                {
                    target.dots.Remove(ote);
                    continue;
                }
            }
        }
    }

    public IEnumerator addEffect(CreatureData data, CreatureData target, OverTurnsEffect ote)
    {
        // Matched by exact runtime type: there is at most one effect per type in dots.
        var oteInList = target.dots.Where(x => x.GetType().Equals(ote.GetType())).FirstOrDefault();
        // a dot of this effect cannot already exist on the target
        if (oteInList == null)
        {
            target.dots.Add(ote);
            yield return StartCoroutine(ote.effectStart(data, target));
        }
        else
        {
            // The passed-in ote is dropped here; the existing instance is enhanced using its own
            // fields, not the new object's values.
            yield return StartCoroutine(oteInList.effectEnhance(data, target));
        }
    }
}
