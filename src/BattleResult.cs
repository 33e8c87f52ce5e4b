/*
 * Holds what a finished battle yields (gold, XP, shards, blood stains, a new ability or
 * achievement) and builds the list of defeated enemies from their numeric ids. Each id is cast to
 * EnemyEnum and used to look up that monster's EnemyController. Its enemyData is taken and the id
 * is written onto it.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BattleResult
{
    public ObscuredInt Gold { get; set; }

    public Ability NewMightAttack { get; set; }

    public List<EnemyData> enemyDefeated = new List<EnemyData>();
    
    public ObscuredInt Xp { get; set; }

    public ObscuredInt Shards { get; set; }
    
    public Achivement UnlockedAchivement { get; set; }
    
    public ObscuredInt BloodStainsAdded { get; set; }

    public ObscuredBool IsDynamicFight { get; set; }
    
    public BattleResult()
    {
    }

    public BattleResult(List<ObscuredInt> enemies)
    {
        if (enemies != null)
        {
            try
            {
                foreach (var entry in enemies)
                {
                    var enemy = Singleton<MonsterManager>.Instance.GetMonster((EnemyEnum)(int)entry).GetComponent<EnemyController>().enemyData;
                    enemy.enemyId = entry;
                    this.enemyDefeated.Add(enemy);
                }
            }
            catch (Exception)
            {
                // The try wraps the whole loop, so one failed lookup ends it. Enemies already
                // added stay in the list and the remaining ids are skipped.
                Debug.LogWarning("Could not find enemy");
            }
        }
    }
}
