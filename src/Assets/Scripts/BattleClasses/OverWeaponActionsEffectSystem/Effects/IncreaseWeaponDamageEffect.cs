/*
 * Over-weapon-action effect that sets a PlayerData target's SharpenWeaponDamageBoost for a number
 * of ticks and mirrors the count in the over-time UI. Unlike over-turn effects, it runs
 * synchronously and reports its end through effectTick's return value. It keeps its own UI manager
 * and ability fields, since its base class has none.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class IncreaseWeaponDamageEffect : OverWeaponActionsEffect
{
    public ObscuredInt increaseBy;

    public int overTurns;

    public int turnsLeft;

    public OverTimeElemntsManager overTimeElementsManager;

    public AbilityId ability;

    public override void effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
        
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.insert(ability, turnsLeft);
        }

        var player = target as PlayerData;
        // A percent stored as a fraction. Example: increaseBy 25 gives 0.25.
        player.SharpenWeaponDamageBoost = (ObscuredFloat)((int)increaseBy / 100f);
    }

    public override void effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
        var player = target as PlayerData;
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.removeElement(ability);
        }
        player.SharpenWeaponDamageBoost = 0;
    }

    public override bool effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);

        // The count goes down before the check, so overTurns 3 ends on the third tick.
        turnsLeft--;
        if (turnsLeft <= 0)
        {
            effectEnd(caster, target);
            return true; // false to keep for duration, else clean up required from caller
        }
        else
        {
            if (overTimeElementsManager != null)
            {
                overTimeElementsManager.turn(ability, turnsLeft);
            }
        }
        return false;
    }

    public override void effectEnhance(CreatureData caster, CreatureData target)
    {
        var player = target as PlayerData;
        // Only the duration and the UI count grow. The boost stays at the value set in
        // effectStart.
        turnsLeft += overTurns;
        H.print("effectEnhance in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
        if (overTimeElementsManager != null)
        {
            overTimeElementsManager.insert(ability, turnsLeft);
        }
    }
}
