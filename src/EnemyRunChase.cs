using UnityEngine;

/// <summary>
/// Run chase state: a faster chase used when the target is farther than DistanceToRun, switching
/// back to Chase once it is closer.
/// </summary>
public class EnemyRunChase : IEnemyState
{
    //Para acessar o objeto de perseguição
    public GameObject ChaseAim;

    //Variavel para usar na distancia para correr, ou seja, no raio de perseguição do inimigo
    public float DistanceToRun = 5.0f;

    //Variavel da velocidade de perseguição corrida
    public float Speed = 3.0f;

    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyStates.RunChase;
    }

    protected override void MyCheckState()
    {
        //Se o nosso próprio estado de inimigo for o chase
        switch (Enemy.State)
        {
            // Only a normal Chase can turn into a run; the target is copied from whichever chase
            // component this enemy has.
            case EnemyStates.Chase:
                //Se o pai desse objeto, ou seja, o Enemy, tiver o componente EnemyChase
                if (GetComponent<EnemyChase>() != null)
                {
                    //Acesso o game object que esse objeto está perseguindo
                    ChaseAim = GetComponent<EnemyChase>().ChaseAim;
                }
                //Se o pai desse objeto, ou seja, o Enemy, tiver o componente EnemyChaseInGroup
                else if (GetComponent<EnemyChaseInGroup>() != null)
                {
                    //Acesso o game object que esse objeto está perseguindo
                    ChaseAim = GetComponent<EnemyChaseInGroup>().ChaseAim;
                }
                
                //Se o estado inimigo for chase e a distancia entre o inimigo e o alvo forem maior que o raio de perseguição
                if (ChaseAim != null && Vector3.Distance(ChaseAim.transform.position, transform.position) > DistanceToRun)
                {
                    //Sala e pula para o estado de Run
                    Enemy.SetState(EnemyStates.RunChase);
                }

                break;
        }
    }

    /// <summary>
    /// Speed is only raised here; the next state sets its own speed on entry.
    /// </summary>
    protected override void MyEnter() 
    {
        //Aumenta a velocidade do inimigo
        Enemy.CurrentSpeed = Speed;
    }

    protected override void MyUpdate()
    {
        //Para a orientacao de movimentacao em relacao a localizaco do player
        Enemy.OrientationComposite = (ChaseAim.transform.position - transform.position).normalized;
        // Leaves below DistanceToRun and enters above it, so at exactly 5.0 the enemy stays in
        // whichever state it is in.
        if (Vector3.Distance(ChaseAim.transform.position, transform.position) < DistanceToRun)
        {
            Enemy.SetState(EnemyStates.Chase);
        }
    }

    protected override void MyFixedUpdate()
    {
        //Pos do tipo corrida
        MyAnimator.SetBool("IsChasing", true);
        MyAnimator.SetBool("IsRunning", true);
    }

    protected override void MyLeave() 
    {
        MyAnimator.SetBool("IsRunning", false);
    }

    //Metodo para dar cabeçada
    public void HeadButt()
    {
        
    }
}
