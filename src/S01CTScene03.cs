/*
 * Victory cinematic: plays the player's victory animation, waits two seconds, then fades to the
 * scene named Final.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(OnTriggerEnterEvent))]
public class S01CTScene03 : CinematicScene
{
    public PlayerControl player;
    
    public override IEnumerator Timeline()
    {
        player.GetComponent<Animator>().Play("victory");
        yield return new WaitForSeconds(2f);
        SceneController.instance.FadeToScene("Final");
    }
}
