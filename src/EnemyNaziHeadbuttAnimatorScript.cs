/*
 * Marks the enemy's EnemyCombat as attacking when the attached animator state is entered.
 */
using UnityEngine;

public class EnemyNaziHeadbuttAnimatorScript : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyCombat>().IsAttacking = true;
    }
}
