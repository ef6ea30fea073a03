/*
 * Title-screen cinematic: starts the background music and waits for Return, then plays a confirm
 * sound and fades to nextScene one second later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CTTitleScreen : CinematicScene
{
    public string bgMusic;
    public string pressEnterSFX;
    public string nextScene;

    public override IEnumerator Timeline()
    {
        AudioController.PlayMusic( bgMusic );
        yield return new WaitUntil(() => Input.GetKeyDown(KeyCode.Return));
        AudioController.Play( pressEnterSFX );
        // WaitForSeconds uses scaled time, so this wait does not end while Time.timeScale is 0.
        yield return new WaitForSeconds(1);
        MonoSingleton<SceneController>.instance.FadeToScene( nextScene );
    }
}
