using UnityEngine;

/// <summary>
/// Wander state: after TimeToTrigger seconds in Idle the enemy walks to random points for
/// TimeWalking seconds, then returns to Idle.
/// </summary>
public class EnemyWalk : IEnemyState
{
    //Variavel para determinar o destino
    public Vector3 Destination;

    //Variaveis limitar o percurso
    public bool LimitWalkSpace;
    [DraggablePoint]
    public Vector3 MinPoint;
    [DraggablePoint]
    public Vector3 MaxPoint;

    //Variavel de tempo para mudar de estado
    private float TimeCounter;

    //Variavel de velocidade
    public float Speed = 2.0f;

    //Tempo em Idle
    public float TimeToTrigger = 10.0f;

    //Tempo no estado Walk
    public float TimeWalking = 10.0f;

    //Distancia para andar
    public float NewWalkMaxDistance = 5.0f;

    //Distancia de íntervalo entre um destino, ou seja, para saber se o inimigo chegou ao destino
    public float CheckDistance = 0.25f;

    //Para determinar a necessidade de calcular um novo destino
    private bool HasToFindNewGoal;

    //Para determinar se já chegou no ponto de destino
    private bool HasReached;

    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia e marca o estado inerente desse objeto
        MyState = EnemyStates.Walk;

        // The same counter times both the idle wait and the walk; each state reloads it when it
        // begins.
        TimeCounter = TimeToTrigger;

        //Marcar a busca por um novo destino antes de partir
        HasToFindNewGoal = true;
    }

    protected override void MyCheckState()
    {
        //Switch para o estado atual do inimigo
        switch (Enemy.State)
        {
            //Se o estado do inimigo no momento tiver em no estado idle
            case EnemyStates.Idle:
                // Counts down only while Idle, so time spent in other states does not use up the
                // wait.
                TimeCounter -= Time.deltaTime;
                if (TimeCounter <= 0)
                {
                    Enemy.SetState(EnemyStates.Walk);
                }
                break;
        }
    }

    protected override void MyEnter() 
    {
        //Define a velocidade do inimigo atual
        Enemy.CurrentSpeed = Speed;

        //Reutiliza a temporização para ficar no estado Walk
        TimeCounter = TimeWalking;
    }

    protected override void MyUpdate()
    {
        //Se o destino precisa ser atualizado
        if(HasToFindNewGoal)
        {
            //Define o destino
            Destination = transform.position + new Vector3((2.0f * Random.value - 1.0f) * NewWalkMaxDistance, (2.0f * Random.value - 1.0f) * NewWalkMaxDistance);

            //Se tem que limitar os locais de andar
            if(LimitWalkSpace)
            {
                //Limitar o destino
                Destination.x = Mathf.Clamp(Destination.x, MinPoint.x, MaxPoint.x);
                // Clamp needs MinPoint to be below MaxPoint on each axis, or the result is pinned
                // to MaxPoint.
                Destination.y = Mathf.Clamp(Destination.y, MinPoint.y, MaxPoint.y);
            }

            //Marca que o destino foi atualizado
            HasToFindNewGoal = false;
        }

        //Se chegou perto do destino
        if (Vector3.Distance(transform.position, Destination) <= CheckDistance)
        {
            //Chegou ao destino
            HasReached = true;

            //Marca o destino para atualizar
            HasToFindNewGoal = true;
        }
        //Caso nao tenha chego ao destino final
        else
        {
            //Calcula a orientacao de se mover na direcao do destino
            Enemy.OrientationComposite = (Destination - transform.position).normalized;
        }

        // The walk ends on time even if the destination has not been reached.
        TimeCounter -= Time.deltaTime;
        if (TimeCounter <= 0)
        {
            // Reloads the idle wait before switching, so MyCheckState starts a full count.
            TimeCounter = TimeToTrigger;
            Enemy.SetState(EnemyStates.Idle);
        }
    }

    protected override void MyFixedUpdate() 
    {
        //Realiza a pose para andar
        Pose();
    }

    //Metodo para chamar a animação de andar
    private void Pose()
    {
        MyAnimator.SetBool("IsWalking", true);
    }


    protected override void MyLeave()
    {
        MyAnimator.SetBool("IsWalking", false);
        // A walk left early also reloads the idle wait.
        TimeCounter = TimeToTrigger;
    }

    /// <summary>
    /// A wall contact picks a new destination on the next update instead of pushing into the wall
    /// forever.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        //Caso o inimigo colida com os muros
        if(collision.gameObject.tag.Contains("Walls"))
        {
            //Marca para atualizar o destino
            HasToFindNewGoal = true;
        }
    }
}
