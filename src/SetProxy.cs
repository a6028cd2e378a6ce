/*
 * Registers itself as Instance, owns one Set and forwards each setting to it, and pushes the mute
 * flags onto AudioSourceManager's sources.
 */
using UnityEngine;

public class SetProxy
{
    public static SetProxy Instance;

    private Set set;

    public SetProxy()
    {
        Instance = this;
        set = new Set();
    }
    public bool MusicMute
    {
        get { return set.MusicMute; }
        set
        {
            set.MusicMute = value;
        }
    }
    public bool SoundMute
    {
        get { return set.SoundMute; }
        set
        {
            set.SoundMute = value;
        }
    }

    public float Sensitivity
    {
        get { return set.Sensitivity; }
        set
        {
            set.Sensitivity = value;
        }
    }
    public int ShowRateNum
    {
        get { return set.ShowRateNum; }
        set
        {
            set.ShowRateNum = value;
        }
    }

    public void SetBackGroundMusic()
    {
        AudioSourceManager.Instance.BgmAudioSource.mute = MusicMute;
    }
    /// <summary>
    /// Applies SoundMute to every source registered at call time; a source added later keeps its
    /// own mute until this runs again.
    /// </summary>
    public void SetButtonSound()
    {
        for (int i = 0; i < AudioSourceManager.Instance.audioSources.Count; i++)
        {
            AudioSourceManager.Instance.audioSources[i].mute = SoundMute;
        }
    }
}
