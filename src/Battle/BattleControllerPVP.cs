/*
 * Runs one turn-based PVP fight in which local input is never applied to the fight directly.
 * Clicks become PVPBattleCommand lists that are sent through Backend, and moves are played only
 * when the PVPTurnTaken message comes back. To play them, each command's mapped button has its
 * onClick delegates fired while executeMode is set, so the same click handlers that sent the move
 * now enqueue acts and run doActs. Deterministic random is reseeded from the match seed and from
 * each turn's seed. A per-turn timer, forfeit, and win/lose messages from Backend end the match,
 * and the outcome is stored on PVPMatch before mainscene loads.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fields used here but not declared, such as playerData, actsQueuePlayer, gui,
/// waitingForPlayerInput and the queue-turn counters, are inherited from BattleController.
/// </summary>
public class BattleControllerPVP : BattleController {
    public PlayerData opponentData;
    public PlayerController opponentController;
    Character characterPlayer, characterOpponent;
    /// <summary>
    /// Holds opponent acts rebuilt from backend commands until doActs dequeues them. It is created
    /// in Start together with actsQueuePlayer.
    /// </summary>
    public Queue<BattleActItem> actsQueueOpponent;
    public GameObject opponentActsGameObjectParent;
    public Follow2D follow2DEnemy;
    public PVPBattleCommandManager pvpBattleCommandManager;
    /// <summary>
    /// True only while executePlayerBattleCommands or executeOpponentBattleCommands fires button
    /// delegates. In that state the click handlers apply acts instead of sending commands to the
    /// backend.
    /// </summary>
    private bool executeMode;
    public UIButton[] playerAbilityButtons;
    public UIButton[] opponentAbilityButtons;
    /// <summary>
    /// Set only by the backend result callbacks. WinLoseAnimateAndConfirmResult polls it to learn
    /// whether the server has confirmed the match end.
    /// </summary>
    private bool pvpMatchDone;
    private bool pvpMatchWon;
    public UILabel timeLeftLabel;
    /// <summary>
    /// Seconds left in the current turn, reset from PVPMatch.Instance.pvpTurnTime. Update counts it
    /// down only while countDownTimer is true.
    /// </summary>
    private float timeLeft;
    private bool countDownTimer;
    /// <summary>
    /// True while a timeout is being handled. It is cleared when a turn or result message arrives,
    /// and the timeout coroutine checks it to decide whether to escalate.
    /// </summary>
    private bool timeLeftIsBeingHandled;
    public UIButton forfeitPVPButton;
    public PVPPlayerEntryInfo playerEntryInfo, opponentEntryInfo;
    /// <summary>
    /// Once set, PVPTurnTaken ignores further turns, and a second forfeit click sends nothing.
    /// </summary>
    private bool hasForfeited;
    /// <summary>
    /// Set when the local health check ends the fight, so the end animation is started once and
    /// CheckIfFightShouldEnd keeps returning true afterwards.
    /// </summary>
    private bool alreadyAnimatingWinLose;

    /// <summary>
    /// Order matters: characters must exist before PlayerData is built, and the controllers must be
    /// initialised before anchors, acts and animations are set up. The intro plays before the first
    /// turn, and backend callbacks are hooked last.
    /// </summary>
    IEnumerator Start() {
        H.print("Starting PVP Battle Controller!");
        H.SetSoundOnOrOffFromSetting();

        Analytics.Instance.setCurrentScreen(Analytics.ScreenName.BattlePvP);
        // Seeds the shared random sequence for the match. Rolls made during replay, such as the
        // extra-combo roll, then come from this seed or from a later turn seed.
        H.initDeterministicRandomFromLong(PVPMatch.Instance.seed);

        GameInitilizer.Instance.SetCarryOverData(null);

        setupCharacters();
        createPlayerDatas();

        // Each controller receives its own side's handlers. Taps on the opponent side go to the
        // *Opponent methods, which act only in executeMode.
        playerController.InitController(this, playerData, primaryClickedPlayer, dualClickedPlayer, addActionToQueuePlayer);
        opponentController.InitController(this, opponentData, primaryClickedOpponent, dualClickedOpponent, addActionToQueueOpponent);

        // Both sides get the PVP health buff element, on top of the maxHealth scaling done in
        // createPlayerDatas.
        playerController.oteElementsManager.insertPVPHealthBuff();
        opponentController.oteElementsManager.insertPVPHealthBuff();

        setupBattleAnchors();

        SetUpBattleActs();
        SetupCustomButtons();

        playerController.characterAnimationController.setup(characterPlayer, playerController);
        opponentController.characterAnimationController.setup(characterOpponent, opponentController);

        MasterAudio.TriggerPlaylistClip("fight-pvp");

        follow2DEnemy.target = opponentController.transform;
        InBattleText.Instance.InitBattleText(playerController, opponentController);


        // Names are overwritten with online names before SetupGui, so the GUI shows these and not
        // the character data's own names.
        playerData.Name = PVPMatch.Instance.myPVPCharData.onlineName;
        opponentData.Name = PVPMatch.Instance.opponentPVPCharData.onlineName;

        gui.SetupGui(playerData, opponentData, false);

        // Each controller points at the other, so attacks and effects find their target.
        opponentController.setOpponent(playerController);
        playerController.setOpponent(opponentController);

        actsQueuePlayer = new Queue<BattleActItem>();
        actsQueueOpponent = new Queue<BattleActItem>();

        timeLeftLabel.gameObject.SetActive(true);
        // Moves the local fighter 5 units left of its placed position, so the intro run animates
        // it into place.
        playerController.transform.position = H.putInVectorAtX(playerController.transform.position.x - 5, playerController.transform.position);

        yield return null;
        gui.ShowAttackingGUI(false);
        yield return new WaitForSeconds(.3F);
        BasicUI.Instance.showBlack();
        yield return null;

        yield return StartCoroutine(BasicUI.Instance.fadeToGame(0.3F));

        // The side that takes the first turn walks in first. Each side shows its entry card and
        // then pauses 2 seconds before the other side enters.
        if (PVPMatch.Instance.isMyTurn()) {
            yield return StartCoroutine(playerController.characterAnimationController.runToStartPosRoutine(0.8f));
            playerEntryInfo.setData(PVPMatch.Instance.myPVPCharData);
            playerEntryInfo.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
            yield return StartCoroutine(opponentController.characterAnimationController.runToStartPosRoutine(0.8f));
            opponentEntryInfo.setData(PVPMatch.Instance.opponentPVPCharData);
            opponentEntryInfo.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
        } else {
            yield return StartCoroutine(opponentController.characterAnimationController.runToStartPosRoutine(0.8f));
            opponentEntryInfo.setData(PVPMatch.Instance.opponentPVPCharData);
            opponentEntryInfo.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
            yield return StartCoroutine(playerController.characterAnimationController.runToStartPosRoutine(0.8f));
            playerEntryInfo.setData(PVPMatch.Instance.myPVPCharData);
            playerEntryInfo.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
        }

        // The GUI starts in the direct-turn layout. playerTurn goes through StartQueueOrDirectTurn
        // and can switch the layout again.
        DirectTurnStarted();
        if (PVPMatch.Instance.isMyTurn()) {
            gui.playBigMessageLabelTweens("You start!");
            playerTurn();
        } else {
            // Local clicks are ignored because the non-execute branches of the handlers require
            // waitingForPlayerInput.
            waitingForPlayerInput = false;
            gui.playBigMessageLabelTweens(opponentData.Name + " starts!");
            opponentTurn();
        }

        gui.ShowAttackingGUI(PVPMatch.Instance.isMyTurn());
        // Forfeit is offered at start only while waiting on the opponent. During the match doActs
        // hides the button while acts play and shows it again afterwards.
        if (!PVPMatch.Instance.isMyTurn()) {
            forfeitPVPButton.gameObject.SetActive(true);
        }

        // A turn message already held in Backend.cachedPVPTurnMessage is applied once and cleared,
        // so the same message cannot be replayed twice.
        if(Backend.Instance.cachedPVPTurnMessage != null) {
            PVPTurnTaken(Backend.Instance.cachedPVPTurnMessage);
            Backend.Instance.cachedPVPTurnMessage = null;
        }

        // Callbacks are registered only after the intro and first turn are set up, so live
        // messages never reach a half-initialised controller.
        Backend.Instance.PVPTurnTakenCallback = PVPTurnTaken;
        Backend.Instance.ChallengeLostListener = ChallengeLostMessage;
        Backend.Instance.ChallengeWonListener = ChallengeWonMessage;
    }

    void Update() {
        updateTimer();
    }

    /// <summary>
    /// The label shows whole seconds; for example, 4.6 seconds left reads "5". The first time the
    /// value drops below zero, the countdown stops and a single timeout coroutine starts.
    /// </summary>
    private void updateTimer() {
        if (countDownTimer) {
            timeLeftLabel.text = Mathf.RoundToInt(timeLeft).ToString();
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0 && !timeLeftIsBeingHandled) {
                countDownTimer = false;
                StartCoroutine(timeout());
            }
        }
    }

    /// <summary>
    /// On the local turn, an empty GO is sent so the turn passes. On the opponent's turn, the
    /// opponent's turn message is awaited for pvpTurnTimeGrace seconds, then Backend is told no
    /// turn arrived, and after 5 more seconds the match is aborted.
    /// </summary>
    IEnumerator timeout() {
        timeLeftIsBeingHandled = true;
        if (PVPMatch.Instance.isMyTurn()) {
            sendPlayerGoTimeoutToBackend();
            timeLeftIsBeingHandled = false;
        } else {
            timeLeftLabel.text = "??";
            // Polls once per second, so a PVPTurnTaken or result callback that clears the flag
            // ends the wait early. For example, a grace of 10 gives at most 10 one-second checks.
            for (int i = 0; i < (int)PVPMatch.Instance.pvpTurnTimeGrace; i++) {
                yield return new WaitForSeconds(1);
                if (!timeLeftIsBeingHandled) {
                    break;
                }
            }
            if (timeLeftIsBeingHandled) {
                Backend.Instance.PVPNoTurnRecievedFromOpponent((x) => H.print("Response from PVPNoTurnRecieved: " + x));
            }
            // This 5-second wait also runs when the flag was cleared during the grace loop. The
            // abort only follows if the flag is still set afterwards.
            yield return new WaitForSeconds(5);
            if (timeLeftIsBeingHandled) {
                StartCoroutine(pvpMatchErrorAbort());
            }
        }
    }

    /// <summary>
    /// Clears the flag first so no other path treats the timeout as still pending. It then shows
    /// the error for 2 seconds before returning to mainscene.
    /// </summary>
    IEnumerator pvpMatchErrorAbort() {
        timeLeftIsBeingHandled = false;
        gui.playBigMessageLabelTweens("PVP Match error!");
        yield return new WaitForSeconds(2);
        LoadMainSceneWithError("No response from server!");
    }

    /// <summary>
    /// Backend sends this for every submitted turn, including the local one. The ID of the next
    /// player decides which side's commands are replayed.
    /// </summary>
    public void PVPTurnTaken(PVPTurnMessage pvpTurnMessage) {
        // Reseeding happens before the forfeit check, so the random sequence still advances to
        // this turn's seed even when the turn is ignored.
        H.initDeterministicRandomFromLong(pvpTurnMessage.turnSeed);
        if (hasForfeited) {
            return;
        }
        PVPMatch.Instance.currentTurnPlayerID = pvpTurnMessage.nextPlayerID;
        // currentTurnPlayerID now names the next player. If that is the local player, the actions
        // belong to the opponent, and otherwise they are the local player's own echoed moves.
        if (PVPMatch.Instance.isMyTurn()) {
            executeOpponentBattleCommands(pvpTurnMessage.actions);
        } else {
            executePlayerBattleCommands(pvpTurnMessage.actions);
        }
        // The clock is reset and stopped. It restarts only when doActs hands over through
        // playerTurn or opponentTurn.
        timeLeft = (int)PVPMatch.Instance.pvpTurnTime;
        timeLeftIsBeingHandled = false;
        countDownTimer = false;
    }

    /// <summary>
    /// Records the server's verdict for WinLoseAnimateAndConfirmResult to compare. If that
    /// coroutine is already running from a local health check, only the flags are needed because it
    /// polls them.
    /// </summary>
    public void ChallengeWonMessage(int newrank, bool opponentForfeited) {
        pvpMatchDone = true;
        pvpMatchWon = true;
        PVPMatch.Instance.matchCompletedRank = newrank;
        timeLeftIsBeingHandled = false;
        if (!alreadyAnimatingWinLose) {
            if (opponentForfeited) {
                gui.playBigMessageLabelTweens("Opponent forfeited!");
            }
            StartCoroutine(WinLoseAnimateAndConfirmResult(true));
        }
    }

    /// <summary>
    /// Same as ChallengeWonMessage, but with a loss recorded.
    /// </summary>
    public void ChallengeLostMessage(int newrank) {
        pvpMatchDone = true;
        pvpMatchWon = false;
        PVPMatch.Instance.matchCompletedRank = newrank;
        timeLeftIsBeingHandled = false;
        if (!alreadyAnimatingWinLose) {
            StartCoroutine(WinLoseAnimateAndConfirmResult(false));
        }
    }

    public void DirectTurnStarted() {
        gui.changeQueueTurnElementsActive(false);
        gui.changeDirectTurnElementsActive(true);
    }

    public void QueueTurnStarted() {
        gui.changeQueueTurnElementsActive(true);
        gui.changeDirectTurnElementsActive(false);
        gui.playComboLabelTweens();
        MasterAudio.PlaySound("sword-unsheathe");
    }

    /// <summary>
    /// For each command, the first button mapping with an equal command is found and every delegate
    /// on that button's onClick is run. The handlers bound to those buttons see executeMode and
    /// apply the act locally.
    /// </summary>
    public void executePlayerBattleCommands(List<PVPBattleCommand> commands) {
        executeMode = true;
        foreach (PVPBattleCommand pvpCommand in commands) {
            H.print("Executing player command: " + pvpCommand.ToString());
            var connectionToExecute = pvpBattleCommandManager.playerCommands.FirstOrDefault(x => x.command.Equals(pvpCommand));
            var eventDelegates = connectionToExecute.button.onClick;
            foreach (EventDelegate ed in eventDelegates) {
                ed.Execute();
            }
        }
        // doActs coroutines started by the delegates run on after this reset, but they began while
        // executeMode was true, so the acts were already enqueued through the execute branch.
        executeMode = false;
    }

    /// <summary>
    /// Mirror of executePlayerBattleCommands that uses the opponent's button mappings.
    /// </summary>
    public void executeOpponentBattleCommands(List<PVPBattleCommand> commands) {
        executeMode = true;
        foreach (PVPBattleCommand pvpCommand in commands) {
            H.print("Executing opponent command: " + pvpCommand.ToString());
            var connectionToExecute = pvpBattleCommandManager.opponentCommands.FirstOrDefault(x => x.command.Equals(pvpCommand));
            var eventDelegates = connectionToExecute.button.onClick;
            foreach (EventDelegate ed in eventDelegates) {
                ed.Execute();
            }
        }
        executeMode = false;
    }

    /// <summary>
    /// Binds every BattleAct under each side's parent, including inactive ones, to that side's
    /// controller and character.
    /// </summary>
    void SetUpBattleActs() {
        BattleAct[] actsPlayer = playerActsGameObjectParent.GetComponentsInChildren<BattleAct>(true);
        foreach (BattleAct battleAct in actsPlayer) {
            battleAct.setup(playerController, characterPlayer);
        }
        BattleAct[] actsOpponent = opponentActsGameObjectParent.GetComponentsInChildren<BattleAct>(true);
        foreach (BattleAct battleAct in actsOpponent) {
            battleAct.setup(opponentController, characterOpponent);
        }
        // Replaces any existing onClick on the ability buttons with one delegate that routes to
        // the side's addActionToQueue handler. Command replay fires these same delegates.
        foreach (UIButton ubtn in playerAbilityButtons) {
            BattleAct act = ubtn.gameObject.GetComponent<BattleAct>();
            ubtn.onClick.Clear();
            EventDelegate.Add(ubtn.onClick, () => {
                addActionToQueuePlayer(act, ubtn);
            });
        }
        foreach (UIButton ubtn in opponentAbilityButtons) {
            BattleAct act = ubtn.gameObject.GetComponent<BattleAct>();
            ubtn.onClick.Clear();
            EventDelegate.Add(ubtn.onClick, () => {
                addActionToQueueOpponent(act, ubtn);
            });
        }
    }

    /// <summary>
    /// Both characters are built from JSON held on PVPMatch, so each client constructs identical
    /// fighters.
    /// </summary>
    public void setupCharacters() {
        characterPlayer = new Character(PVPMatch.Instance.myPVPCharJsonData);
        characterOpponent = new Character(PVPMatch.Instance.opponentPVPCharJsonData);
    }

    public void createPlayerDatas() {
        playerData = new PlayerData().SetPlayerFightData(characterPlayer);
        opponentData = new PlayerData().SetPlayerFightData(characterOpponent);

        // HealthPvPBuff is cast to int before multiplying, which truncates it. For example, a buff
        // of 2.7 on a maxHealth of 100 gives 200.
        playerData.maxHealth *= (int)GameSettings.get().HealthPvPBuff;
        opponentData.maxHealth *= (int)GameSettings.get().HealthPvPBuff;

        // Health is refilled to the scaled maximum; without this the fight would start at the
        // pre-buff health.
        playerData.healMaxInstant();
        opponentData.healMaxInstant();
    }



    /// <summary>
    /// Reports the locally detected result through PVPTakeTurn with an empty fight move and "win"
    /// or "lose" as the last argument.
    /// </summary>
    public void sendWinOrLooseTurnCommand(bool playerWon) {
        string winOrLoose = "lose";
        if (playerWon) {
            winOrLoose = "win";
        }
        Backend.Instance.PVPTakeTurn((x) => {
            H.print("sendWinOrLooseTurnCommand success: " + x);
        }, string.Empty, winOrLoose);
    }

    /// <summary>
    /// Plays the local win or death animation, then waits for the server result that sets
    /// pvpMatchDone. It moves to mainscene with the result, or with an error if the two disagree or
    /// no result arrives.
    /// </summary>
    IEnumerator WinLoseAnimateAndConfirmResult(bool victory) {
        // animate and wait
        if (victory) {
            playerController.characterAnimationController.win();
            opponentController.characterAnimationController.die();
            yield return new WaitForSeconds(2);
        } else {
            playerController.characterAnimationController.die();
            opponentController.characterAnimationController.win();
            yield return new WaitForSeconds(2);
        }

        // The checks are spaced 2, 1, 2, 3, 4 and 10 seconds apart, which gives the server at most
        // 22 seconds. The loading window shows only when the result was not already in after the
        // animation.
        if (!pvpMatchDone) {
            BasicUI.Instance.showSmallLoadingWindow();
            yield return new WaitForSeconds(2);
        }
        if (!pvpMatchDone) {
            yield return new WaitForSeconds(1);
        }
        if (!pvpMatchDone) {
            yield return new WaitForSeconds(2);
        }
        if (!pvpMatchDone) {
            yield return new WaitForSeconds(3);
        }
        if (!pvpMatchDone) {
            yield return new WaitForSeconds(4);
        }
        if (!pvpMatchDone) {
            yield return new WaitForSeconds(10);
        }
        BasicUI.Instance.hideAnyLoadingWindow();

        if (pvpMatchDone) {
            // The local outcome must equal the server's. A mismatch ends the match with a sync
            // error instead of a result.
            if (pvpMatchWon == victory) {
                yield return StartCoroutine(BasicUI.Instance.fadeToBlack());
                LoadMainScene(victory);
            } else {
                H.print("Server win/lose does not match client win/lose!");
                H.print("Server playerWin: " + pvpMatchWon);
                H.print("Client playerWin: " + victory);
                yield return StartCoroutine(BasicUI.Instance.fadeToBlack());
                LoadMainSceneWithError("Client/Server sync issue!");
            }
        } else {
            // Still no result: if it is not the local turn and the local side won, Backend is told
            // the opponent's turn never arrived, and 5 more seconds are given for the result.
            if (!PVPMatch.Instance.isMyTurn()) {
                if (victory) {
                    timeLeftIsBeingHandled = true;
                    Backend.Instance.PVPNoTurnRecievedFromOpponent((x) => H.print("Response from PVPNoTurnRecieved: " + x));
                    yield return new WaitForSeconds(5);
                }
            }
            if (!pvpMatchDone) {
                yield return StartCoroutine(BasicUI.Instance.fadeToBlack());
                LoadMainSceneWithError("Lost connection with server!");
            }
        }
    }

    public void LoadMainSceneWithError(string errorMessage) {
        PVPMatch.Instance.matchResult = PVPMatchStatus.ERROR;
        PVPMatch.Instance.pvpMatchErrorMessage = errorMessage;
        SceneManager.LoadScene("mainscene");
    }

    public void LoadMainScene(bool victory) {
        PVPMatch.Instance.playerWon = victory;
        PVPMatch.Instance.matchResult = PVPMatchStatus.DONE;
        SceneManager.LoadScene("mainscene");
    }

    /// <summary>
    /// Returns true once an end was detected, so doActs keeps stopping. A result is sent to the
    /// backend only when isMyTurn holds, but the end animation plays either way.
    /// </summary>
    public override bool CheckIfFightShouldEnd() {
        if (alreadyAnimatingWinLose) {
            return true;
        }
        if (playerController.playerData.Health <= 0) {
            if (PVPMatch.Instance.isMyTurn()) {
                sendWinOrLooseTurnCommand(false);
            }
            alreadyAnimatingWinLose = true;
            StartCoroutine(WinLoseAnimateAndConfirmResult(false));
            return true;
        }
        if (opponentController.playerData.Health <= 0) {
            if (PVPMatch.Instance.isMyTurn()) {
                sendWinOrLooseTurnCommand(true);
            }
            alreadyAnimatingWinLose = true;
            StartCoroutine(WinLoseAnimateAndConfirmResult(true));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every act is played in full first. Only handheld acts then tick owaeManager, with the
    /// defender's data passed before the attacker's.
    /// </summary>
    public override IEnumerator doAct(BattleAct act, PlayerController attacker, CreatureController defender) {
        yield return StartCoroutine(act.PerformAct(attacker, defender));
        if (act is HandHeldAct) {
            owaeManager.tickCreatureData(defender.getCreatureData(), attacker.getCreatureData());
        }
    }

    /// <summary>
    /// Plays one side's queued acts against the other and checks for the end of the fight after
    /// each one. It then resolves the extra combo, end-of-turn effects and the next turn type, and
    /// hands the turn to the other side.
    /// </summary>
    public IEnumerator doActs(PlayerController attacker, PlayerController defender, Queue<BattleActItem> actsQueue) {
        forfeitPVPButton.gameObject.SetActive(false);
        // Per-turn vampiric healing is reset at the start of the attacker's turn so its tally
        // covers only this turn.
        attacker.playerData.AccumalatedVampiricTouchHealingTurn = 0;
        while (actsQueue.Count > 0) {
            BattleAct ba = actsQueue.Dequeue().act;
            yield return StartCoroutine(doAct(ba, attacker, defender));
            if (CheckIfFightShouldEnd()) {
                yield break;
            }
        }
        // Only queue turns can extend. A skill value of 0 never extends even if the roll passes,
        // and the roll uses the deterministic generator seeded per turn.
        if (currentTurnIsQueueTurn) {
            int extraComboChance = attacker.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.ExtraCombo);
            bool extraCombo = H.rollForNumberDeterministic(extraComboChance, true);
            if (extraComboChance > 0 && extraCombo) {
                gui.playBigMessageLabelTweens(BattleGui.TEXT_EXTENDED_COMBO);
                yield return new WaitForSeconds(.2F);
                yield return StartCoroutine(attacker.doDefaultAttack());
                if (CheckIfFightShouldEnd()) {
                    yield break;
                }
            }
        }
        yield return StartCoroutine(attacker.characterAnimationController.runToStartPosRoutine(0));
        gui.clearActionQueueTable();
        // End-of-turn effects tick after the attacker returns to its start position. They can end
        // the fight on their own, so the end check repeats here.
        yield return StartCoroutine(oteManager.tickCreatureData(defender.getCreatureData(), attacker.getCreatureData()));
        if (CheckIfFightShouldEnd()) {
            yield break;
        }
        // The next turn's type is decided before focus is granted, so the defender, who moves
        // next, gets focus based on the new turn type.
        checkIfQueueTurnOrDirectTurn();
        defender.playerData.AddFocus(currentTurnIsQueueTurn);
        if (currentTurnIsQueueTurn) {
           applyQueueTurnEffects(defender);
        }
        // Hands control to the side that just defended. The forfeit button comes back only when
        // the full sequence finishes without the fight ending.
        if (attacker.Equals(opponentController)) {
            playerTurn();
        } else {
            opponentTurn();
        }
        forfeitPVPButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// HealthyCombo adds its rounded skill value straight to Health and raises the change event so
    /// the UI refreshes. A value of 0 or below does nothing.
    /// </summary>
    public void applyQueueTurnEffects(PlayerController character) {
        int healthyCombo = character.playerData.GetCharacter().skillManager.GetSkillModiferRounded(SkillId.HealthyCombo);
        if (healthyCombo > 0) {
            character.playerData.Health += healthyCombo;
            character.playerData.OnCreatureDataChange.Invoke(character.playerData);
        }

    }

    /// <summary>
    /// executeMode is cleared so the player's clicks send commands again. The timer starts after
    /// the turn UI, or a stun skip, has been set up.
    /// </summary>
    public void playerTurn() {
        H.print("Players turn!");
        logQueueTurnInfo();
        executeMode = false;
        StartQueueOrDirectTurn();
        startTimer();
    }

    private void logQueueTurnInfo() {
        H.print("Is queue turn: " + currentTurnIsQueueTurn + ". " + turnsSinceLastQueueTurn + "/" + queueTurnEachXTurns);
    }

    /// <summary>
    /// A stun on the opponent is cleared at the start of its turn. On a queue turn its focus is
    /// scaled by the penalty; for example, with a setting of 0.5, focus of 40 becomes 20. Either
    /// way the opponent's actual move still comes from the backend.
    /// </summary>
    public void opponentTurn() {
        H.print("Opponents turn!");
        logQueueTurnInfo();
        if (opponentController.getCreatureData().stunned) {
            if (currentTurnIsQueueTurn) {
                opponentController.getCreatureData().stunned = false;
                InBattleText.Instance.CreateText("STUNNED! -" + Mathf.RoundToInt(GameSettings.get().StunComboTurnFocusPenalty * 100) + "% Focus", opponentController.defaultMessageAnchor);
                opponentController.getCreatureData().Focus = Mathf.RoundToInt(opponentController.getCreatureData().Focus * GameSettings.get().StunComboTurnFocusPenalty);
            } else {
                opponentController.getCreatureData().stunned = false;
                InBattleText.Instance.CreateText("STUNNED!", opponentController.defaultMessageAnchor);
            }
        }
        startTimer();
    }

    /// <summary>
    /// Resets the turn clock to the configured whole seconds and ends any pending timeout handling.
    /// </summary>
    public void startTimer() {
        timeLeft = (int)PVPMatch.Instance.pvpTurnTime;
        countDownTimer = true;
        timeLeftIsBeingHandled = false;
    }

    /// <summary>
    /// For example, if queueTurnEachXTurns were 3, the counter goes 1, 2 and 3 as direct turns,
    /// then 4 as a queue turn. It reaches 5 as a second queue turn and is reset to 0, so each side
    /// gets one queue turn in a row.
    /// </summary>
    void checkIfQueueTurnOrDirectTurn() {
        turnsSinceLastQueueTurn++;
        currentTurnIsQueueTurn = turnsSinceLastQueueTurn > queueTurnEachXTurns;
        if (turnsSinceLastQueueTurn > queueTurnEachXTurns + 1) {
            turnsSinceLastQueueTurn = 0;
        }
    }

    void StartQueueOrDirectTurn() {
        if (currentTurnIsQueueTurn) {
            QueueTurnStarted();
        } else {
            DirectTurnStarted();
        }

        // Being stunned costs focus on a queue turn, but the player may still act. On a direct
        // turn the player is not given input and an empty GO is sent at once, so the stun skips
        // the move.
        if (playerController.getCreatureData().stunned) {
            if (currentTurnIsQueueTurn) {
                playerController.getCreatureData().stunned = false;
                InBattleText.Instance.CreateText("STUNNED! -" + Mathf.RoundToInt(GameSettings.get().StunComboTurnFocusPenalty * 100) + "% Focus", playerController.defaultMessageAnchor);
                playerController.getCreatureData().Focus = Mathf.RoundToInt(playerController.getCreatureData().Focus * GameSettings.get().StunComboTurnFocusPenalty);
                waitingForPlayerInput = true;
                gui.ShowAttackingGUI(true);
            } else {
                playerController.getCreatureData().stunned = false;
                InBattleText.Instance.CreateText("STUNNED!", playerController.defaultMessageAnchor);
                sendPlayerGoTimeoutToBackend();
            }
        } else {
            waitingForPlayerInput = true;
            gui.ShowAttackingGUI(true);
        }
    }

    /// <summary>
    /// Sends only GO with the local queue cleared. It is used by the timeout and the stun skip, and
    /// on replay it produces a turn with no acts.
    /// </summary>
    public void sendPlayerGoTimeoutToBackend() {
        waitingForPlayerInput = false;
        gui.ShowAttackingGUI(false);
        var commands = new List<PVPBattleCommand>() { PVPBattleCommand.GO } ;
        actsQueuePlayer.Clear();
        H.print("Sending player Go to backend!");
        serializeAndSendToBackend(commands);
    }

    /// <summary>
    /// Sends a single STRIKE. The actual act is chosen again when the command is replayed through
    /// primaryClickedPlayer in executeMode.
    /// </summary>
    public void sendPlayerStrikeToBackend() {
        waitingForPlayerInput = false;
        gui.ShowAttackingGUI(false);
        var commands = new List<PVPBattleCommand>() { PVPBattleCommand.STRIKE } ;
        actsQueuePlayer.Clear();
        H.print("Sending player Strike to backend!");
        serializeAndSendToBackend(commands);
    }

    public void sendPlayerDualStrikeToBackend() {
        waitingForPlayerInput = false;
        gui.ShowAttackingGUI(false);
        var commands = new List<PVPBattleCommand>() { PVPBattleCommand.DUAL_STRIKE };
        actsQueuePlayer.Clear();
        H.print("Sending player Dual Strike to backend!");
        serializeAndSendToBackend(commands);
    }


    /// <summary>
    /// The command list is sent as a JSON array in the fight-move argument, with an empty result
    /// argument, unlike sendWinOrLooseTurnCommand.
    /// </summary>
    void serializeAndSendToBackend(List<PVPBattleCommand> commands) {
        string fightMove = JsonConvert.SerializeObject(commands);
        Backend.Instance.PVPTakeTurn((x) => {
            H.print("PVPTakeTurnresponse: " + x);
        }, fightMove, string.Empty);
    }

    /// <summary>
    /// Each queued act is turned back into its command by matching the UIButton on the act's
    /// GameObject to a player command mapping. With appendGO, replay ends in playerGoPressed, which
    /// starts doActs on the rebuilt queue.
    /// </summary>
    public void sendPlayerQueueToBackend(bool appendGO = false) {
        waitingForPlayerInput = false;
        gui.ShowAttackingGUI(false);
        H.print("ActsQueuePlayer count: " + actsQueuePlayer.Count);

        List<PVPBattleCommand> commands = actsQueuePlayer.ToList().Select(x => {
            return pvpBattleCommandManager.playerCommands.FirstOrDefault(y => y.button.Equals(x.act.gameObject.GetComponent<UIButton>())).command;
        }).ToList();
        if (appendGO) {
            commands.Add(PVPBattleCommand.GO);
        }

        H.print("commands count: " + commands.Count);

        // The local queue is emptied after sending; it is rebuilt from the echoed commands during
        // replay.
        actsQueuePlayer.Clear();
        serializeAndSendToBackend(commands);

    }

    /// <summary>
    /// Marks the local side as forfeited, so later turn messages are ignored, and hides the attack
    /// GUI. The outcome arrives later through the challenge won or lost callbacks.
    /// </summary>
    public override void forfeitClicked() {
        H.print("forfeitClicked in BattleControllerPVP");
        if (!hasForfeited) {
            hasForfeited = true;
            Backend.Instance.PVPForfeit((x) => {
                H.print("Forfeit response: " + x);
            });
            gui.ShowAttackingGUI(false);
        }
    }

    /// <summary>
    /// During replay, GO runs the player's queued acts. Otherwise it submits the built queue plus
    /// GO, but only while the player is waiting for input.
    /// </summary>
    public override void playerGoPressed() {
        if (executeMode) {
            StartCoroutine(doActs(playerController, opponentController, actsQueuePlayer));
        } else {
            if (!waitingForPlayerInput) {
                return;
            }
            sendPlayerQueueToBackend(appendGO: true);
        }
    }

    /// <summary>
    /// Only acts during replay. There is no local path for the opponent's GO.
    /// </summary>
    public void opponentGoPressed() {
        if (executeMode) {
            StartCoroutine(doActs(opponentController, playerController, actsQueueOpponent));
        }
    }

    /// <summary>
    /// During replay, the strike is enqueued and played at once. Outside replay it is sent as a
    /// command, with no act enqueued locally.
    /// </summary>
    public void primaryClickedPlayer(BattleAct battleAct) {
        H.print("primaryClickedPlayer");
        if (executeMode) {
            BattleActItem item = new BattleActItem(battleAct);
            actsQueuePlayer.Enqueue(item);
            StartCoroutine(doActs(playerController, opponentController, actsQueuePlayer));
        } else {
            if (waitingForPlayerInput) {
                sendPlayerStrikeToBackend();
            }
        }
    }

    /// <summary>
    /// Focus for a dual strike is taken only during replay. The local check below only blocks
    /// sending when focus is below the cost.
    /// </summary>
    public void dualClickedPlayer(BattleAct battleActRight, BattleAct battleActLeft) {
        H.print("dualClickedPlayer");
        if (executeMode) {
            playerData.ReduceFocus((int)GameConstants.SPCostDualStrike);
            BattleActItem itemRight = new BattleActItem(battleActRight);
            BattleActItem itemLeft = new BattleActItem(battleActLeft);
            actsQueuePlayer.Enqueue(itemRight);
            actsQueuePlayer.Enqueue(itemLeft);
            StartCoroutine(doActs(playerController, opponentController, actsQueuePlayer));
        } else {
            if (waitingForPlayerInput) {
                if (playerController.playerData.Focus < GameConstants.SPCostDualStrike) {
                    gui.shakeFocusPreview();
                    return;
                }
                sendPlayerDualStrikeToBackend();
            }
        }
    }

    /// <summary>
    /// During replay, an act is played at once on a direct turn, while on a queue turn it waits for
    /// GO. Outside replay, queue turns build a local list with limits, and direct turns send the
    /// single act at once.
    /// </summary>
    public void addActionToQueuePlayer(BattleAct battleAct, UIButton buttonClicked) {
        H.print("addActionToQueuePlayer");
        if (executeMode) {
            if (currentTurnIsQueueTurn) {
                BattleActItem item = new BattleActItem(battleAct);
                actsQueuePlayer.Enqueue(item);
            } else {
                BattleActItem item = new BattleActItem(battleAct);
                actsQueuePlayer.Enqueue(item);
                StartCoroutine(doActs(playerController, opponentController, actsQueuePlayer));
            }
        } else {
            if (waitingForPlayerInput) {
                // Focus must cover this act plus everything already queued. For example, with 10
                // focus and queued costs 4 and 3, a new act costing 5 needs 12 and is refused.
                if (playerController.playerData.Focus < battleAct.FocusCost + actsQueuePlayer.Sum(x => x.act.FocusCost)) {
                    gui.shakeFocusPreview();
                } else {
                    if (currentTurnIsQueueTurn) {
                        // A handheld item that is already queued to be thrown cannot be queued
                        // again, which is checked by matching handheld IDs.
                        if (actsQueuePlayer.Any(x => (x.act is HandHeldAct) && x.act.handHeldAction.BattleActClass.Equals(BattleActClass.Throw))) {
                            if (battleAct.handHeld != null) {
                                if (actsQueuePlayer.First(x => (x.act is HandHeldAct) && x.act.handHeldAction.BattleActClass.Equals(BattleActClass.Throw)).act.handHeld.ID.Equals(battleAct.handHeld.ID)) {
                                    gui.playBigMessageLabelTweens(BattleGui.TEXT_CANNOT_DO_THAT);
                                    return;
                                }
                            }
                        }
                        // Acts with AbilityId.None are not counted. At most 3 of one ability and 6
                        // abilities in total may be queued per queue turn.
                        if (actsQueuePlayer.Where(x => !x.act.GetAbilityId().Equals(AbilityId.None)).Where(x => x.act.GetAbilityId().Equals(battleAct.GetAbilityId())).Count() >= 3) {
                            gui.playBigMessageLabelTweens(BattleGui.TEXT_3_MAX);
                            return;
                        }
                        if (actsQueuePlayer.Where(x => !x.act.GetAbilityId().Equals(AbilityId.None)).Count() >= 6) {
                            gui.playBigMessageLabelTweens(BattleGui.TEXT_6_MAX);
                            return;
                        }

                        BattleActItem item = new BattleActItem(battleAct);
                        actsQueuePlayer.Enqueue(item);
                        gui.AddBattleActionToGUI(battleAct, this, item.actItemID);
                    } else {
                        // On a direct turn one act is the whole move, so it is queued and sent at
                        // once without GO. Replay then plays it through the execute branch.
                        BattleActItem item = new BattleActItem(battleAct);
                        actsQueuePlayer.Enqueue(item);
                        sendPlayerQueueToBackend();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The opponent handlers act only during replay and mirror the player ones, including the focus
    /// cost taken for a dual strike.
    /// </summary>
    public void primaryClickedOpponent(BattleAct battleAct) {
        H.print("primaryClickedOpponent");
        if (executeMode) {
            BattleActItem item = new BattleActItem(battleAct);
            actsQueueOpponent.Enqueue(item);
            StartCoroutine(doActs(opponentController, playerController, actsQueueOpponent));
        }
    }

    public void dualClickedOpponent(BattleAct battleActRight, BattleAct battleActLeft) {
        H.print("dualClickedOpponent");
        if (executeMode) {
            opponentData.ReduceFocus((int)GameConstants.SPCostDualStrike);
            BattleActItem itemRight = new BattleActItem(battleActRight);
            BattleActItem itemLeft = new BattleActItem(battleActLeft);
            actsQueueOpponent.Enqueue(itemRight);
            actsQueueOpponent.Enqueue(itemLeft);
            StartCoroutine(doActs(opponentController, playerController, actsQueueOpponent));
        }
    }

    public void addActionToQueueOpponent(BattleAct battleAct, UIButton buttonClicked) {
        H.print("addActionToQueueOpponent");
        if (executeMode) {
            if (currentTurnIsQueueTurn) {
                BattleActItem item = new BattleActItem(battleAct);
                actsQueueOpponent.Enqueue(item);
            } else {
                BattleActItem item = new BattleActItem(battleAct);
                actsQueueOpponent.Enqueue(item);
                StartCoroutine(doActs(opponentController, playerController, actsQueueOpponent));
            }
        }
    }

    /// <summary>
    /// Each side's anchors use its own front and back as creature positions and the other side's as
    /// opponent positions. The start positions come from GlobalAnchorManager's player and PVP enemy
    /// anchors.
    /// </summary>
    void setupBattleAnchors() {
        BattleAnchors AnchorsPVPPlayer = new BattleAnchors();
        AnchorsPVPPlayer.creatureStartPosition = GlobalAnchorManager.Instance.playerStartPosition;
        AnchorsPVPPlayer.creatureFrontPosition = playerController.frontAnchor;
        AnchorsPVPPlayer.creatureBackPosition = playerController.backAnchor;
        AnchorsPVPPlayer.opponentFrontPosition = opponentController.frontAnchor;
        AnchorsPVPPlayer.opponentBackPosition = opponentController.backAnchor;
        playerController.anchors = AnchorsPVPPlayer;

        BattleAnchors AnchorsPVPOpponent = new BattleAnchors();
        AnchorsPVPOpponent.creatureStartPosition = GlobalAnchorManager.Instance.enemyPVPStartPosition;
        AnchorsPVPOpponent.creatureFrontPosition = opponentController.frontAnchor;
        AnchorsPVPOpponent.creatureBackPosition = opponentController.backAnchor;
        AnchorsPVPOpponent.opponentFrontPosition = playerController.frontAnchor;
        AnchorsPVPOpponent.opponentBackPosition = playerController.backAnchor;
        opponentController.anchors = AnchorsPVPOpponent;

    }
}
