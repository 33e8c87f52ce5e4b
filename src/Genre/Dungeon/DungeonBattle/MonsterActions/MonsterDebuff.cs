/*
 * Plays a debuff animation and, at its main event, lowers one of the player's battle stats by
 * value, as chosen by typeOfDebuff, with a floating text naming the loss. Most stats are clamped
 * so that repeated casts stop at a floor: max health at 20, max focus at 1, and focus regen and
 * dodge chance at 0. Resistances have no floor here.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterDebuff : MonsterAct
{

    public DebuffType typeOfDebuff;

    [Header("Note: This debuff is active for the rest of this battle.")]
    public ObscuredInt value;

    public MonsterDebuff()
    {
        // Default of 5, used unless a serialized value replaces it.
        value = 5;
    }

    public override IEnumerator PerformAct(PlayerController playerController, EnemyController enemyController)
    {

        printActName();
        enemyController.animator.SetTrigger(triggerName);
        enemyController.resetAnimationTriggers();

        yield return enemyController.StartCoroutine(enemyController.waitForAnimationMainEvent1());

        applyDebuff(playerController, enemyController);

        yield return enemyController.StartCoroutine(enemyController.waitForCurrentAnimationToFinish());

    }

    void applyDebuff(PlayerController playerController,EnemyController enemyController)
    {
        // A DebuffType with no case here changes nothing, but the animation still plays.
        switch (typeOfDebuff)
        {
            case DebuffType.Armor:
                var rs = playerController.playerData.GetResistances();
                foreach (var resistance in rs)
                {
                    // Each resistance offset drops by value. The text shows value as a percentage.
                    resistance.Offset -= value;
                }

                MonoSingleton<InBattleText>.Instance.CreateText("Resistances reduced by " + value + "%!", playerController.transform);
                break;
            case DebuffType.MaxHealth:
            // Example: a max health of 30 and a value of 15 gives 15, which is clamped up to 20.
            // Max focus below follows the same steps.
            playerController.playerData.maxHealth = Mathf.Clamp(playerController.playerData.maxHealth - value,20,100000);
            playerController.playerData.previousHealthValueAnimated++;
            playerController.playerData.Health = playerController.playerData.Health;
            MonoSingleton<InBattleText>.Instance.CreateText("Max health: -" + value + " HP", playerController.transform);
            break;
            case DebuffType.MaxFocus:
            playerController.playerData.maxFocus = Mathf.Clamp(playerController.playerData.maxFocus - value, 1, 1000);
            playerController.playerData.previousFocusValueAnimated++;
            playerController.playerData.Focus = playerController.playerData.Focus;
            MonoSingleton<InBattleText>.Instance.CreateText("Max focus: -" + value + " FP", playerController.transform);
            break;
            case DebuffType.FocusRegen:
            // Example: a value of 5 against a current value of 3 gives -2, which is clamped to 0.
            playerController.playerData.FocusRegen = Mathf.Clamp(playerController.playerData.FocusRegen - value, 0, 1000);
            MonoSingleton<InBattleText>.Instance.CreateText("Focus Regen: -" + value + " FP", playerController.transform);
            break;
            case DebuffType.Dodge:
            playerController.playerData.DodgeChance = Mathf.Clamp(playerController.playerData.DodgeChance - value, 0, 1000);
            MonoSingleton<InBattleText>.Instance.CreateText("Dodge Chance: -" + value + "%", playerController.transform);
            break;
            

        }
    }
}
