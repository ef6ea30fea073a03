/*
 * Runs a one-time crane encounter. When the Player first enters the trigger, it turns the trigger
 * off, plays the crane start animation, shows the crane UI and freezes the player. While Started
 * is set, Update relocks moves and zeroes MoveComposite every frame. Finished releases the player,
 * and ZerarVidaUI drains the life bar before hiding the UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Panda;
public class CraneNazi : MonoBehaviour
{
    //GAME OBJECTS
    public PlayerControl Player;
    public GameObject craneUI;
    public Image craneLife;
    public BoxCollider2D triggerCollider;
    //VARIAVEIS
    bool Started;
    bool finished;
    IEnumerator ZerarLife()
    {
        // The loop runs 11 times, for i from 0 to 10, at 0.1 seconds each. A full bar reaches 0
        // after the tenth step.
        for (int i = 0; i <= 10; i++)
        {
            craneLife.fillAmount -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        craneUI.SetActive(false);
    }
    void Start()
    {
        finished = false;
    }
    void Update()
    {
        if (Started)
        {
            Player.LockMoves();
            Player.MoveComposite = Vector3.zero;
        }
    }
    void ZerarVidaUI()
    {
        StartCoroutine("ZerarLife");
    }
    void Finished()
    {
        Player.UnlockMoves();
		Player.SetState(PlayerStates.Idle);
        Started = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!Started && collision.gameObject.tag == "Player" && !finished)
        {
            triggerCollider.enabled = false;  
            gameObject.GetComponent<Animator>().Play("CraneNazi_ligando");
            craneUI.SetActive(true);
            Player.ResetAnimator();
		    Player.SetState(PlayerStates.Idle);
            Player.LockMoves();
            // finished stays true after Finished clears Started, so the encounter cannot start
            // again.
            finished = true;
            Started = true;
        }
    }
}
