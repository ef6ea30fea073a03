// Stand-in for the audio toolkit behind AudioController: sounds and music are asked for by ID. It
// plays nothing; it keeps the music that plays now, so GetCurrentMusic answers as the toolkit would.
using UnityEngine;

public class AudioObject
{
    public string audioID;
}

public static class AudioController
{
    static AudioObject music;

    public static void Play(string audioID) { }

    public static void PlayMusic(string audioID) => music = new AudioObject { audioID = audioID };

    /// <summary>The music playing now, or null.</summary>
    public static AudioObject GetCurrentMusic() => music;

    public static void StopMusic(float fadeOut) => music = null;
}
