/*
 * State behaviours that switch the animated object's first child on or off when their animator
 * state is left; TeslaMachine itself is empty.
 */
using UnityEngine;

public class TeslaMachine : StateMachineBehaviour
{
}

public class TeslaMachineTurningOffBehaviour : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // GetChild(0) needs the object to have at least one child.
        animator.transform.GetChild(0).gameObject.SetActive(false);
    }
}

public class TeslaMachineTurningOnBehaviour : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.transform.GetChild(0).gameObject.SetActive(true);
    }
}
