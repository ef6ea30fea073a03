/*
 * On entering death, requests a respawn only while the player has lives left; leaving the state
 * calls PortalRespawn on the object tagged Player.
 */
using UnityEngine;

public class PlayerDeathAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().Lives > 0){
            animator.SetBool("Respawn", true);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeath>().PortalRespawn();
    }
}
