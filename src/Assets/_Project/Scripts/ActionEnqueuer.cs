/*
 * Defers work until an animation sequence ends. RunOrWaitForAnimationDone runs the action at once
 * when nothing is playing, or otherwise queues it, and the TinyAnimationDoneSequence message runs
 * the queue in order and then empties it. Start subscribes only when IsFirstTimeGameIsLoaded is
 * true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActionEnqueuer : MonoSingleton<ActionEnqueuer> {
    private TinyMessenger.TinyMessageSubscriptionToken animationToken;

    List<Action> EnquedActions = new List<Action>(); 

    public void Start () {
        if (GameInitilizer.Instance.IsFirstTimeGameIsLoaded) {
            animationToken = MessageHub.Subscribe<TinyAnimationDoneSequence>(OnAnimationSequenceDone);
        }
    }

    public void RunOrWaitForAnimationDone (Action action) {
        if (AnimationSequencePlayer.IsPlayingAnimation) {
            EnquedActions.Add(action);
        }
        else {
            action();
        }
    }

    private void OnAnimationSequenceDone (TinyAnimationDoneSequence newEvent) {
        foreach (Action action in EnquedActions) {
            action();
        }
        EnquedActions.Clear();
    }
}
