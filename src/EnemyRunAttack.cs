using UnityEngine;

/// <summary>
/// Run attack state: while the enemy is in RunChase it may, once per run, roll a chance to jump
/// into a running attack against the current chase target.
/// </summary>
public class EnemyRunAttack : IEnemyState
{
    //Variavel para espawnar a fumaça
    public GameObject HitEffectPrefab;

    //Para acessar o objeto de perseguição
    private GameObject ChaseAim;

    //Animacao
    private Animator AttackAnimator;

    //Para checar se a solicitacao de troca de estado foi feita
    private bool ChanceChecked;

    //Variavel da chance de se atacar na corrida
    public float Chance = 0.2f;

    //Variavel da dostancia de ataque
    public float DistanceToAttack = 1.5f;
    public float Damage = 15f;
    
    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyStates.RunAttack;

        //Pega o componente de animacao do filho do Enemy
        AttackAnimator = transform.GetChild(1).GetComponent<Animator>();
    }

    /// <summary>
    /// Runs only while this state is inactive, so it watches the other states and decides when to
    /// take over.
    /// </summary>
    protected override void MyCheckState()
    {
        //Switch para o estado atual do inimigo
        switch (Enemy.State)
        {
            // Returning to Chase re-arms the roll, so each new RunChase gets exactly one chance to
            // attack.
            case EnemyStates.Chase:
                ChanceChecked = false;
                break;
            // With Chance 0.2, about one run in five turns into a run attack; the flag below stops
            // the roll from repeating every frame.
            case EnemyStates.RunChase:
                //Se o estado de chance ainda não foi checado
                if (!ChanceChecked)
                {
                    //Se a chance do valor aleatorio entre 0 e 1 for menor que a sorte
                    if (Random.value <= Chance)
                    {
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

                        //Se a perseguicao encontrou o alvo
                        if (ChaseAim != null)
                        {
                            //Sala e pula para o estado de ataque
                            Enemy.SetState(EnemyStates.RunAttack);
                        }
                    }

                    //Marca o checador, para não loopar repetidamente
                    ChanceChecked = true;
                }

                break;
        }
    }

    protected override void MyEnter() { }

    /// <summary>
    /// ChaseAim is set only in MyCheckState before this state is entered, so it must still exist
    /// here; a destroyed target would throw.
    /// </summary>
    protected override void MyUpdate()
    {
        //Para a orientacao de movimentacao em relacao a localizaco do player
        Enemy.OrientationComposite = (ChaseAim.transform.position - transform.position).normalized;
        
        //Verifica se a distancia do player for menor que o necessario para atacar
        if (Vector3.Distance(ChaseAim.transform.position, transform.position) < DistanceToAttack)
        {
            //Ativa a animacao do ataque
            MyAnimator.SetTrigger("Attack");
        }
    }

    /// <summary>
    /// IsChasing and IsRunning are both kept true so the animator stays in the run pose during the
    /// attack.
    /// </summary>
    protected override void MyFixedUpdate()
    {
        //Pos do tipo corrida
        MyAnimator.SetBool("IsChasing", true);
        MyAnimator.SetBool("IsRunning", true);
    }

    //Funcao pra terminar o ataque enquanto corre
    public void FinishedRunAttack()
    {
        // Meant to be called from an animation event at the end of the attack clip; the enemy then
        // drops back to the normal chase.
        Enemy.SetState(EnemyStates.Chase);
    }

    protected override void MyLeave()
    {
        // IsChasing is left set because the next state is normally Chase, which uses the same
        // flag.
        MyAnimator.SetBool("IsRunning", false);
    }


    /// <summary>
    /// Damage is applied only while this state is active, and only when the player is within 0.5
    /// units vertically, which stands in for the same depth lane.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Se o estado ainda esta ativo
        if (IsActive)
        {
            //Se a colisão encontrou o player
            if (collision.tag.Equals("Player"))
            {
                // Assumes every collider tagged Player also carries PlayerControl and
                // PlayerCombat.
                PlayerControl MyPlayerControl = collision.GetComponent<PlayerControl>();
                //Se o player pode ser atingido
                if (MyPlayerControl.IsHittable)
                {
                    //Se o alto do gameObject estiver na mesma faixa, 0.5f, em y do player
                    if (Mathf.Abs(collision.transform.position.y - transform.position.y) <= 0.5f)
                    {
                        //Pega o componente PlayerCombat
                        PlayerCombat MyPlayerCombat = collision.gameObject.GetComponent<PlayerCombat>();

                        //Da dano no player
                        MyPlayerCombat.ReceiveHit(Damage);

                        //Spawna  a fumacinha
                        Instantiate(HitEffectPrefab, collision.bounds.center, Quaternion.identity);
                    }
                }
            }
        }
    }
}
