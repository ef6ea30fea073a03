/*
 * Scripts an intro. The player is frozen at Start, and the taunt trigger fires after one second.
 * After IniciarCorrida, the object moves right at 4 units per second, optionally enables Nazi, and
 * sets Finished 1.5 seconds later. PhillipCinematics polls Finished to release the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LilPhillip : MonoBehaviour
{
    public PlayerControl Player;
    public bool Finished, run, Started;
    public string animacaoProvocacao;
    public bool portalNazi;
    public GameObject Nazi;
    // Start is called before the first frame update
    void Start()
    {
        Player.SetState(PlayerStates.Idle);
        Player.LockMoves();
        Started = true;
        Finished = false;

        Invoke("IniciarProvocacao", 1f);
    }

    public void IniciarProvocacao()
    {
        // animacaoProvocacao must match the name of a trigger parameter on this object's Animator.
        gameObject.GetComponent<Animator>().SetTrigger(animacaoProvocacao);
    }

    public void IniciarCorrida()
    {
        run = true;
        if (portalNazi)
        {
            Nazi.gameObject.SetActive(true);
        }
        Invoke("ReativarPlayer", 1.5f);
    }

    public void ReativarPlayer()
    {
        Finished = true;
    }

    public void Run()
    {
        if (run)
        {
            // Multiplying by deltaTime keeps the speed at 4 units per second whatever the frame
            // rate.
            transform.position += Vector3.right * 4f * Time.deltaTime;
        }
    }

    // Update is called once per frame
    void Update()
    { 
        Run();
    }
}
