/*
 * Adds one music AudioSource in Awake and starts it muted or unmuted according to the saved flag.
 * Setting mute saves the flag at once under the key that Profile.LoadSoundMute reads, so it
 * survives restarts. PlayMusic swaps the clip and starts playback.
 */
using UnityEngine;

/// <summary>
/// Plays the music; its mute state is saved for Profile.LoadSoundMute.
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    private AudioSource music;

    void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        music.mute = Profile.LoadSoundMute();
    }

    public static SoundManager GetInstance()
    {
        return Instance;
    }

    public bool mute
    {
        get { return music.mute; }
        set
        {
            music.mute = value;
            PlayerPrefs.SetInt("soundMute", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public void PlayMusic(AudioClip clip)
    {
        music.clip = clip;
        music.Play();
    }
}
