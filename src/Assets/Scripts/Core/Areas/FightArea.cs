/*
 * Base fight area that picks which enemy to fight. GetMonsterId builds a weighted pool from
 * monsters and draws from it until an entry meets its quest requirements. In dynamic fights,
 * daily, super, Enigma and Lepricon rolls first get a chance to override that draw. Interacting
 * starts a non-dynamic fight, and DynamicFightArea reuses the same picker for random encounters.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class FightArea : AreaInteractable
{
    public List<MonsterContainer> monsters = new List<MonsterContainer>();
    public ObscuredBool DecreaseGoldGain;

    protected override void OnAwake()
    {
        // The configuration check only runs in the editor and only logs a warning.
        if(Application.isEditor)
        {
            if (monsters.Count == 0 || monsters.Any(x => x.id == EnemyEnum.NONE))
            {
                Debug.LogWarning("Im not configured correctly! " + name);
            }
        }
    }

    public override void OnInteract(System.Action OnInteractionFinished = null)
    {
        FightInitializer.StartFight(GetMonsterId(false), this);
    }

    public override OverlayType GetOverlayType()
    {
        return OverlayType.Fight;
    }

    public EnemyEnum GetMonsterId(bool isDynamicFight, DynamicFightAreaId dynamicFightId = DynamicFightAreaId.None)
    {
        List<MonsterContainer> temp = new List<MonsterContainer>();
        ObscuredInt superMonsterId = 1;

        // Each entry is added chanceToFight times; for example, A with 3 and B with 1 gives the
        // pool A, A, A, B. A chanceToFight of 0 is written back to the container as 1.
        foreach (var enemy in monsters.ToList())
        {
            // In dynamic fights, wild super monsters stay out of the pool. The last one found is
            // kept for its own roll below, and a value of 1 means none was found.
            if (isDynamicFight && Singleton<MonsterManager>.Instance.IsWildSuperMonster(enemy.id))
            {
                superMonsterId = (int)enemy.id;
                continue;
            }

            // Outside dynamic fights, guard brutals are dropped once their achievement is
            // unlocked.
            if (!isDynamicFight
                && Singleton<MonsterManager>.Instance.IsGuardBrutal(enemy.id)
                && Singleton<AchivementsManager>.Instance.IsAchivmentUnlocked(enemy.id))
                continue;
            
            if (enemy.chanceToFight == 0) enemy.chanceToFight = 1;
            for (int i = 0; i < enemy.chanceToFight; i++)
            {
                temp.Add(enemy);
            }
        }

        bool foundMonster = false;
        MonsterContainer monsterContainer = null;
        // A failing draw removes only one copy, so an entry added three times can be drawn and
        // removed up to three times before the pool runs out.
        while (!foundMonster && temp.Count > 0)
            {
                monsterContainer = temp.GetRandomFromList();
                if (monsterContainer.monsterRequirment.IsDisqFinishedQuestFinshed())
                {

                    temp.Remove(monsterContainer);
                    continue;
                }

                if (!monsterContainer.monsterRequirment.IsActiveRequiredQuestActive())
                {
                    temp.Remove(monsterContainer);
                    continue;
                }

                if (!monsterContainer.monsterRequirment.IsFinishedRequiredQuestFinsihed())
                {
                    temp.Remove(monsterContainer);
                    continue;
                }

                foundMonster = true;
            };
     
        if (isDynamicFight)
        {
            // These rolls run in order and the first success wins; they can succeed even when the
            // pool produced no monster.
            if (dynamicFightId != DynamicFightAreaId.None && dynamicFightId == Character.Instance.brutalStatus.FightAreaDailyMonster && (bool)!Character.Instance.brutalStatus.HasKilledDailyMonster)
            {
                H.print("Rolling for Daily Monster!");

                if (Singleton<MonsterManager>.Instance.TryRollForWildMonster(GameConstants.DailyBrutalEncounterChance)) {
                    H.print("Rolled True for daily monster!");

                    return (EnemyEnum)(int)Character.Instance.brutalStatus.DailyMonsterId;
                }
            }
            if (superMonsterId != 1 && Singleton<MonsterManager>.Instance.TryRollForSuperMonster(superMonsterId))
                return (EnemyEnum)(int)superMonsterId;

            if (Character.Instance.HasWorldInformation(98) &&
                Singleton<MonsterManager>.Instance.TryRollForSuperMonster(1114))
                return EnemyEnum.ENIGMA;

            if (Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
                if (Singleton<MonsterManager>.Instance.TryRollForLepricon())
                    return Singleton<MonsterManager>.Instance.ReturnRandomLepricon();
        }
        // With no qualifying entry and no override, the result is EnemyEnum.NONE.
        if (foundMonster && monsterContainer != null)
        {
            return monsterContainer.id;
        }
        else
        {
            H.print("NO MONSTER FOUND!!");
            return EnemyEnum.NONE;
        }
    }
}
