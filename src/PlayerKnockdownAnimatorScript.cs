/*
 * Passes the Knockdown clip to PlayAudio on entry and zeroes the Rigidbody2D velocity on exit.
 */
using UnityEngine;


public class PlayerKnockdownAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerKnockdown>().PlayAudio("Knockdown", false);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
