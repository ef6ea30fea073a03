/*
 * Does nothing on entry and calls PlayerKnockdown.StoodUp when the stand-up state ends.
 */
using UnityEngine;


public class PlayerStandUpAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerKnockdown>().StoodUp();
    }
}
