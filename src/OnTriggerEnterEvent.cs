/*
 * Runs the inherited action when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class OnTriggerEnterEvent : ActionTrigger {
    private void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Player") {
            DoAction();
        }
    }
}
