/*
 * Jump state, entered from Idle, Walking or Running on the Jump button; it marks the player
 * airborne and plays the jump animation and sound. Land restores OnGround, and an enemy attack
 * taken in the air knocks the player down.
 */
using UnityEngine;

public class PlayerJump : IPlayerState {

    protected override void MyStart() {
        MyState = PlayerStates.Jumping;
    }

    protected override void MyCheckState() {
        switch (Player.State) {
            case PlayerStates.Idle:
            case PlayerStates.Walking:
            case PlayerStates.Running:
                if (Input.GetButtonDown("Jump")) {
                    Player.SetState(PlayerStates.Jumping);
                }
                break;
            default:
                break;
        }
    }

    protected override void MyEnter() {
        Player.OnGround = false;
        MyAnimator.SetTrigger("Jump");
        PlayAudio("Jump", false);
    }

    protected override void MyUpdate() {
    }

    protected override void MyFixedUpdate() {
    }

    protected override void MyLeave() {

    }

    public void Land() {
        Player.OnGround = true;
        // This requests Running. PlayerRun then redirects to Walking, and PlayerWalk to Idle when
        // there is no input, unless a run is still in progress.
        Player.SetState(PlayerStates.Running);
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if (IsActive) {

            if (collision.tag.Contains("EnemyAttack")) {

                if (Player.IsHittable && !Player.IsAttacking) {

                    if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f) {


                        var knockdown = GetComponent<PlayerKnockdown>();

                        if (knockdown != null) {
                            knockdown.Knockdown(collision.transform.parent.position);
                        }

                        // The player is grounded here because the knockdown replaces the jump.
                        Player.OnGround = true;
                    }
                }
            }
        }
    }
}
