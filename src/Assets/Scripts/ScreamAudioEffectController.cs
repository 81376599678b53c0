using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scream effect controller, to play this sound in defined intervals.
/// </summary>
public class ScreamAudioEffectController : MonoBehaviour {

    // Scream audio effect.
    [SerializeField] private AudioClip screamAudio;
    // Audio source, to play scream effect.
    [SerializeField] private AudioSource audioSource;
    // Scream interval.
    [SerializeField] private float screamInterval = 45f;
    // Lower scream volume, to make audio feel like its approaching.
    [SerializeField] private float lowerVolume = 0.25f;
    // Higher scream volume, once its approached near.
    [SerializeField] private float higherVolume = 0.75f;
    
    /// <summary>
    /// Init timeout, based on when to invoke scream effect.
    /// </summary>
    private void Start()
    {
        // The first scream comes after one full interval, not at start, and repeats in scaled
        // time.
        InvokeRepeating(nameof(ScreamEffect), screamInterval, screamInterval);
        // Set up audio volume to trick user with effect.
        audioSource.volume = higherVolume;
    }

    /// <summary>
    /// Process scream effect, by changing volume and playing audio effect.
    /// </summary>
    private void ScreamEffect()
    {
        // Alternates volumes; since Start set the higher one, the sequence is 0.25, 0.75, 0.25 by
        // default. Equal settings keep the volume constant.
        audioSource.volume = Mathf.Abs(audioSource.volume - lowerVolume) < Mathf.Epsilon ? higherVolume : lowerVolume;
        audioSource.PlayOneShot(screamAudio);
    }

    /// <summary>
    /// On destroy, make sure all invoke calls are cleaned.
    /// </summary>
    private void OnDestroy()
    {
        CancelInvoke();
    }
}
