/*
 * Re-enables enemy movement when the attached hit animator state exits.
 */
using UnityEngine;

public class EnemyHitAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().EnableMove();  
    }
}
