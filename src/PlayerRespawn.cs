/*
 * Cinematic respawn state: Respawn requests it, entering reactivates the object and locks moves,
 * and leaving unlocks moves and makes the player hittable again. FinishSpawning requests Idle.
 */
using UnityEngine;

public class PlayerRespawn : IPlayerState {

    protected override void MyStart() {
        MyState = PlayerStates.Cinematic;
    }

    protected override void MyCheckState() {
    }

    protected override void MyEnter() {
        gameObject.SetActive(true);
        Player.LockMoves();
    }

    protected override void MyUpdate() {
    }

    protected override void MyFixedUpdate() {
    }

    protected override void MyLeave() {
        Player.UnlockMoves();
        Player.MakeNotInvincible();

        Debug.Log("Am I?");
    }

    public void Respawn() {
        Player.SetState(PlayerStates.Cinematic);
    }

    public void FinishSpawning() {
        Player.SetState(PlayerStates.Idle);
    }
}
