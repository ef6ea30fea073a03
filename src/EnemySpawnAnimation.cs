/*
 * Puts the enemy in the Idle state when the attached spawn animator state exits.
 */
using UnityEngine;

public class EnemySpawnAnimation : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().SetState(EnemyStates.Idle);
    }
}
