/*
 * Light punch from the animator: entering the attached state stops movement, marks EnemyCombat as
 * attacking and plays the LightPunch sound; exiting has EnemyHenchmanCombat check the attack's end
 * before movement is re-enabled.
 */
using UnityEngine;

public class EnemyNaziLightPunchAnimatorScript : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().DisableMove();
        animator.GetComponent<EnemyCombat>().IsAttacking = true;
        animator.GetComponent<EnemyCombat>().PlayAudio("LightPunch");
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyHenchmanCombat>().CheckAttackFinish();
        animator.GetComponent<EnemyControl>().EnableMove();
    }
}
