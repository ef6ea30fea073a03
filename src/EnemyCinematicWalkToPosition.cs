/*
 * Cinematic state that walks the enemy to a fixed Destination: each update it points
 * OrientationComposite at the destination until it is within CheckDistance, then sets Idle.
 */
using UnityEngine;

public class EnemyCinematicWalkToPosition : IEnemyState
{
    [DraggablePoint]
    public Vector3 Destination;

    public float Speed = 2f, CheckDistance = 0.25f;
    
    protected override void MyStart()
    {
        MyState = EnemyStates.Cinematic;
        // CurrentSpeed is set here at start, not in MyEnter, so it holds only until another state,
        // such as Chase or March, sets its own speed.
        Enemy.CurrentSpeed = Speed;
    }

    protected override void MyCheckState()
    {
        
    }

    protected override void MyEnter()
    {
        MyAnimator.SetBool("IsWalking", true);
    }

    protected override void MyUpdate()
    {
        if (Vector3.Distance(transform.position, Destination) > CheckDistance)
        {
            Enemy.OrientationComposite = (Destination - transform.position).normalized;
        }
        else
        {
            Enemy.SetState(EnemyStates.Idle);
        }
    }

    protected override void MyFixedUpdate()
    {
        
    }

    protected override void MyLeave()
    {
        MyAnimator.SetBool("IsWalking", false);
    }
}
