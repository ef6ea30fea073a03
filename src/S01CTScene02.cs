/*
 * Boss entrance cinematic: it points the camera at a target, activates the boss and plays its
 * stage jump with music and a camera shake. After 3.4 seconds it takes the boss out of cinematic
 * mode, sets it to Idle, shows its GUI and changes the camera's orthographic size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Collider2D))]
public class S01CTScene02 : CinematicScene
{
    public CameraController cam;
    public GameObject cameraTarget;
    public Character boss;
    public GameObject bossGUI;
    
    public override IEnumerator Timeline()
    {
        cam.SetTarget(cameraTarget);
        boss.gameObject.SetActive(true);
        boss.PlayAnim("JumpOnStage");
        AudioController.PlayMusic("ssf boss theme");
        cam.Shake(1f);
        
        yield return new WaitForSeconds(3.4f);
        boss.SetCinematic(false);
        boss.PlayAnim("Idle");
        bossGUI.SetActive(true);
        cam.SetOrtoSize(7f);
    }
}
