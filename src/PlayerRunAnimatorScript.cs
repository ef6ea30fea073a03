/*
 * Calls PlayAudio for the Running clip with true on entering the run state and with false on
 * leaving it.
 */
using UnityEngine;

public class PlayerRunAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerRun>().PlayAudio("Running", true);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerRun>().PlayAudio("Running", false);
    }

}
