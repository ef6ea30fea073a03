/*
 * Brackets the special run state with PlayerSpecialTwo's StartAttack on entry and FinishAttack on
 * exit.
 */
using UnityEngine;



public class PlayerSpecialRunningAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerSpecialTwo>().StartAttack();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerSpecialTwo>().FinishAttack();
    }
}
