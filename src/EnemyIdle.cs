/*
 * Idle state that only clears the movement direction on entry; EnemyIdleAccent and EnemyMarch
 * count down while the state is Idle to leave it.
 */
using UnityEngine;

public class EnemyIdle : IEnemyState
{
    protected override void MyStart()
    {
        
    }

    protected override void MyCheckState()
    {
        
    }

    protected override void MyEnter()
    {
        Enemy.OrientationComposite = Vector3.zero;
    }

    protected override void MyUpdate()
    {
              
    }

    protected override void MyFixedUpdate()
    {
        
    }

    protected override void MyLeave()
    {
        
    }
}
