/*
 * Tells EnemySchwazernazziCombat that the heavy attack has finished when the attached animator
 * state exits.
 */
using UnityEngine;

public class SchwazernazziHeavyAttackAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemySchwazernazziCombat>().FinishedHeavyAttack();
    }
}
