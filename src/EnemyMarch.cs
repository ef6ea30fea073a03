/*
 * Patrol state: after TimeToTrigger seconds in Idle, the enemy walks between PointA and PointB for
 * TimeWalking seconds, then returns to Idle. Destination is chosen from PointToGo whenever
 * HasToTurn is set, which happens when the enemy reaches a point or touches a collider tagged
 * Walls.
 */
using UnityEngine;

public class EnemyMarch : IEnemyState
{
    public Vector3 Destination;
    [DraggablePoint]
    public Vector3 PointA, PointB;
    private int PointToGo = 0;
    private float TimeCounter;
    
    public float Speed = 2f, TimeToTrigger = 10f, TimeWalking = 10f, CheckDistance = 0.25f;

    private bool HasToTurn, HasReached;
    
    protected override void MyStart()
    {
        MyState = EnemyStates.Walk;
        TimeCounter = TimeToTrigger;
        HasToTurn = true;
    }

    protected override void MyCheckState()
    {
        switch (Enemy.State)
        {
            case EnemyStates.Idle:
                // The wait counts down only while the enemy is idle.
                TimeCounter -= Time.deltaTime;
                if (TimeCounter <= 0f)
                {
                    Enemy.SetState(EnemyStates.Walk);
                }
                break;
            default: break;
        }
    }

    protected override void MyEnter()
    {
        Enemy.CurrentSpeed = Speed;
        TimeCounter = TimeWalking;
    }

    protected override void MyUpdate()
    {
        // Destination is picked from PointToGo, which alternates between 0 and 1; touching a wall
        // sets HasToTurn without advancing PointToGo, so the same point is chosen again.
        if (HasToTurn)
        {
            if (PointToGo == 0)
            {
                Destination = PointA;
            }
            else
            {
                Destination = PointB;
            }
            HasToTurn = false;
        }
        // On arrival PointToGo advances and wraps: 0 becomes 1, and 1 becomes 2 and then 0, so the
        // next update heads for the other point; no direction is set in this frame.
        if (Vector3.Distance(transform.position, Destination) <= CheckDistance)
        {
            HasReached = true;
            HasToTurn = true;
            PointToGo++;
            if (PointToGo > 1)
            {
                PointToGo = 0;
            }
        }
        else
        {
            Enemy.OrientationComposite = (Destination - transform.position).normalized;
        }
        
        // The walking time runs whether or not the enemy has arrived, so a patrol ends after
        // TimeWalking seconds wherever the enemy is.
        TimeCounter -= Time.deltaTime;
        if (TimeCounter <= 0f)
        {
            TimeCounter = TimeToTrigger;
            Enemy.SetState(EnemyStates.Idle);
        }
    }

    protected override void MyFixedUpdate()
    {
        Pose();
    }

    private void Pose()
    {
        MyAnimator.SetBool("IsWalking", true);
    }

    protected override void MyLeave()
    {
        MyAnimator.SetBool("IsWalking", false);
        // A march left early also reloads the idle wait.
        TimeCounter = TimeToTrigger;
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Contains("Walls"))
        {
            HasToTurn = true;
        }
    }
}
