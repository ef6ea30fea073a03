/*
 * Holds drift velocity and optional wraparound y jitter that AnimatedWindow reads each frame.
 */
using UnityEngine;

public class AnimatedWidowObject : MonoBehaviour
{
    public Vector2 velocity;
    public bool randomizeY;
    public float randomYRange;
}
