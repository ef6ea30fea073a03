/*
 * Death state, entered from Knockdown once health is zero or below: it makes the enemy unhittable
 * and still, moves it to the Inactive layer and plays the hit and knockdown animations.
 */
using UnityEngine;

public class EnemyDeath : IEnemyState
{
    protected override void MyStart()
    {
        MyState = EnemyStates.Death;
    }

    protected override void MyCheckState()
    {
        switch (Enemy.State)
        {
            case EnemyStates.Knockdown:
                if (Enemy.Health <= 0f)
                {
                    Enemy.SetState(EnemyStates.Death);
                }
                break;
            default: break;
        }
    }

    protected override void MyEnter()
    {
        Enemy.IsHittable = false;
        Enemy.DisableMove();
        gameObject.layer = LayerMask.NameToLayer("Inactive");
        MyAnimator.SetTrigger("WasHit");
        MyAnimator.SetTrigger("Knockdown");
    }

    protected override void MyUpdate()
    {
        // Zeroing the direction every update keeps the dead enemy from moving.
        Enemy.OrientationComposite = Vector3.zero;
    }

    protected override void MyFixedUpdate()
    {
        
    }

    protected override void MyLeave()
    {
        
    }
}
