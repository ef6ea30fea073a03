/*
 * Keeps the player locked during the LilPhillip intro. Start locks the player at once. Each frame
 * until Finished, it relocks the player and zeroes MoveComposite. On Finished it unlocks the
 * player, sets Idle and destroys the LilPhillip object.
 */
using UnityEngine;

public class PhillipCinematics : MonoBehaviour
{
    public PlayerControl Player;
    public LilPhillip lilPhilip;
    bool Started;

    // Start is called before the first frame update
    void Start()
    {
        Player.SetState(PlayerStates.Idle);
        Player.LockMoves();
        Started = true;


    }
    // Update is called once per frame
    void Update()
    {
        if (lilPhilip != null)
        {
            if (lilPhilip.Finished)
            {
                Player.UnlockMoves();
                Player.SetState(PlayerStates.Idle);
                // From the next frame the destroyed reference compares equal to null, so this
                // whole block stops running.
                Destroy(lilPhilip.gameObject);
            }

            if( Started == true && lilPhilip.Finished == false)
            {
                Player.LockMoves();
                Player.MoveComposite = Vector3.zero;
            }
        }
        
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(Started == false)
        {
            Player.ResetAnimator();
            Player.SetState(PlayerStates.Idle);  
            Player.LockMoves();
            Started = true;
        }  
    }
}
