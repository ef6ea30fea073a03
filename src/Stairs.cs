/*
 * Turns the player's horizontal input into diagonal movement while the player is on the stairs by
 * writing TranslateComposite each physics step. It also records the player's position in
 * PlayerPrefs on each entry.
 */
using UnityEngine;

public class Stairs : MonoBehaviour
{
    PlayerControl Player;

    bool PlayerIsWalkingOver;

    public Vector3 PositiveDirection = new Vector3(1, 1);

    // Use this for initialization
    void Start()
    {

    }

    private void FixedUpdate()
    {
        if (PlayerIsWalkingOver)
        {
            if (Player.MoveComposite.x != 0)
            {
                // Moving left with the default (1, 1) gives (-1, -1), so left descends and right
                // climbs.
                Player.TranslateComposite = Mathf.Sign(Player.MoveComposite.x) * PositiveDirection;
            }
            else
            {
                Player.TranslateComposite = Vector3.zero;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            Player = collision.GetComponent<PlayerControl>();
            // Walking mode starts only if the entering collider's bounds contain the player's
            // pivot.
            if (collision.bounds.Contains(Player.transform.position))
            {
                PlayerIsWalkingOver = true;
            }

            PlayerPrefs.SetFloat("LastPlayerStairsX", Player.transform.position.x);
            PlayerPrefs.SetFloat("LastPlayerStairsY", Player.transform.position.y);

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            PlayerIsWalkingOver = false;
            Player.TranslateComposite = Vector3.zero;
        }
    }
}
