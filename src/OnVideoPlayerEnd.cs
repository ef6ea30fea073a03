using UnityEngine;
using UnityEngine.Video;


/// <summary>
/// Fires when the video is prepared but not playing, which also covers a paused video and a
/// prepared one that has not started yet.
/// </summary>
public class OnVideoPlayerEnd : ActionTrigger
{
    /*
     * Determina o objeto vieo que vai ser monitorado
     */
    public VideoPlayer videoPlayer;
   
    void Update() {
        
        if ( videoPlayer.isPrepared && !videoPlayer.isPlaying ) {
            DoAction();
        }
    }
}
