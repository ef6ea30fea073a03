using UnityEngine;

/// <summary>
/// Group combat state: once any member spots the player, keeps at most CombatGroupSize members
/// fighting and sends idle members in to replace those who drop out.
/// </summary>
public class EnemyGroupCombat : IEnemyGroupState
{
    //Alvo de combate
    public GameObject CombatAim;

    //Tamanho do grupo de inimigos em combate
    public int CombatGroupSize = 2;

    protected override void MyStart()
    {
        MyState = EnemyGroupStates.Combat;
    }

    /// <summary>
    /// The first child whose AimFound is set supplies the group target; every child must have
    /// EnemyChaseInGroup or this throws.
    /// </summary>
    protected override void MyCheckState()
    {
        //Switch no estado do grupo
        switch (EnemyGroup.State)
        {
            //Se o estado é idle, o grupo pode ser levado ao combate
            case EnemyGroupStates.Idle:
                //Para cada inimigo do grupo, ou seja, dos filhos da malha enquanto o alvo não estiver sido encontrado
                foreach (Transform child in transform)
                {
                    //Pegar o controlador de chase individual de cada inimigo desse grupo
                    EnemyChaseInGroup GroupChaseControl = child.GetComponent<EnemyChaseInGroup>();
                    //Caso o alvo for encontrado
                    if (GroupChaseControl.AimFound)
                    {
                        //Pegar o gameObject do alvo
                        CombatAim = GroupChaseControl.ChaseAim;

                        //Troca de estado para combate de todo o grupo
                        EnemyGroup.SetState(EnemyGroupStates.Combat);

                        //Pausa o checking
                        break;
                    }
                }
                break;
        }
    }

    protected override void MyEnter()
    {
      
    }

    protected override void MyUpdate()
    {
        //O tamanho do grupo de combate, se for maior que o número de membros no grupo, os atacantes são iguais ao tamanho do combatentes
        int GroupSize = transform.childCount >= CombatGroupSize ? CombatGroupSize : transform.childCount;

        //Contador de quantos combatentes estão correndo ou lutando
        int GroupCounter = 0;

        //Se os combatentes já estão ativos ou se eles precisar ser colocados em repouso
        bool GroupFoundCounter = false;

        //Para cada inimigo do grupo, ou seja, dos filhos da malha enquanto o alvo não estiver sido encontrado
        foreach (Transform child in transform)
        {
            //Pegar o controlador de cada inimigo do grupo
            EnemyControl EnemyChildControl = child.GetComponent<EnemyControl>();

            //Se o inimigo é um combatente, ou seja, se ele estiver com estado de chase ou combate
            if (EnemyChildControl.State == EnemyStates.Chase || EnemyChildControl.State == EnemyStates.RunChase || EnemyChildControl.State == EnemyStates.Combat || EnemyChildControl.State == EnemyStates.RunAttack || EnemyChildControl.State == EnemyStates.Knockdown)
            {
                //Se o número máximo de atacantes não foi alcançado
                if (!GroupFoundCounter)
                {
                    // Members past the cap are sent back to Idle in child order, so earlier
                    // children keep priority.
                    GroupCounter++;
                }
                //Se o número máximo de atacantes foi alcançado
                else
                {
                    // A member already counted is never demoted; only the ones found after the cap
                    // is reached are.
                    EnemyChildControl.SetState(EnemyStates.Idle);
                }
            }
            //Se o número máximo de atacantes foi alcançado
            if (!GroupFoundCounter && GroupCounter >= GroupSize)
            {
                //Marca que o número máximo de atacantes foi alcançado
                GroupFoundCounter = true;
            }

        }

        //Se o número de atacantes no momento for menor que o número limite estabelecido
        if(GroupCounter < GroupSize)
        {
            //Vagas restantes no grupo de combate
            int PlacesLeft = GroupSize - GroupCounter;

            //Para cada inimigo do grupo, ou seja, dos filhos da malha enquanto o alvo não estiver sido encontrado
            foreach (Transform child in transform)
            {
                //Pegar o controlador de cada inimigo do grupo
                EnemyControl EnemyChildControl = child.GetComponent<EnemyControl>();

                //Se o inimigo não é um combatente, ou seja, se ele for idle, walking ou tomar dano
                if (EnemyChildControl.State != EnemyStates.Chase && EnemyChildControl.State != EnemyStates.RunChase && EnemyChildControl.State != EnemyStates.Combat && EnemyChildControl.State != EnemyStates.RunAttack && EnemyChildControl.State != EnemyStates.Knockdown && EnemyChildControl.State != EnemyStates.Death)
                {
                    //Passa o inimigo um estado para de caso, para perseguir o objeto
                    EnemyChildControl.SetState(EnemyStates.Chase);

                    //Se ele possuir o componente de perseguição do inimigo
                    if (child.GetComponent<EnemyChaseInGroup>() != null)
                    {
                        //Segue em direção ao objeto de combate 
                        child.GetComponent<EnemyChaseInGroup>().ChaseAim = CombatAim;
                    }
                    //Se ele possuir o componente de perseguição
                    else if (child.GetComponent<EnemyChase>() != null)
                    {
                        //Segue em direção ao objeto de combate 
                        child.GetComponent<EnemyChase>().ChaseAim = CombatAim;
                    }

                    //Diminui o número de vagas restantes
                    PlacesLeft--;
                }

                //Se não restam vagas
                if (PlacesLeft <= 0)
                {
                    //Break nesse loop
                    break;
                }
            }
        }
    }

    protected override void MyFixedUpdate()
    {
        
    }

    protected override void MyLeave()
    {
        
    }
}
