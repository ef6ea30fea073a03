/*
 * Declares one read-only flag, isSingletonObject; with no modifier, the interface is internal.
 */
using UnityEngine;

interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
