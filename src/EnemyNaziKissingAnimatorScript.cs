/*
 * Animator behaviour whose state-exit handler does nothing.
 */
using UnityEngine;

public class EnemyNaziKissingAnimatorScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

}
