using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss combat: prepares and lands heavy attacks; after three of them it rests as Tired for three
/// seconds before chasing again.
/// </summary>
public class EnemySchwazernazziCombat : EnemyCombat
{
    [Header("Schwazernazzi")]
    //Variavel para dizer o ataque atual que esse estado está proximo ou dando
    public SchwazernazziAttack CurrentAttack;

    //Variavel para dano de ataque leve
    [Header("Light Attack")]
    public float LightAttackDamage = 5f;

    //Variavel de lightattacktimecounter
    public float LightAttackTimeCounter;

    //Variavel de duracao de ataque leve
    public float LightAttackDuration = 6.0f;

    //Variavel para chnage de dar heavy attack
    [Header("Heavy Attack")]
    public float HeavyAttackChance = 0.3f;

    //Variavel de hit amount que vai ser necessário para trocar o estado de ataque
    public float HitAmountTriggerHeavyAttack = 5.0f;

    //Variavel de dano de heavy attack
    public float HeavyAttackDamage = 20.0f;

    //Variavel de chance de knockdown by heavy attack
    public float KnockdownChance = 0.5f;

    //Variavel de heavy attack preparation duration
    public float HeavyAttackPrepDuration = 2.0f;

    //Variavel que determina se caiu no knockdown pra n voltar a perseguir chase depois de cair
    private bool WasKnockdown;

    //Variavel de tempo decorrido na preparacao para heavy attack
    private float HeavyAttackPrepTimeCounter;

    //Variavel para quantidade de vezes atingido
    private float HitCounterTriggerHeavyAttack;
    
    //Variavel para contabilizar quantos ataques o inimigo recebeu sem ficar cansado
    public int numeroAtaques;

    //Variavel que recebe um componente
    private SpriteRenderer spriteInimigo;

    //Método usado pelo Animator para aplicar o efeito de dano no Schwazernazzi
    public void DanoInimigo()
    {
        // Started by name, so renaming the Dano coroutine breaks this call without a compile
        // error.
        StartCoroutine("Dano");
    }

    //Coroutine que aplica o efeito de dano no Schwazernazzi
    IEnumerator Dano()
    {
        spriteInimigo.color = Color.red;
        // The red tint lasts 0.1 seconds; overlapping hits can each restore white early.
        yield return new WaitForSeconds(0.1f);
        spriteInimigo.color = Color.white;
    }

    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyStates.Combat;

        //Pega o componente do filho do Schwazernazzi que irá tomar o efeito de dano
        spriteInimigo = transform.GetChild(0).GetComponent<SpriteRenderer>();

        //Define que o número de ataques está zerado
        numeroAtaques = 0;
    }

    protected override void MyCheckState()
    {
        
    }

    /// <summary>
    /// Every entry into Combat starts a fresh heavy attack windup and clears the knockdown flag.
    /// </summary>
    protected override void MyEnter()
    {  
        //Marca que não caiu no knockdown
        WasKnockdown = false;

        //Bloquear o movimento do inimigo
        Enemy.DisableMove();

        //Inicia a sequencia de ataque ainda não definido
        StartAttack();

        //Chama a animação de combate
        MyAnimator.SetBool("OnCombat", true);
    }

    //Metodo que define o state de ataque inicial
    private void StartAttack()
    {
        //Dar o ataque inicial
        CurrentAttack = SchwazernazziAttack.HeavyAttack;

        //Começa a contar os acertos do jogador, para trocar o tipo de ataque
        HitCounterTriggerHeavyAttack = 0;

        //Reinicia a duracao de preparacao para heavy attack
        HeavyAttackPrepTimeCounter = HeavyAttackPrepDuration;

        //Entrar em pre pose de heavy attack
        MyAnimator.SetTrigger("PrepHeavyAttack");
    }

    /// <summary>
    /// Anything other than HeavyAttack or Tired, including None after a finished attack, sends the
    /// boss back to Chase.
    /// </summary>
    protected override void MyUpdate()
    {
        //Para o tipo de ataque que esse estado está proximo ou dando
        switch (CurrentAttack)
        {
            case SchwazernazziAttack.HeavyAttack:
                if (!IsAttacking)
                {
                    //Reduz o tempo para dar o heavy attack
                    HeavyAttackPrepTimeCounter -= Time.deltaTime;
                    // The windup counts only while no attack is running; with a 2.0 second prep
                    // the heavy attack starts 2 seconds after entry.
                    if (HeavyAttackPrepTimeCounter <= 0)
                    {
                        //Marca que esta atacando
                        IsAttacking = true;

                        //Chamar animacao de heavy attack porém está no script do inimigo
                        MyAnimator.SetTrigger("HeavyAttack");
                    }
                }
                break;

            case SchwazernazziAttack.Tired:
                if (!IsAttacking)
                {
                    Debug.Log("TO CANSADO, PORRA");
                }
                break;

            default:
                Enemy.SetState(EnemyStates.Chase);
                break;
        }

    }

    protected override void MyFixedUpdate()
    {
        //Realiza a pose de combate
        Pose();
    }

    private void Pose()
    {
        //Caso o inimigo possua o alvo
        if (Foe != null)
        {
        }
    }

    /// <summary>
    /// CurrentAttack is reset to None on leave; RetomarFolego sets it again, so the boss comes back
    /// ready for a heavy attack.
    /// </summary>
    protected override void MyLeave()
    {
        //Tira o ataque atual
        CurrentAttack = SchwazernazziAttack.None;

        //Parar de atacar
        IsAttacking = false;

        //Nao tem mais nenhum hit
        HitCounterTriggerHeavyAttack = 0;

        //Desbloquear o movimento do inimigo
        Enemy.EnableMove();

        //Cessar a pose de light attack
        MyAnimator.SetBool("IsLightAttack", false);

        //Cessar a pose de combate
        MyAnimator.SetBool("OnCombat", false);
    }

    //Metodo para terminar o ataque pesado e fazer a transicao de ataques
    public void FinishedHeavyAttack()
    {
        //Comeca a contar o número de ataques
        numeroAtaques++;

        //Sai do estado de ataque
        IsAttacking = false;

        //Nenhum ataque atual
        CurrentAttack = SchwazernazziAttack.None;

        //Caso o inimigo tenha atacado 3 vezes, ele ficará cansado
        if (numeroAtaques <= 2)
        {
            // numeroAtaques counts heavy attacks: after the 1st and 2nd the boss chases again, and
            // the 3rd, or the first after it that knocks nobody down, makes it Tired.
            Debug.Log("INIMIGO AINDA ATACANDO");

            //Caso não tenha caído no knockdown, o inimigo volta a perseguir. Pois se ele estiver caído, ele voltará a perseguir antes da hora
            if (!WasKnockdown)
            {
                // After a knockdown the Taunt state is already in control, so Chase is not forced
                // here.
                Enemy.SetState(EnemyStates.Chase);
           }
            
        }

        else if (!WasKnockdown)
        {
            // numeroAtaques is not reset in MyLeave, so the count carries across Combat entries
            // until RetomarFolego runs.
            Debug.Log("INIMIGO CANSADO");

            //Define o schwazernazzi como cansado
            CurrentAttack = SchwazernazziAttack.Tired;

            //Toca a animação de cansado imediatamente (sem esperar a animação "HeavyAttack" terminar)
            MyAnimator.Play("Tired");

            //Inicia o contador de tempo para retornar do cansaço
            Invoke("RetomarFolego", 3.0f);  
        }
    }

    //Método usado para retomar o estado de folego do inimigo
    public void RetomarFolego()
    {
        // Called by Invoke three seconds after tiring; it resets the count and goes back to the
        // chase.
        Debug.Log("Voltando ao ataque e perseguição");

        //Zera e variavél de contagem de golpes
        numeroAtaques = 0;

        //Inicia a animação para perseguir o jogador
        MyAnimator.SetBool("IsChasing", true);

        //Chama o ataque heavyAttack
        CurrentAttack = SchwazernazziAttack.HeavyAttack;

        //O inimigo volta a perseguir
        Enemy.SetState(EnemyStates.Chase);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        //Detecção de dano no player
        //Caso o inimigo esteja atacando e atinja o player
        if (IsAttacking && collision.tag.Equals("Player"))
        {
            //Pega o componente do objeto colidido
            PlayerControl MyPlayerControl = collision.GetComponent<PlayerControl>();

            //Caso o player possa receber dano
            if (MyPlayerControl.IsHittable)
            {
                //Se o alto do gameObject inimigo está na mesma faixa Y do player
                if (Mathf.Abs(collision.transform.position.y - transform.position.y) <= 0.5f)
                {

                    // LightAttack does damage here, but the code only ever sets HeavyAttack, Tired
                    // or None.
                    switch (CurrentAttack)
                    {
                        
                        case SchwazernazziAttack.LightAttack:
                            collision.GetComponent<PlayerHealth>().Damage(LightAttackDamage);
                            break;

                        // Each heavy hit rolls KnockdownChance; at 0.5 about half the hits knock
                        // the player down and switch the boss to Taunt.
                        case SchwazernazziAttack.HeavyAttack:
                            //Da dano no player como alto dano
                            collision.GetComponent<PlayerHealth>().Damage(HeavyAttackDamage);

                            //Caso partes de chance afetada pela probabilidade de ser derrubado
                            if (Random.value < KnockdownChance)
                            {
                                //Pega o componente de knockdown do player
                                PlayerKnockdown MyPlayerKnockdown = collision.GetComponent<PlayerKnockdown>();

                                //Se esse objeto existe
                                if (MyPlayerKnockdown != null)
                                {
                                    //Marca o state de foi knockdow pra essa script do inimigo
                                    WasKnockdown = true;

                                    //Executa o metodo de knockdown passando de qual lado o player foi atingido, é dai que vem base.position
                                    MyPlayerKnockdown.Knockdown(transform.position);
                                }

                                //Troca o estado para Taunt
                                Enemy.SetState(EnemyStates.Taunt);
                            }
                            break;
                    }
                    //Spawns hit effect
                    Instantiate(HitEffect, collision.bounds.center, Quaternion.identity);
                }
            }
        }

        //Detectar se o ataque do player de fato atinge o inimigo
        if (Enemy.IsHittable && collision.tag.Contains("PlayerAttack"))
        {
            // Coroutine para aplicar efeito de dano no schWazernazzi
            StartCoroutine("Dano");

            //Se a distancia em Y entre os personagens for curto
            if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f)
            {
                //Pega o combate
                PlayerCombat MyPlayerCombat = collision.transform.parent.GetComponent<PlayerCombat>();

                //Se o player estiver atacando
                if (MyPlayerCombat.MyAttack != AttackStates.None)
                {
                    //Inicia com o valor zero que não será contado na troca de pose de hit
                    int TriggerAnimationHitType = 0;

                    //Se o inimigo não está sendo atacado
                    if (!IsActive)
                    {
                        //Se o ataque atual não for heavy que n pode ser acumulado com normal attack hit
                        if (CurrentAttack != SchwazernazziAttack.HeavyAttack)
                        {
                            // The hit type is picked only when the state is not active and the
                            // boss is not in a heavy attack; otherwise it stays 0.
                            switch (MyPlayerCombat.MyAttack)
                            {
                                case AttackStates.Air: //Hit alto no combate aéreo
                                    //Muda o hit type que é usado na transição no animator
                                    TriggerAnimationHitType = 1;
                                    break;

                                case AttackStates.Speed: //Hit alto no combate com dash
                                    //Muda o hit type que é usado na transição no animator
                                    TriggerAnimationHitType = 1;
                                    break;

                                default: //Hit baixo no combate normal
                                    //Muda o hit type que é usado na transição no animator
                                    TriggerAnimationHitType = 0;
                                    break;
                            }
                        }

                        //Número de hits recebidos acumulados
                        HitCounterTriggerHeavyAttack++;

                        //Virar-se de frente para o inimigo
                        Enemy.Face(collision.transform.parent.position);

                        //Muda a pose de hit pela mudança na condição dos estados
                        MyAnimator.SetInteger("HitType", TriggerAnimationHitType);
                    }
                }          
            }
        }
    }
}
