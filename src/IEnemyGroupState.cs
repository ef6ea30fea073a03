using UnityEngine;

/// <summary>
/// Base for group states, following the same pattern as IEnemyState but driven by
/// EnemyGroupControl.State.
/// </summary>
public abstract class IEnemyGroupState : MonoBehaviour
{
    //Controle se ativo estado ou nao
    public bool IsActive;

    //Determinar o estado atual
    protected EnemyGroupStates MyState;

    //Controlar o estado
    protected EnemyGroupControl EnemyGroup;

    //Metodo que cada estado deve se preocupar em iniciar (métodos empurrados)
    protected abstract void MyStart();

    //Inicializacao dos métodos custumizada e específica do estado
    protected abstract void MyEnter();

    //Verifica se a necessidade de mudar esse estado pra outro
    protected abstract void MyCheckState();

    //Update chamado por esse estado e está deve controlar cada comportamento
    protected abstract void MyUpdate();

    //Fixed update específico do estado
    protected abstract void MyFixedUpdate();

    //Inicializacao dos métodos custumizada e específica do estado, mas agora se entra em outro estado
    protected abstract void MyLeave();

    // Start is called before the first frame update
    void Start()
    {
        EnemyGroup = GetComponent<EnemyGroupControl>();

        MyStart();
    }

    //Metodo para ser callado por fora e trocar de estado
    public void Enter()
    {
        MyEnter();
    }

    private void CheckState()
    {
        // Unlike the enemy base, MyCheckState runs every frame even while this state is active.
        MyCheckState();

        //Se esse estado ja for o estado ativo, ou seja, a maquina sabe que precisa trocar pra esse estado
        if (!IsActive && EnemyGroup.State == MyState)
        {
            IsActive = true;

            Enter();
        }
        //Se o estado inimigo receber outro estado mas esse estado esta ativado, é preciso desativar esse estado
        else if (IsActive && EnemyGroup.State != MyState)
        {
            IsActive = false;

            Leave();
        }
    }

    private void Update()
    {
        CheckState();

        if (IsActive)
        {
            MyUpdate();
        }
    }

    private void FixedUpdate()
    {
        if (IsActive)
        {
            MyFixedUpdate();
        }
    }

    private void Leave()
    {
        MyLeave();
    }
}
