/*
 * Calls DoAction after delay seconds, starting on Start when onStart is set; a disabled component
 * does nothing.
 */
using UnityEngine;

public class OnWaitSecondsEvent : ActionTrigger {
    public float delay;
    public bool onStart;

    void Start() {
        if(onStart) { StartCount(); }
    }
    
    public void StartCount() {
        if(!enabled) return;
        Invoke("DoAction", delay);
    }
}
