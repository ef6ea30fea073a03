/*
 * Enables the hit collider for the body slam state. On exit it stops the run, disables the
 * collider and zeroes the velocity so the slide ends.
 */
using UnityEngine;

public class PlayerBodySlamAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerCombat>().EnableHitCollider();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerRun>().Break();
        animator.GetComponent<PlayerCombat>().DisableHitCollider();
        animator.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
