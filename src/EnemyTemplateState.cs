/*
 * An enemy state with every hook empty; MyState keeps its default value, so it activates whenever
 * Enemy.State equals that default.
 */
using UnityEngine;

public class EnemyTemplateState : IEnemyState
{
    protected override void MyStart()
    {
  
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
