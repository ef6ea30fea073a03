/*
 * When the attached animator state exits, calls Spawn on the object's ChurchillBathtub component.
 */
using UnityEngine;

public class EnemyNaziBathtubAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ChurchillBathtub cb = animator.GetComponent<ChurchillBathtub>();
        cb.Spawn();
    }
}
