/*
 * Animator state behaviour with no overrides, so it changes nothing at runtime.
 */
using UnityEngine;

public class ComboEndingBehaviour : StateMachineBehaviour
{
}
