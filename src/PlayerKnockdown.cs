/*
 * Knockdown state: Knockdown stores the hit origin and requests the state, which only takes effect
 * while moves are unlocked.
 */
using UnityEngine;

public class PlayerKnockdown : IPlayerState {

    public float Force = 10f;

    private Rigidbody2D MyBody;
    private Vector3 Origin;

    protected override void MyStart() {
        MyState = PlayerStates.KnockingDown;
        MyBody = GetComponent<Rigidbody2D>();
    }

    protected override void MyCheckState() {
    }

    protected override void MyEnter() {
        Player.MakeInvincible();
        // Pushes the player away from the origin. A player at x 2 with the origin at x 5 gives
        // sign -1 and velocity (-10, 0); equal x pushes right.
        MyBody.velocity = new Vector2(Mathf.Sign(transform.position.x - Origin.x), 0) * Force;
        Player.Face(Origin);
        Player.LockMoves();
        MyAnimator.SetTrigger("WasHit");
        MyAnimator.SetTrigger("Knockback");
    }

    protected override void MyUpdate() {
    }

    protected override void MyFixedUpdate() {
    }

    protected override void MyLeave() {
    }

    public void Knockdown(Vector3 origin) {
        Origin = origin;
        Player.SetState(PlayerStates.KnockingDown);
    }

    public void StoodUp() {
        Player.MakeNotInvincible();
        // Moves are unlocked before SetState so the return to Idle is not ignored.
        Player.UnlockMoves();
        Player.SetState(PlayerStates.Idle);
    }
}
