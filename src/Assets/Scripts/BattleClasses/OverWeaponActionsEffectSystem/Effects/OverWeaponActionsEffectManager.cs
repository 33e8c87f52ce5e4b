using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the player's and opponent's data and ticks the dows effects on either one synchronously,
/// removing each effect whose tick returns true. Adding an effect starts it or, if the target
/// already has one of the same type, enhances the existing one instead.
/// </summary>
public class OverWeaponActionsEffectManager : MonoBehaviour
{
    public CreatureData playerData;
    public CreatureData opponentData;

    /// <summary>
    /// Ticks effects on the player, with the opponent passed as caster.
    /// </summary>
    public void updatePlayerDOTS()
    {
        tickCreatureData(opponentData, playerData);
    }

    public void updateOpponentDOTS()
    {
        tickCreatureData(playerData, opponentData);
    }

    public void tickCreatureData(CreatureData data, CreatureData target)
    {
        if (target.dows != null)
        {
            // Iterates a snapshot, so removing from target.dows inside the loop is allowed.
            foreach (OverWeaponActionsEffect ote in target.dows.ToList())
            {
                bool effectEnded = ote.effectTick(data, target);
                if (effectEnded == true)
                {
                    target.dows.Remove(ote);
                    continue;
                }
            }
        }
    }

    public void addEffect(CreatureData data, CreatureData target, OverWeaponActionsEffect ote)
    {
        // At most one effect per runtime type. A duplicate enhances the stored one, and the new
        // object is discarded.
        var oteInList = target.dows.Where(x => x.GetType().Equals(ote.GetType())).FirstOrDefault();
        // a dot of this effect cannot already exist on the target
        if (oteInList == null)
        {
            target.dows.Add(ote);
            ote.effectStart(data, target);
        }
        else
        {
            oteInList.effectEnhance(data, target);
        }
    }
}
