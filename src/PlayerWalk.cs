/*
 * Walking state: any input while idle and not attacking starts it at walking speed, and it returns
 * to Idle once input drops to zero.
 */
using UnityEngine;

public class PlayerWalk : IPlayerState {

    public float Speed = 3f;

    protected override void MyStart() {
        MyState = PlayerStates.Walking;
    }

    protected override void MyCheckState() {
        switch (Player.State) {
            case PlayerStates.Idle:
                if (Player.MoveComposite.magnitude > 0 && !Player.IsAttacking) {
                    Player.SetState(PlayerStates.Walking);
                }
                break;
        }
    }

    protected override void MyEnter() {
        Player.CurrentSpeed = Speed;
    }

    protected override void MyUpdate() {
        CheckWalking();
    }

    private void CheckWalking() {
        if (Player.MoveComposite.magnitude == 0) {
            Player.SetState(PlayerStates.Idle);
        }
    }

    protected override void MyFixedUpdate() {
        Pose();
    }

    private void Pose() {
        MyAnimator.SetBool("IsWalking", true);

        // HorizontalMove is only set for horizontal input, so vertical-only walking keeps its last
        // value.
        if (Player.MoveComposite.x != 0) {
            MyAnimator.SetFloat("HorizontalMove", Player.MoveComposite.x);
        }
    }

    protected override void MyLeave() {
        // Cleared on leaving; PlayerControl.ResetAnimator also clears it when a hit cancels
        // combat.
        MyAnimator.SetBool("IsWalking", false);
    }
}
