/*
 * Plays the title theme on loop or michaelsTheme once through the required AudioSource, and turns
 * menu volume steps into AudioSource volume.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    public AudioClip titleTheme;
    public AudioClip michaelsTheme;
    private AudioSource audioSource;

    public float musicLevel = 100f;
    public float soundFxLevel = 100f;

    void Awake()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        // AudioSource volume runs from 0 to 1, so the level is scaled as in OnVolumeAdjusted.
        audioSource.volume = musicLevel / 100;
    }

    public void PlayTitleTheme()
    {
        audioSource.Stop();

        audioSource.clip = titleTheme;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void PlayMichaelsTheme()
    {
        audioSource.Stop();

        audioSource.clip = michaelsTheme;
        audioSource.loop = false;
        audioSource.Play();
    }

    public void AdjustVolume(float level)
    {
        // Each step is 12.5 percent, so level 8 gives 100 and volume 1, and level 4 gives 50 and
        // volume 0.5.
        musicLevel = 12.5f * level;
        OnVolumeAdjusted();
    }

    public void AdjustEffectVolume(float level)
    {
        // Only stored in soundFxLevel; the AudioSource volume is unchanged.
        soundFxLevel = 12.5f * level;
    }

    void OnVolumeAdjusted()
    {
        audioSource.volume = musicLevel / 100;
    }

}
