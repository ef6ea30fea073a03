/*
 * Two animator state behaviours that play their clip once at the animated object's position each
 * time their state is entered. They differ only in the clip field and the volume: 200 for Walk, 1
 * for Audio.
 */
using UnityEngine;

public class WalkBehaviour : StateMachineBehaviour
{
    public AudioClip Walk;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AudioSource.PlayClipAtPoint(Walk, animator.transform.position, 200);
    }
}

public class AudioLoopingBehavior : StateMachineBehaviour
{
    public AudioClip Audio;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AudioSource.PlayClipAtPoint(Audio, animator.transform.position, 1);
    }
}
