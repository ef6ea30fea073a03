/*
 * Tells EnemyTaunt that taunting has finished when the attached animator state exits.
 */
using UnityEngine;

public class SchwazernazziTauntAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnemyTaunt et = animator.GetComponent<EnemyTaunt>();
        et.FinishedTaunting();
    }
}
