using UnityEngine;

/// <summary>
/// Base for enemy states. Every state on the enemy watches EnemyControl.State; the one whose
/// MyState matches becomes active, runs Enter and then its updates, and runs Leave when State
/// changes away.
/// </summary>
public abstract class IEnemyState : MonoBehaviour
{
    //Controle se ativo estado ou nao
    public bool IsActive;

    //Determinar o estado atual
    protected EnemyStates MyState;

    //Controlar o estado
    protected EnemyControl Enemy;

    //Controle da animacao
    protected Animator MyAnimator;

    //Controle dos efeitos sonoros
    AudioManager MyAudioManager;


    //Metodo que cada estado deve se preocupar em iniciar (métodos empurrados)
    protected abstract void MyStart();

    //Verifica se a necessidade de mudar esse estado pra outro
    protected abstract void MyCheckState();

    //Inicializacao dos métodos custumizada e específica do estado
    protected abstract void MyEnter();

    //Update chamado por esse estado e está deve controlar cada comportamento
    protected abstract void MyUpdate();

    //Fixed update específico do estado
    protected abstract void MyFixedUpdate();

    //Inicializacao dos métodos custumizada e específica do estado, mas agora se entra em outro estado
    protected abstract void MyLeave();


    // Start is called before the first frame update
    private void Start()
    {
        // Needs EnemyControl and Animator on the same GameObject, and MyStart must set MyState
        // before the first Update.
        Enemy = GetComponent<EnemyControl>();
        MyAnimator = GetComponent<Animator>();

        MyAudioManager = GetComponent<AudioManager>();

        MyStart();
    }

    private void CheckState()
    {
        // Inactive states are the only ones that check for transitions, so each state only decides
        // when it should begin.
        if(!IsActive)
        {
            MyCheckState();
        }

        //Se esse estado ja for o estado ativo, ou seja, a maquina sabe que precisa trocar pra esse estado
        if (!IsActive && Enemy.State == MyState)
        {
            // Set before Enter so that a SetState call from inside MyEnter is seen as a leave on
            // the next frame.
            IsActive = true;

            Enter();
        }
        //Se o estado inimigo receber outro estado mas esse estado esta ativado, é preciso desativar esse estado
        else if (IsActive && Enemy.State != MyState)
        {
            IsActive = false;

            Leave();
        }
    }

    //Metodo para ser callado por fora e trocar de estado
    public void Enter()
    {
        MyEnter();
    }

    private void Update()
    {
        // The transition check comes first, so a state that just became active also runs its
        // MyUpdate in the same frame.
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

    public void PlayAudio(string name, bool isLooping = false)
    {
        MyAudioManager.Play(name, isLooping);
    }
}
