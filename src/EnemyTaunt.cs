using UnityEngine;

/// <summary>
/// Taunt state: plays the taunt animation in place, then an animation event returns to Chase.
/// </summary>
public class EnemyTaunt : IEnemyState
{
    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyStates.Taunt;
    }

    protected override void MyCheckState() { }

    protected override void MyEnter()
    {
        MyAnimator.SetTrigger("Taunt");
    }

    protected override void MyUpdate()
    {
        // Zero orientation keeps the enemy standing still for the whole taunt.
        Enemy.OrientationComposite = Vector3.zero;
    }

    protected override void MyFixedUpdate() { }

    protected override void MyLeave() { }


    /// <summary>
    /// Called from the end of the taunt animation.
    /// </summary>
    public void FinishedTaunting()
    {
        Enemy.SetState(EnemyStates.Chase);
    }
}
