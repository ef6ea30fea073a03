using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

/// <summary>
/// Serializable pair so clips can be named in the inspector.
/// </summary>
[System.Serializable]
public struct AudioClipDictionaryEntry
{
    public string Name;
    public AudioClip Audio;
}

/// <summary>
/// Uma Singleton que toca sons na cena.
/// </summary>
public class AudioManager : MonoBehaviour
{   
    /// <summary>
    /// Todos os sons separados em AssetBundle (Normalmente não é utilizado)
    /// </summary>
    public List<AudioClipDictionaryEntry> AudioClips;
    private Dictionary<string, AudioClip> ClipDictionary;
    private AudioSource MyAudioSource;

    // Use this for initialization
    void Start()
    {
        MyAudioSource = GetComponent<AudioSource>();
        ClipDictionary = new Dictionary<string, AudioClip>();

        foreach(AudioClipDictionaryEntry clipEntry in AudioClips)
        {
            // Dictionary.Add throws on a repeated name, so every entry in AudioClips needs a
            // distinct Name.
            ClipDictionary.Add(clipEntry.Name, clipEntry.Audio);
        } 
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// -Toca sons diegéticos ou não.<br />
    /// -É A MÉTODA PRINCIPAL!
    /// </summary>
    public void Play(string name, bool isLooping)
    {
        // An unknown name is ignored without a sound or an error.
        if (ClipDictionary.ContainsKey(name))
        {
            // Uses a single source, so a new call cuts off whatever clip is playing.
            MyAudioSource.clip = ClipDictionary[name];
            MyAudioSource.loop = isLooping;
            MyAudioSource.Play();
        }
    }
}
