/*
 * Idle state: it unlocks moves on entry, plays a taunt on the Taunt button and fires the Bored
 * trigger once the player has idled for TimeToGetBored seconds.
 */
using UnityEngine;

public class PlayerIdle : IPlayerState {

    public float TimeToGetBored = 10f;

    private float LastInteractionTime;

    protected override void MyStart() {
        MyState = PlayerStates.Idle;
        LastInteractionTime = Time.time;
    }

    protected override void MyCheckState() {
    }

    protected override void MyEnter() {
        Player.UnlockMoves();
        LastInteractionTime = Time.time;
    }

    protected override void MyUpdate() {
        if (Input.GetButtonDown("Taunt")) {
            Taunt();
        }
    }

    public void Taunt() {
        MyAnimator.SetTrigger("Taunted");
    }

    protected override void MyFixedUpdate() {
        Pose();
    }

    private void Pose() {

        // The trigger is reset every physics step and set again while the limit is passed; with
        // the default, that is from 10 s after entering Idle.
        MyAnimator.ResetTrigger("Bored");
        
        if (Time.time - LastInteractionTime >= TimeToGetBored) {
            MyAnimator.SetTrigger("Bored");
        }
    }

    protected override void MyLeave() {
    }
}
