/*
 * Carries state between the world map and a battle: the next monster, beaten enemies, the fight's
 * outcome (done, won, fled), the character's position and rotation, and flags for the kind of
 * fight. It only stores values and runs no logic.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CarryOverData
{
    public EnemyEnum NextMonsterId { get; set; }

    /// <summary>
    /// Enemy ids are kept as ObscuredInt, the same form that BattleResult's constructor takes to
    /// rebuild defeated enemies.
    /// </summary>
    public System.Collections.Generic.List<ObscuredInt> BeatenEnemies { get; set; }

    public ObscuredBool IsFightDone { get; set; }

    public ObscuredBool HasWon { get; set; }

    public ObscuredBool DidFlee { get; set; }

    public ObscuredVector3 CharacterPosition { get; set; }

    public ObscuredVector3 CharacterRotation { get; set; }

    public WorldObjectId AreaLastInteractedWith { get; set; }

    public GameObject NextBattleBackground;

    public ObscuredBool IsDynamicFight { get; set; }

    public ObscuredBool IsWildBrutal { get; set; }

    public ObscuredBool TriggerBringToOutsideAvanDeath { get; set; }
}
