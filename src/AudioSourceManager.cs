using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the button sounds, with clips loaded by the names in Other. Lives on
/// GameRoot's object; only the GameRoot that survives calls Init, so Instance is that one.
/// </summary>
public class AudioSourceManager : MonoBehaviour
{
    public static AudioSourceManager Instance;
    public AudioSource BgmAudioSource;
    public AudioSource ButtonAudioSoure;
    /// <summary>
    /// The sources that the sound setting mutes.
    /// </summary>
    public List<AudioSource> audioSources = new List<AudioSource>();

    public void Init(bool musicMute, bool soundMute)
    {
        Instance = this;
        BgmAudioSource.mute = musicMute;
        ButtonAudioSoure.mute = soundMute;
        AddSource(ButtonAudioSoure);
    }

    public void AddSource(AudioSource source)
    {
        audioSources.Add(source);
    }

    public void PlayBackGroundMusic(string clipName)
    {
        BgmAudioSource.clip = Resources.Load<AudioClip>(clipName);
        BgmAudioSource.loop = true;
        BgmAudioSource.Play();
    }

    public void PlayButtonSound(string clipName)
    {
        ButtonAudioSoure.PlayOneShot(Resources.Load<AudioClip>(clipName));
    }
}
