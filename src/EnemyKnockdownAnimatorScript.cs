/*
 * On entering the attached knockdown animator state, stops the enemy's movement and plays the
 * Knockdown sound; on exit, stops the sliding body by zeroing its velocity.
 */
using UnityEngine;

public class EnemyKnockdownAnimatorScript : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().DisableMove();
        animator.GetComponent<EnemyKnockdown>().PlayAudio("Knockdown");
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
