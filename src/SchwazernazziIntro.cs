/*
 * Runs the boss intro. The first trigger entry resets and freezes the player and starts the
 * spawner's animation. Update keeps the player frozen until the spawner reports Finished, then
 * unlocks the player and destroys the spawner.
 */
using UnityEngine;

public class SchwazernazziIntro : MonoBehaviour
{
    public EnemySchwazernazziSpawner SchwazernazziSpawner;
    public PlayerControl Player;

    private bool Started;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(SchwazernazziSpawner != null && SchwazernazziSpawner.Finished)
        {
            Player.UnlockMoves();
            Player.SetState(PlayerStates.Idle);
            Destroy(SchwazernazziSpawner.gameObject);
        }

        if(Started && !SchwazernazziSpawner.Finished)
        {
            Player.LockMoves();
            // Zeroing MoveComposite every frame cancels any movement already stored.
            Player.MoveComposite = Vector3.zero;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!Started)
        {
            Player.ResetAnimator();
            Player.SetState(PlayerStates.Idle);
            Player.LockMoves();
            SchwazernazziSpawner.StartAnimation();

            Started = true;
        }
    }
}
