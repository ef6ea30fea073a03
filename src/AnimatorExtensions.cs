using UnityEngine;

// to check the current state of the object we can make our animator check what it is ending on like this:
public static class AnimatorExtensions
{
    public static bool IsPlaying(this Animator animator, string stateName)
    {
        // Compares only layer 0 against the short state name, so states on other layers never
        // match.
        return animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(stateName);
    }
}
