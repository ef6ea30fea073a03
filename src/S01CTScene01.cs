/*
 * Cinematic timeline on an object that requires an OnTriggerEnterEvent: it starts the level music
 * by name, opens the door and ends after one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(OnTriggerEnterEvent))]
public class S01CTScene01 : CinematicScene
{
    public DoorController door;
    public CameraController cam;
    
    public override IEnumerator Timeline()
    {
        AudioController.PlayMusic("171020_SSF GL01Main");
        door.Open();
        yield return 0;
    }
}
