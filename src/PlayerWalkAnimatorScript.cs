/*
 * Calls PlayAudio for the Walking clip with true on entering the walk state and with false on
 * leaving it.
 */
using UnityEngine;

public class PlayerWalkAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerWalk>().PlayAudio("Walking", true);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerWalk>().PlayAudio("Walking", false);
    }
}
