/*
 * Runs the Backstab ability as a coroutine: the attacker vanishes in smoke, reappears behind the
 * defender, strikes once with the right hand's default act, and may chain extra strikes before
 * smoking back to its start. Each extra strike needs a fresh roll at or below the ability's
 * probability, and the first failed roll or the end of the fight stops the chain. Both hand acts
 * have move switched off during the strikes, and cleanup restores them and the defender's facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Puppet2D;

public class Backstab : BattleAct
{
    public override AbilityId GetAbilityId()
    {
        return AbilityId.Backstab;
    }

    public override IEnumerator PerformAct(PlayerController attacker, CreatureController defender)
    {
        attacker.characterAnimationController.playBackstabSmokeFXAtPlayerCurrentPos();
        yield return new WaitForSeconds(0.3f);
        // Each jump follows a smoke effect so the position change happens behind it; the waits
        // give the effect time to show.
        moveFaaaarAway(attacker);
        yield return new WaitForSeconds(0.2f);
        attacker.characterAnimationController.playBackstabSmokeFXBehindEnemy();
        yield return new WaitForSeconds(0.3f);
        moveToBehindEnemy(attacker);
        yield return new WaitForSeconds(0.2f);

        
        //Cost
        ReduceStamina(attacker.playerData); ReduceFocus(attacker.playerData);  //teleport is considered a bodily movement

        var controller = attacker.battleController;
        var RightDefaultBattleAct = (HandHeldAct)attacker.characterAppearanceController.rightHandCharacterActions.defaultBattleAct;
        var LeftDefaultBattleAct = (HandHeldAct)attacker.characterAppearanceController.leftHandCharacterActions.defaultBattleAct;
        // Switching move off makes the default hand acts strike from where the attacker now
        // stands; cleanup sets both back to true, so every exit path passes through it.
        RightDefaultBattleAct.move = false; LeftDefaultBattleAct.move = false;

        // Only the first stab counts as from behind; the first extra strike turns the defender
        // around and clears this flag.
        defender.getCreatureData().IsBeingAttackedFromBehind = true;

        var acts = new List<HandHeldAct>() { RightDefaultBattleAct, LeftDefaultBattleAct};

        attacker.characterAnimationController.backstabHitsFX.hits1fx();
        yield return controller.StartCoroutine(controller.doAct(RightDefaultBattleAct, attacker, defender));

        // If the first stab ends the fight, cleanup runs with zero extra turns and the coroutine
        // exits without the smoke return to the start position.
        if (controller.CheckIfFightShouldEnd()) //check if monster died from first stab
        {
            cleanup(RightDefaultBattleAct, LeftDefaultBattleAct, defender, 0);
            yield break;
        }

        var extraTurnsPassed = 0;
        // Example: a BaseValue2 of 4 gives 3 extra turns, so up to 4 stabs in all; a value of 1
        // gives none and the loop never runs.
        var maximumExtraTurns = (int)ability.BaseValue2 - 1; //first attack is always done
        int probability = ability.GetBaseValue1(character);
        H.print("probabilty of extra attack: " + probability + "%");
        for (; extraTurnsPassed < maximumExtraTurns; )
        {
            var prob = H.RangeDeterministic(0, 100);
            H.print("Prob: " + prob);
            // A draw above probability ends the chain, so extra strikes only happen in an unbroken
            // run of successful rolls.
            if (prob <= probability)
            {
                // The first four extra strikes each get their own hit effect; any later ones play
                // none.
                if (extraTurnsPassed == 0)
                {
                    defender.turnAround();
                    defender.getCreatureData().IsBeingAttackedFromBehind = false;

                    attacker.characterAnimationController.backstabHitsFX.hits2fx();
                }
                else if(extraTurnsPassed == 1)
                {
                    attacker.characterAnimationController.backstabHitsFX.hits3fx();
                }
                else if (extraTurnsPassed == 2)
                {
                    attacker.characterAnimationController.backstabHitsFX.hits4fx();
                }
                else if (extraTurnsPassed == 3)
                {
                    attacker.characterAnimationController.backstabHitsFX.hits5fx();
                }

                // Each extra strike uses the right or left default act, chosen by the index
                // H.RangeDeterministic(0, acts.Count) returns.
                yield return controller.StartCoroutine(controller.doAct(acts[H.RangeDeterministic(0, acts.Count)], attacker, defender));
                extraTurnsPassed++;

                if (controller.CheckIfFightShouldEnd())
                {
                    break;
                }

            }
            else
            {
                break;
            }
        }

        // extraTurnsPassed tells cleanup whether the defender was turned around, so it is turned
        // back only when at least one extra strike landed.
        cleanup(RightDefaultBattleAct, LeftDefaultBattleAct, defender, extraTurnsPassed);
        attacker.characterAnimationController.playBackstabSmokeFXAtPlayerCurrentPos();
        yield return new WaitForSeconds(0.3f);
        moveFaaaarAway(attacker);
        attacker.characterAnimationController.playBackstabSmokeFXAtPlayerStartPos();
        yield return new WaitForSeconds(0.3f);
        moveBackToStartingPosition(attacker);
        yield return new WaitForSeconds(0.8f);
    }

    void moveFaaaarAway(PlayerController characterController)
    {
        characterController.transform.position = H.putInVectorAtX(-30, characterController.transform.position);
    }

    /// <summary>
    /// This flip is undone by the one in moveBackToStartingPosition, so the two must stay paired
    /// for the attacker to end up facing its original way.
    /// </summary>
    void moveToBehindEnemy(PlayerController characterController) 
    {
        characterController.transform.position = H.putInVectorAtX(characterController.anchors.opponentBackPosition.position.x, characterController.transform.position);
        characterController.gameObject.GetComponent<Puppet2D_GlobalControl>().flip = !characterController.gameObject.GetComponent<Puppet2D_GlobalControl>().flip;
    }

    void moveBackToStartingPosition(PlayerController characterController)
    {
        characterController.transform.position = H.putInVectorAtX(characterController.anchors.creatureStartPosition.position.x, characterController.transform.position);
        characterController.transform.position = characterController.anchors.creatureStartPosition.position;
        characterController.gameObject.GetComponent<Puppet2D_GlobalControl>().flip = !characterController.gameObject.GetComponent<Puppet2D_GlobalControl>().flip;
    }

    /// <summary>
    /// Restores both hand acts' move flag, clears the from-behind flag, and turns the defender back
    /// if the first extra strike had turned it.
    /// </summary>
    void cleanup(HandHeldAct rightAct, HandHeldAct leftAct, CreatureController defender, int extraTurnsPassed) {
        leftAct.move = true; rightAct.move = true;
        defender.getCreatureData().IsBeingAttackedFromBehind = false;
        if (extraTurnsPassed > 0) { defender.turnAround(); }
    }

    IEnumerator Attack(BattleAct action)
    {
        yield return null;
    }
}
