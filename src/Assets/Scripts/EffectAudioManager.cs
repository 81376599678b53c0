using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper class for connecting audio files and types.
/// </summary>
[Serializable]
public class AudioEffectRecord
{
    public AudioType type;
    public AudioClip clip;
}

/// <summary>
/// Effect Audio Manager Class.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class EffectAudioManager : MonoBehaviour {

    // List of audio files for effects.
    [SerializeField] private AudioEffectRecord[] audioEffectRecords;
    // List of effects audio sources.
    [SerializeField] private List<AudioSource> audioSources;
    // Dictionary from file records, to provide easy access based on AudioType.
    private Dictionary<AudioType, AudioClip> audioRecordsDict = new Dictionary<AudioType, AudioClip>();

    /// <summary>
    /// Initializing data from defined records.
    /// </summary>
    private void Start()
    {
        // Built once at Start, so until then PlayOneShot finds nothing and only logs a warning. A
        // duplicate type keeps its first clip and logs an error rather than throwing.
        foreach (AudioEffectRecord record in audioEffectRecords)
        {
            if (audioRecordsDict.ContainsKey(record.type)) {
                Debug.LogError("Adding same type of audio effect twice!");
            } else {
                audioRecordsDict.Add(record.type, record.clip);
            }
        }
    }
    
    /// <summary>
    /// Fire one shot of for defined type. Audio source must be simple (non-ignorelisteners or loop settings).
    /// </summary>
    /// <param name="type">Type of audio.</param>
    public void PlayOneShot(AudioType type) {
        if (audioRecordsDict.TryGetValue(type, out var audio)) {
            // Only the first idle source is used. If every source is busy the shot is dropped, so
            // the list size caps how many effects overlap.
            foreach (AudioSource audioSource in audioSources) {
                if (!audioSource.isPlaying) {
                    audioSource.PlayOneShot(audio);
                    return;
                }
            }
        } else {
            Debug.LogWarning("Audio type not found: " + type);
        }
    }
}
