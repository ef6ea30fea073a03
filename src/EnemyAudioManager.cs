/*
 * Plays an enemy's audio clip chosen by state: each clip's name is collected into a parallel name
 * list, and the state's enum name is matched against that list to pick the clip at the same index,
 * which is then played with the given loop setting.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAudioManager : MonoBehaviour
{
    
    public AudioSource AudioSource;

    public List<AudioClip> charClips = new List<AudioClip>(); 
    public List<string> charClipsNames = new List<string>();

    private void Awake()
    {
        foreach (AudioClip clip in charClips)
        {
            charClipsNames.Add(clip.name);
        }
    }

    void Start()
    {
        AudioSource = GetComponent<AudioSource>();

        foreach (AudioClip clip in charClips)
        {
            charClipsNames.Add( clip.name);
        }
    }
    
    void Update()
    {
        
    }

    public void AudioEnemy(EnemyStates state, bool loop)
    {
        // A state with no clip of the same name plays nothing, and IndexOf picks the first
        // matching name.
        if (charClipsNames.Contains(state.ToString()))
        {
            int index = charClipsNames.IndexOf(state.ToString());
            this.AudioSource.clip = charClips[index];
            AudioSource.loop = loop;
            this.AudioSource.Play();
        }
    }
}
