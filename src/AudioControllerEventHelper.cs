/*
 * Thin forwarding layer over the AudioController statics, so scene objects and UI events can play
 * music, play a sound or stop music by audio ID.
 */
using UnityEngine;

public class AudioControllerEventHelper : MonoBehaviour
{
    public void PlayMusic( string audioID )
    {
        // PlayMusic is called only when nothing is playing or the requested ID differs from the
        // current one, so the same track is never restarted.
        if ( AudioController.GetCurrentMusic() == null )
            AudioController.PlayMusic( audioID );
        else if ( audioID != AudioController.GetCurrentMusic().audioID )
            AudioController.PlayMusic( audioID );
    }

    public void Play( string audioID )
    {
        AudioController.Play( audioID );
    }

    public void StopMusic()
    {
        AudioController.StopMusic( 1f );
    }
}
