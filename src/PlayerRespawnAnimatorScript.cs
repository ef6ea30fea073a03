/*
 * Moves the player to a random Respawn-tagged object on entry and calls EndRespawn on exit.
 */
using UnityEngine;

public class PlayerRespawnAnimatorScript : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Clears the Respawn flag that was set on entering death.
        animator.SetBool("Respawn", false);

        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("Respawn");
        // With no spawn points the player stays where it is; with three, Range picks index 0, 1 or
        // 2.
        if (spawnPoints.Length != 0) {
            var spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)].transform;

            GameObject.FindGameObjectWithTag("Player").transform.position = spawnPoint.position;
        }

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeath>().EndRespawn();
    }
}
