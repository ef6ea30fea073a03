/*
 * Deals a one-off hit each time the object is enabled: it finds colliders on the Enemy layer
 * inside the circle collider's radius and passes damagePower to every IHealth among them.
 */
using UnityEngine;

public class AttackCollider : MonoBehaviour
{
    CircleCollider2D m_collider;
    public int damagePower = 5;

    void Awake()
    {
        m_collider = GetComponent<CircleCollider2D>();
    }

    void OnEnable()
    {
        // The overlap is centred on this transform and uses the collider's radius as set, with no
        // scaling applied.
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, m_collider.radius, 1 << LayerMask.NameToLayer("Enemy"));

        for (int i = 0;i < cols.Length;i++)
        {
            IHealth characterHealth = cols[i].GetComponent<IHealth>();
            if (characterHealth != null)
                characterHealth.ReceiveDamage(damagePower);
        }
    }
}
