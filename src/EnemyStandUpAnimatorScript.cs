using UnityEngine;

/// <summary>
/// On entering the stand-up state, EnemyKnockdown.StandUp picks Death or Chase; movement is enabled
/// again only when the state exits.
/// </summary>
public class EnemyStandUpAnimatorScript : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyKnockdown>().StandUp();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<EnemyControl>().EnableMove();
    }
}
