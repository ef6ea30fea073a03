/*
 * Zeroes the Rigidbody2D velocity when the special-break state ends so the player stops.
 */
using UnityEngine;

public class PlayerSpecialBreakAnimatorScript : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
