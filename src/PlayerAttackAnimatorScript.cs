/*
 * Keeps the player's hit collider enabled and OnCombat true for exactly the duration of the attack
 * state.
 */
using UnityEngine;

public class PlayerAttackAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerCombat>().EnableHitCollider();
        animator.SetBool("OnCombat", true);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<PlayerCombat>().DisableHitCollider();
        animator.SetBool("OnCombat", false);
    }
}
