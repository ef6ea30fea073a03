/*
 * Drives a heavy punch from the animator. Entering the state stops movement, starts the punch
 * through EnemyHenchmanCombat, marks EnemyCombat as attacking and plays the HeavyPunch sound.
 * Exiting re-enables movement and asks EnemyHenchmanCombat to check the attack's end and then
 * finish the combo.
 */
using UnityEngine;

public class EnemyNaziHeavyPunchAnimatorScript : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().DisableMove();
        animator.GetComponent<EnemyHenchmanCombat>().GiveHeavyPunch();
        animator.GetComponent<EnemyCombat>().IsAttacking = true;
        animator.GetComponent<EnemyCombat>().PlayAudio("HeavyPunch");
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnemyHenchmanCombat attackerBase = animator.GetComponent<EnemyHenchmanCombat>();
        animator.GetComponent<EnemyControl>().EnableMove();
        attackerBase.CheckAttackFinish();
        attackerBase.FinishCombo();
    }
}
