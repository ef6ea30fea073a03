/*
 * Holds a character's hit points and a hittable switch. Every ReceiveDamage call raises onHit, but
 * points drop only while hittable.
 */
using UnityEngine;
using UnityEngine.Events;

public class Health : MonoBehaviour, IHealth
{
    public UnityEvent onHit;

    public bool m_isHittable;
    public bool isHittable
    {
        get
        {
            return m_isHittable;
        }
        set
        {
            m_isHittable = value;
        }
    }

    public float maxPoints = 100f;
    public float points    = 100f;

    // Use this for initialization
    void Start()
    {
        // points is overwritten by maxPoints at start, so an inspector value for points does not
        // carry over.
        points = maxPoints;

        if (onHit == null)
            onHit = new UnityEvent();
    }

    public void ReceiveDamage(float value)
    {
        // Listeners run before the deduction and also on blocked hits, so they see the pre-damage
        // points.
        onHit.Invoke();
        if (isHittable)
        {
            points -= value;
        }
    }

    public bool IsAlive()
    {
        // Points can fall below zero, and any non-positive value counts as dead.
        return points > 0;
    }
}
