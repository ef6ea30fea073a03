/*
 * Cinematic state whose only action is to fire the Spawn animation trigger on entry;
 * EnemySpawnAnimation sets Idle when the animator state it is attached to exits.
 */
using UnityEngine;

public class EnemyCinematicPortalSpawn : IEnemyState
{
    protected override void MyStart()
    {
        MyState = EnemyStates.Cinematic;
    }

    protected override void MyCheckState()
    {
        
    }

    protected override void MyEnter()
    {
        MyAnimator.SetTrigger("Spawn");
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
