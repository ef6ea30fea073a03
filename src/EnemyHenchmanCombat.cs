using UnityEngine;

/// <summary>
/// Henchman melee: stands in place and punches while the target stays in reach, sometimes chaining
/// a combo, and returns to Chase when the target leaves.
/// </summary>
public class EnemyHenchmanCombat : EnemyCombat
{
    [Header("Henchman Attack")]
    //Taxa de chance de dar um golpe combinado
    public float ComboRatio = 0.25f;

    //Variavel para comecar o ataque de alta forca
    public bool IsHeavyPunch;

    //Variavel para dar ataque combinado
    public bool IsAttackCombo;

    //Variavel de dano do inimigo
    public float PunchDamage = 5.0f;

    //Metodo para iniciar as variaveis desse estado
    protected override void MyStart()
    {
        //Inicia o estado inerente desse objeto
        MyState = EnemyStates.Combat;
    }

    protected override void MyCheckState()
    {

    }

    protected override void MyEnter()
    {
        //Bloquear o movimento do inimigo
        Enemy.DisableMove();

        // Both flags are cleared on entry so a leave request from the previous fight does not end
        // this one at once.
        CeaseAttacking = false;

        LeaveState = false;

        //Chama a animação de combate
        MyAnimator.SetBool("OnCombat", true);
    }

    protected override void MyUpdate()
    {
        //Reseta a orientação do inimigo
        Enemy.OrientationComposite = Vector3.zero;

        //Caso haja um alvo de combate
        if (Foe != null)
        {
            //Caso o player esteja afastado do henchman verticalmente
            if (Mathf.Abs(Foe.transform.position.x - transform.position.x) >= DistanceToCombat  ||  Mathf.Abs(Foe.transform.position.y - transform.position.y) > 0.25f)
            {
                //Cessar os ataques
                CeaseAttacking = true;

                //Sair do estado de combate
                LeaveState = true;
            }
        }
        //Caso o player tenha se movido para longe do combate
        else
        {
            //Sair do estado de combate
            LeaveState = true;
        }

    }

    /// <summary>
    /// The state changes only once the current swing has finished, so an attack animation is never
    /// cut off.
    /// </summary>
    protected override void MyFixedUpdate()
    {
        //Realiza a pose de combate
        Pose();

        //Caso deva sair do estado de combate
        if (!IsAttacking && LeaveState)
        {
            //Estado de perseguição
            Enemy.SetState(EnemyStates.Chase);
        }
    }

    /// <summary>
    /// Each call can start a new swing. The trigger is set whenever no attack is marked, and
    /// IsAttacking is set by code outside this class.
    /// </summary>
    private void Pose()
    {
        //Caso não esteja atacando
        if (!IsAttacking && !CeaseAttacking && !LeaveState)
        {
            //Entrar em pose de ataque
            MyAnimator.SetTrigger("Attack");

            //Algoritmo randomico que determiana a necessidade de realizar um combo ou nao
            IsAttackCombo = Random.value < ComboRatio;

            //Caso deva dar o combo de soco
            if (IsAttackCombo)
            {
                //Entra em pose para o combo
                MyAnimator.SetTrigger("Combo");
            }

            //Caso o inimigo possua o alvo
            if (Foe != null)
            {
                //Se vira para o jogador
                Enemy.Face(Foe.transform.position);
            }
        }
    }

    /// <summary>
    /// Clears IsAttacking so the next Enter does not start out believing a swing is running.
    /// </summary>
    protected override void MyLeave()
    {
        //Parar de atacar
        IsAttacking = false;

        //Desbloquear o movimento do inimigo
        Enemy.EnableMove();

        //Cessar a pose de combate
        MyAnimator.SetBool("OnCombat", false);
    }

    //Metodo para sinalizar que o inimigo deve dar um ataque de alta força
    public void GiveHeavyPunch()
    {
        //Sinaliza que o inimigo deve fazer um ataque de alta força
        IsHeavyPunch = true;
    }

    //Metodo para cessar ou nao o ataque, caso o player esteja ao alcance do inimigo ou nao
    public void CheckAttackFinish()
    {
        //Caso nao seja um soco em combo
        if (!IsAttackCombo)
        {
            //Cease the attack
            IsAttacking = false;
        }

        //Caso Foe seja null ou o inimigo nao esteja ao alcance do alvo
        if (CeaseAttacking)
        {
            //Sair do estado de combate
            LeaveState = true;
        }
    }

    //Metodo para terminar o combo dos golpes
    public void FinishCombo()
    {
        //Nao parar de atacar
        IsAttacking = false;

        //Tirar a sinalizacao de ataque de alta outsanding demage
        IsHeavyPunch = false;

        //Nao devee dar um socao composto
        IsAttackCombo = false;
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
                //Caso o alto do gameObject inimigo está na mesma faixa Y do player
                if (Mathf.Abs(collision.transform.position.y - transform.position.y) <= 0.5f)
                {
                    //Pega o componente PlayerCombat
                    PlayerCombat MyPlayerCombat = collision.gameObject.GetComponent<PlayerCombat>();

                    // IsHeavyPunch is set by GiveHeavyPunch and cleared only by FinishCombo.
                    if (IsHeavyPunch)
                    {
                        //Da dano no player como alto dano
                        MyPlayerCombat.HeavyHit(PunchDamage);
                    }
                    else
                    {
                        //Da dano no player como comum
                        MyPlayerCombat.ReceiveHit(PunchDamage);
                    }

                    //Spawns hit effect
                    Instantiate(HitEffect, collision.bounds.center, Quaternion.identity);
                }
            }
        }

        //Detectar se o ataque do player de fato atinge o inimigo
        if (Enemy.IsHittable && collision.tag.Contains("PlayerAttack"))
        {
            //Se a distancia em Y entre os personagens for curto
            if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f)
            {
                //Nao atacar mais
                IsAttacking = false;

                //Virar-se de frente para o inimigo
                Enemy.Face(collision.transform.parent.position);

                //Impedir que o inimigo se mova
                Enemy.DisableMove();

                //Chama a animacao de levar dano
                MyAnimator.SetTrigger("WasHit");
            }
        }
    }
}
