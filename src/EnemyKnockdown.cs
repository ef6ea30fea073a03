/*
 * Knockdown state. Player attack triggers within 0.5 vertical units count Ground and Combo hits
 * toward ComboHitsToKnockdown, while Air and Speed hits knock the enemy down at once, as
 * EnemyControl.Damage does for heavy damage. On entry the body is pushed away from the hit origin
 * and moved to the Inactive layer. StandUp, called by an animator behaviour, stops the body and
 * picks Death or Chase by health.
 */
using UnityEngine;

public class EnemyKnockdown : IEnemyState
{
    private int ComboHitCounter;
    private Rigidbody2D MyBody;
    private Vector3 Origin;
    
    public int ComboHitsToKnockdown = 2;
    public float Force = 10f;
    
    protected override void MyStart()
    {
        MyState = EnemyStates.Knockdown;
        MyBody = GetComponent<Rigidbody2D>();
    }

    protected override void MyCheckState()
    {
        
    }

    protected override void MyEnter()
    {
        Enemy.IsHittable = false;
        // Pushes along x away from Origin: an attacker at x 3 and an enemy at x 5 give sign +1, so
        // the velocity is (Force, 0). Knockdown stores Origin before it requests the state.
        MyBody.velocity = new Vector2(Mathf.Sign((transform.position - Origin).x), 0f) * Force;
        gameObject.layer = LayerMask.NameToLayer("Inactive");
        MyAnimator.SetTrigger("WasHit");
        MyAnimator.SetTrigger("Knockdown");
    }

    protected override void MyUpdate()
    {
        
    }

    protected override void MyFixedUpdate()
    {
        
    }

    public void WasHitWithCombo()
    {
        ComboHitCounter++;
        if (ComboHitCounter >= ComboHitsToKnockdown)
        {
            Enemy.IsHittable = false;
            ComboHitCounter = 0;
            // Passes the stored Origin, which OnTriggerEnter2D set from the most recent hit.
            Knockdown(Origin);
        }
    }
    
    public void Knockdown(Vector3 origin)
    {
        Origin = origin;
        Enemy.SetState(EnemyStates.Knockdown);
    }

    public void StandUp()
    {
        MyBody.velocity = Vector2.zero;
        Enemy.IsHittable = true;
        if (Enemy.Health <= 0)
        {
            Enemy.SetState(EnemyStates.Death);
        }
        else
        {
            Enemy.SetState(EnemyStates.Chase);
        }
    }

    protected override void MyLeave()
    {
        // Restores the Enemy layer that MyEnter swapped for Inactive.
        gameObject.layer = LayerMask.NameToLayer("Enemy");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // IsHittable is cleared on knockdown and death, so hits are ignored until StandUp restores
        // it.
        if (Enemy.IsHittable)
        {
            if (collision.tag.Contains("PlayerAttack"))
            {
                // The attack collider's parent is taken to be the attacker and must carry a
                // PlayerCombat; hits more than 0.5 away in y are ignored.
                if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f)
                {
                    PlayerCombat pc = collision.transform.parent.GetComponent<PlayerCombat>(); 
                    Origin = collision.transform.parent.position;
                    // Ground combo hits build up toward a knockdown, Air and Speed hits knock
                    // down at once, and other attack types do nothing here.
                    switch (pc.MyAttack)
                    {
                        case AttackStates.Ground:
                        case AttackStates.Combo:
                            WasHitWithCombo();
                            break;
                        case AttackStates.Air:
                        case AttackStates.Speed:
                            Knockdown(collision.transform.parent.position);
                            break;
                    }
                }
            }
        }
    }
}
