/*
 * Calls Spawn on EnemySchwazernazziSpawner when the attached transform animator state exits.
 */
using UnityEngine;

public class SchwazernazziSpawnerTransformAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemySchwazernazziSpawner>().Spawn();
    }
}
