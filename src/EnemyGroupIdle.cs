/*
 * A group state that does nothing while active; the base class turns it on and off by comparing
 * the group's State with Idle.
 */
using UnityEngine;

public class EnemyGroupIdle : IEnemyGroupState
{
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyGroupStates.Idle;
    }

    protected override void MyCheckState()
    {
        
    }

    protected override void MyEnter()
    {
        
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
