/*
 * Death state: it requests Death when health is at or below zero, then locks the player, makes it
 * invincible and refills health to 100. Ressucitar, PortalRespawn and EndRespawn play the respawn,
 * leave a skull behind and hand control back.
 */
using UnityEngine;

public class PlayerDeath : IPlayerState {

    private PlayerHealth MyHealth;

    public GameObject SkullPrefab;

    protected override void MyStart() {
        MyState = PlayerStates.Death;
        MyHealth = GetComponent<PlayerHealth>();
    }

    protected override void MyCheckState() {
        if (MyHealth.Points <= 0) {
            Player.SetState(PlayerStates.Death);
        }
    }

    protected override void MyEnter() {
        Player.LockMoves();
        Player.MakeInvincible();
        MyAnimator.SetTrigger("Death");
        // Refilling health on entry keeps the zero-health check from firing again after the state
        // is left.
        MyHealth.Points = 100f;
        MyHealth.AtualizarLife(MyHealth.Points);
        MyHealth.Faces();
    }

    protected override void MyUpdate() {
    }

    protected override void MyFixedUpdate() {
    }

    protected override void MyLeave() {
    }

    public void Ressucitar() {
        Player.LockMoves();
        Player.MakeInvincible();
        MyAnimator.SetTrigger("Respawn");
        MyHealth.Points = 100f;
        MyHealth.Faces();
    }

    public void PortalRespawn() {

        if (SkullPrefab != null) {

            var skull = Instantiate(SkullPrefab, transform.position, Quaternion.identity, transform.parent);

            // The skull copies the player's scale so it faces the same way.
            skull.transform.localScale = transform.localScale;
        }
    }

    public void EndRespawn() {
        Player.MakeNotInvincible();
        // Moves are unlocked before SetState, which ignores requests while moves are locked.
        Player.UnlockMoves();
        Player.SetState(PlayerStates.Idle);
    }
}
