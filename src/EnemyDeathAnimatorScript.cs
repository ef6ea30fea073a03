/*
 * When the attached animator state exits, destroys the enemy through EnemyControl.Kill.
 */
using UnityEngine;

public class EnemyDeathAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().Kill();
    }
}
