using UnityEngine;

//Script direcionado para membros de um grupo de inimigos este é apartir do enemy chase normal  pois possui algumas particularidades caracteristicas
public class EnemyChaseInGroup : IEnemyState
{
    //Caso algum membro do grupo encontra o Player, todo o grupo receberá essa variável igual a "True"
    public bool AimFound;

    //Variavel para travar na mira inicial, assim o alvo não será alterado
    public bool AimLocked;

    //Para acessar o objeto de perseguição
    public GameObject ChaseAim;

    //Variavel de velocidade
    public float Speed = 2.0f;

    //Variavel em qual distancia começa a perseguir o personagem
    public float SightRadius = 5.0f;

    //Variavel usada caso um inimigo morra e se compensar ir em direção ao objetivo, por meio da mudança de estado para chase
    public Vector3 WaitPosition;

    //Variavel usada para dar entrada no combate
    public float DistanceToCombat = 0.5f;

    //Chance para o inimigo se surpreder, senão o player recebe ataque despercebido
    public float GetSurprisedRate = 0.3f;

    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyStates.Chase;
    }

    /// <summary>
    /// Spots the player while idle or walking; in Combat it releases the lock once the target moves
    /// beyond DistanceToCombat.
    /// </summary>
    protected override void MyCheckState()
    {
        //Se o nosso próprio estado de inimigo for o idle, idleaccent ou walk
        switch (Enemy.State)
        {
            case EnemyStates.Idle:
            case EnemyStates.IdleAccent:
            case EnemyStates.Walk:
                //Se este e os demais personagens do grupo não encontraram o Player 
                if (!AimFound)
                {
                    //Função externa ao switch pois poderá ser chamada em outros estados para procurar o player
                    LookAround();
                }
                break;

            case EnemyStates.Combat:
                //Caso fique fora do combate
                if (Vector3.Distance(ChaseAim.transform.position, transform.position) > DistanceToCombat)
                {
                    //Solta o alvo
                    AimLocked = false;
                }
                break;
        }
    }

    /// <summary>
    /// Takes the first collider tagged Player within SightRadius; a later match in the same call is
    /// ignored.
    /// </summary>
    private void LookAround()
    {
        //Vetor que irá salvar a o array do encontro dos colliders na area
        Collider2D[] ColliderInArea = Physics2D.OverlapCircleAll(transform.position, SightRadius);

        //Para cada collider
        for (int x = 0; x < ColliderInArea.Length; x++)
        {
            //Se o collider for o player
            if (ColliderInArea[x].tag.Equals("Player"))
            {
                //Define o alvo
                ChaseAim = ColliderInArea[x].gameObject;
                //Marca que o player foi encontrado
                AimFound = true;
                break;
            }
        }
    }

    /// <summary>
    /// AimFound is usually already set by LookAround; the surprise roll runs only when Chase is
    /// entered without it, such as when the group forces this member into Chase.
    /// </summary>
    protected override void MyEnter()
    {
        //Define o valor da velocidade
        Enemy.CurrentSpeed = Speed;

        //Mira travada no alvo
        AimLocked = true;

        //Nesse caso, se esse personagem foi o primeiro a visualizar o Player, ou seja, caso none dos outros membros ainda não tenham encontrado o Player
        if (AimFound == false)
        {
            //Marca que este e os demais personagens do grupo encontraram o Player 
            AimFound = true;
            // With a rate of 0.3, about three in ten such entries stop to play the surprise; the
            // move is disabled here and left for the animation side to re-enable.
            if (Random.value <= GetSurprisedRate)
            {
                //Inimigo virar-se de frente para o player
                Enemy.Face(ChaseAim.transform.position);

                //Bloquear o movimento do player
                Enemy.DisableMove();

                //Animação de susto
                MyAnimator.SetTrigger("Surprises");
            }
        }
    }

    /// <summary>
    /// Moves toward the target until within DistanceToCombat, then hands the target to EnemyCombat
    /// and switches to Combat.
    /// </summary>
    protected override void MyUpdate()
    {
        //Se o aim está travado na sigh radius
        if (ChaseAim != null)
        {
            //Se a distancia entre esse inimigo e o alvo ainda for maior que a distancia para combate
            if (Vector3.Distance(ChaseAim.transform.position, transform.position) > DistanceToCombat)
            {
                //Para a orientacao de movimentacao em relacao a localizaco do player
                Enemy.OrientationComposite = (ChaseAim.transform.position - transform.position).normalized;
            }
            //Se a distancia entre esse inimigo e o alvo diminuir para menor que a distancia para combate
            else
            {
                //Sala para o estado de combate
                Enemy.SetState(EnemyStates.Combat);

                //Pega o componente de combate do inimigo
                EnemyCombat MyEnemyCombat = GetComponent<EnemyCombat>();

                //Se o inimigo é um combatente
                if (MyEnemyCombat != null)
                {
                    //Passa o alvo via gameObject
                    MyEnemyCombat.Foe = ChaseAim;
                }
            }
        }
        //Se nenhum player foi encontrado
        else
        {
            //Retorno ao Idle
            Enemy.SetState(EnemyStates.Idle);
        }
    }

    protected override void MyFixedUpdate()
    {
        // The chase pose is skipped while movement is locked, such as during the surprise
        // animation.
        if (Enemy.CanMove)
        {
            //Realiza a pose para chase
            Pose();
        }
    }

    //Metodo para chamar a animação de corrida
    private void Pose()
    {
        MyAnimator.SetBool("IsChasing", true);
    }

    protected override void MyLeave() 
    {
        //Destrava o alvo
        AimLocked = false;

        MyAnimator.SetBool("IsChasing", false);
    }

}
