/*
 * Run state, started by tapping one horizontal direction twice within TimeBetweenTaps while idle
 * or walking. MyCheckState tracks tap timing while the state is inactive. Once running, releasing
 * all input for TimeToStopRunning ends the run, with a slide if the run lasted longer than
 * TimeToAllowBreaking. The tap timer field is reused as the stop countdown.
 */
using UnityEngine;

public class PlayerRun : IPlayerState {

    public float Speed = 6f;
    public float TimeBetweenTaps = 0.5f;
    public float InertiaForceOnBreak = 0.5f;
    public float TimeToAllowBreaking = 0.5f;
    public float TimeToStopRunning = 0.1f;

    private int TapsToRun = 2;

    private bool IsRunning;
    private bool HasTapped;
    private int LastTapDirection;
    private float TapTimeCounter;
    private int TapsCounter;
    private float RunStartTime;
    private bool TryBreak;

    protected override void MyStart() {
        MyState = PlayerStates.Running;
    }

    protected override void MyCheckState() {
        switch (Player.State) {
            case PlayerStates.Idle:
                if (IsRunning) {
                    if (Player.MoveComposite.x == 0) {
                        IsRunning = false;
                    }
                    else {
                        Player.SetState(PlayerStates.Running);
                    }
                }
                else {
                    CheckTap();

                    if (TapTimeCounter > 0) {
                        // The tap window counts down, and when it runs out the tap sequence starts
                        // over.
                        TapTimeCounter -= 1f * Time.deltaTime;
                    }
                    else {
                        TapsCounter = 0;
                        LastTapDirection = 0;
                    }
                }
                break;
            case PlayerStates.Walking:
                if (IsRunning) {
                    if (Player.MoveComposite.x == 0) {
                        IsRunning = false;
                    }
                    else {
                        Player.SetState(PlayerStates.Running);
                    }
                }
                else {
                    CheckTap();

                    if (TapTimeCounter > 0) {
                        TapTimeCounter -= 1f * Time.deltaTime;
                    }
                    else {
                        TapsCounter = 0;
                        LastTapDirection = 0;
                    }
                }
                break;
            default:
                // In any other state, releasing horizontal input clears the running animation.
                if (Player.MoveComposite.x == 0) {
                    MyAnimator.SetBool("IsRunning", false);
                }
                break;
        }
    }


    private void CheckTap() {
        // A press counts only on its first frame, because HasTapped stays set until the axis
        // returns to 0.
        if (Player.MoveComposite.x != 0) {
            if (!HasTapped) {
                CheckRun();
                HasTapped = true;
            }
        }
        else {
            HasTapped = false;
        }
    }

    private void CheckRun() {
        // A right tap at 0 s opens a 0.5 s window with one tap counted. A second right tap at 0.3
        // s finds 0.2 s left and starts the run. An opposite tap inside the window does nothing.
        if (TapTimeCounter > 0 && TapsCounter == TapsToRun - 1) {
            if ((int)Mathf.Sign(Player.MoveComposite.x) == LastTapDirection) {
                IsRunning = true;
                Player.SetState(PlayerStates.Running);
            }
        }
        else {
            TapTimeCounter = TimeBetweenTaps;
            TapsCounter += 1;
            LastTapDirection = (int)Mathf.Sign(Player.MoveComposite.x);
        }
    }

    protected override void MyEnter() {
        // Running requested without a confirmed double tap, as by PlayerJump.Land, falls through
        // to Walking.
        if (!IsRunning) {
            Player.SetState(PlayerStates.Walking);
            LastTapDirection = 0;
        }
        else {
            RunStartTime = Time.time;
            TryBreak = false;
            Player.CurrentSpeed = Speed;
            MyAnimator.SetBool("IsRunning", true);
        }
    }

    protected override void MyUpdate() {
    }

    protected override void MyFixedUpdate() {
        if (IsRunning) {
            Pose();
        }
        else {
            // Sends the player back to Idle whenever the run flag has been cleared.
            Player.SetState(PlayerStates.Idle);
        }
    }

    public void Pose() {
        CheckBreak();
    }

    private void CheckBreak() {
        // Releasing all input starts a TimeToStopRunning grace period, and any input inside it
        // cancels the stop.
        if (!TryBreak && Player.MoveComposite.magnitude == 0) {
            TryBreak = true;
            TapTimeCounter = TimeToStopRunning;
        }

        if (TryBreak) {
            if (Player.MoveComposite.magnitude > 0) {
                TryBreak = false;
            }
            else {
                TapTimeCounter -= Time.deltaTime;

                if (TapTimeCounter <= 0) {
                    Break();
                }
            }
        }
    }

    public void Break() {

        // Only runs longer than TimeToAllowBreaking slide, at InertiaForceOnBreak in the facing
        // direction, for example (-0.5, 0) when facing left.
        if (Time.time - RunStartTime > TimeToAllowBreaking) {
            GetComponent<Rigidbody2D>().velocity = new Vector2(Player.HorizontalDirection, 0) * InertiaForceOnBreak;

            MyAnimator.SetTrigger("Break");
        }

        BreakNoSlip();
    }

    public void BreakNoSlip() {
        IsRunning = false;
        // Moves are unlocked before SetState so the request for Idle is not dropped.
        Player.UnlockMoves();
        Player.SetState(PlayerStates.Idle);
        MyAnimator.SetBool("IsRunning", false);
    }

    protected override void MyLeave() {
    }

}
