/*
 * Enemy-specific combat and level rules on top of CreatureData. takeDamage classifies the attack
 * by the enemy's resistance to its damage type, reduces the damage unless armour is bypassed,
 * applies crit and stun, then subtracts it from Health. BlockOrDodge only ever dodges.
 * SetUpDynamicEnemyData picks the enemy's level from the character's level, reset count or special
 * enemy IDs, and on a character's first run with no resets it applies the start-funnel difficulty
 * overrides.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class EnemyData : CreatureData {
  public int HealthOffset;
  [HideInInspector]
  public ObscuredInt enemyId;
  public ObscuredBool isBoss;
  public CreatureType creatureType;
  public RigType rigType;
  [HideInInspector]
  public EnemyEnum enemyEnum;

  /// <summary>
  /// Stores the pre-hit health first, so the battle GUI's health animation eases from the old value
  /// to the new one.
  /// </summary>
  public override void takeDamage(AttackData attackData, bool bypassArmor = false) {
    previousHealthValueAnimated = Health;
    float resistance = Resistances.FirstOrDefault(x => x.DamageType == attackData.damageType).GetResistance;
    // Resistance of 5 or less counts as Effective, above 5 up to 25 as Neutral, and above 25 as
    // Ineffective, for example 10 gives Neutral.
    if (resistance <= 5) {
      attackData.effectiveness = DamageEffectiveness.Effective;
    } else if (resistance <= 25) {
      attackData.effectiveness = DamageEffectiveness.Neutral;
    } else {
      attackData.effectiveness = DamageEffectiveness.Ineffective;
    }

    int calculatedDamage = 0;
    if (bypassArmor) {
      calculatedDamage = (int)attackData.damage;
    } else {
      calculatedDamage = H.getDamageWithResistance((int)attackData.damage, resistance);
    }
    H.print("Player trying to hit enemy for " + attackData.damage + " " + attackData.damageType + " damage. Enemy resistance to " + attackData.damageType + " is " + resistance + "%. Actual damage taken is: " + calculatedDamage + ".");
    // Crit and stun handling runs after the resistance reduction and may change the damage dealt.
    calculatedDamage = processCritAndStunChance(attackData, calculatedDamage);
    // For this enemy, the computed damage is replaced by a random integer from 0 to 9, because the
    // int overload of Random.Range excludes its maximum.
    if (enemyEnum == EnemyEnum.WITCHMASTER_01) {
      calculatedDamage = UnityEngine.Random.Range(0, 10);
    }
    // The final number is written back to attackData so callers can report what was actually
    // taken.
    attackData.actualDamageTaken = calculatedDamage;
    Health -= calculatedDamage;
  }

  /// <summary>
  /// Blocking is never chosen here. A dodge needs a dodgeable attack, a positive DodgeChance, an
  /// attack not from behind and an enemy that is not stunned, and it is then rolled against
  /// DodgeChance minus DodgeChancePenatly.
  /// </summary>
  public override bool BlockOrDodge(AttackData attackData) {
    bool blockOrDodge = false;
    if ((bool)attackData.isDodgeable) {
      if (DodgeChance > 0) {
        if (!IsBeingAttackedFromBehind && !stunned) {
          var rolled = H.rollForNumberDeterministic(DodgeChance - DodgeChancePenatly);
          if (rolled) {
            attackData.didDodge = rolled;
            return true;
          }
        }
      }
    }
    return blockOrDodge;
  }

  public void SetUpDynamicEnemyData() {
    bool levelWasNotChanged = true;
    // LevelBeforeReset defaults to the level before any scaling. The 1128 to 1130 branch
    // overwrites it.
    LevelBeforeReset = Level;
    if (enemyId == 0 || enemyId == 1) {
      return;
    }

    // The level is a quarter of the character's level, at least 1, scaled by the reset factor and
    // doubled. For example, character level 20 gives 5, a factor of 1.5 gives (int)7.5 = 7, and
    // doubling gives 14. LevelBeforeReset keeps the unclamped quarter truncated to an int.
    if (enemyId == 1128 || enemyId == 1129 || enemyId == 1130) {
      float dropLevel = (float)Singleton<Character>.Instance.Level / 4;
      Level = (int)Mathf.Clamp(dropLevel, 1, int.MaxValue);
      Level = (int)(Level * MonoSingleton<ResetManager>.Instance.GetLepriconIncrease(Singleton<Character>.Instance.ResetCount)) * 2;
      LevelBeforeReset = (int)dropLevel;
      levelWasNotChanged = false;

    } else if (enemyId == 1172) {
      Level = GameConstants.GetReincarnateLevel();
      levelWasNotChanged = false;
    } else

    if (Singleton<Character>.Instance.brutalStatus.IsDailyBrutalMonster((EnemyEnum)(int)enemyId)) {
      float multiplier = MonoSingleton<ResetManager>.Instance.GetDailyBrutalResetIncrease(Singleton<Character>.Instance.ResetCount);
      Level = (int)(Singleton<Character>.Instance.Level * multiplier);
      Name = Singleton<Character>.Instance.brutalStatus.NameDailyMonster;
      levelWasNotChanged = false;
    } else

    if (Singleton<AchivementsManager>.Instance.IsBrutalMonster((EnemyEnum)(int)enemyId)) {
      Level = GameConstants.GetBrutalLevel((int)Level);
      levelWasNotChanged = false;
    }

    // Enemies untouched by the special cases are scaled by reset count. If ResetManager has no
    // instance, the level is left unscaled.
    if (levelWasNotChanged) {
      levelWasNotChanged = false;
      if (MonoSingleton<ResetManager>.Instance != null) {
        Level = MonoSingleton<ResetManager>.Instance.GetEnemyLevelInReset((int)Level, (int)Singleton<Character>.Instance.ResetCount);
      }

      if (Singleton<Character>.Instance.ResetCount == 0) {
        scaleStartFunnelEnemies();
      }
    }
  }

  /// <summary>
  /// Only IDs 1014, 8 and 9 are changed, each with a fixed Level and HealthOffset per difficulty.
  /// Any other difficulty setting leaves both values as they are. 1014 also sends a start-funnel
  /// analytics event.
  /// </summary>
  private void scaleStartFunnelEnemies() {
    if (enemyId == 1014) {
      Singleton<Analytics>.Instance.StartFunnelEvent(StartFunnelStep.FindSavaBeast);
    }

    if (enemyId == 1014 && GameSettings.get().startFunnelDifficulty.Equals(GameSettings.StartFunnelDifficulty.Easy)) {
      Level = 2;
      HealthOffset = 30;
    } else if (enemyId == 1014 && GameSettings.get().startFunnelDifficulty.Equals(GameSettings.StartFunnelDifficulty.VeryEasy)) {
      Level = 2;
      HealthOffset = 5;
    } else if (enemyId == 1014 && GameSettings.get().startFunnelDifficulty.Equals(GameSettings.StartFunnelDifficulty.Hard)) {
      Level = 3;
      HealthOffset = 20;
    }

    if ((enemyId == 8 || enemyId == 9) && GameSettings.get().startFunnelDifficulty.Equals(GameSettings.StartFunnelDifficulty.Easy)) {
      Level = 2;
      HealthOffset = -20;
    } else if ((enemyId == 8 || enemyId == 9) && GameSettings.get().startFunnelDifficulty.Equals(GameSettings.StartFunnelDifficulty.VeryEasy)) {
      Level = 1;
      HealthOffset = 20;
    } else if ((enemyId == 8 || enemyId == 9) && GameSettings.get().startFunnelDifficulty.Equals(GameSettings.StartFunnelDifficulty.Hard)) {
      Level = 2;
      HealthOffset = 0;
    }
  }
}
