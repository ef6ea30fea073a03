/*
 * Entering the door's open state makes the Door load its target scene.
 */
using UnityEngine;

public class DoorOpenAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Door>().CallNextScene();
    }
}
