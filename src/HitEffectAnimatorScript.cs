/*
 * Resets the Hit integer to 0 on entering the attached state, and destroys the effect object when
 * that state exits.
 */
using UnityEngine;

public class HitEffectAnimatorScript : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("Hit", 0);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }
}
