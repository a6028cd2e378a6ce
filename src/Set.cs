/// <summary>
/// Holds music and sound mute, sensitivity and the ShowRateNum counter. Each value is cached in a
/// field and saved through UitlPlayerPrefabs under its own key. The mute setters save only when the
/// value actually changes, while sensitivity and the counter save on every assignment. The
/// constructor reads each key and falls back to Data's unmuted music and sound, sensitivity 0.08
/// and a counter of 0, so a first run starts with those values.
/// </summary>
public class Set
{
    public const string CONST_MUSIC = "CONST_MUSIC";
    public const string CONST_SOUND = "CONST_SOUND";
    public const string CONST_SENSITIVITY = "CONST_SENSITIVITY";
    public const string CONST_SHOWRATENUM = "CONST_SHOWRATENUM";

    private bool musicMute;

    public bool MusicMute
    {
        get { return musicMute; }
        set
        {
            if (musicMute != value)
            {
                musicMute = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_MUSIC, value);
            }
        }
    }


    private bool soundMute;

    public bool SoundMute
    {
        get { return soundMute; }
        set
        {
            if (soundMute != value)
            {
                soundMute = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_SOUND, value);
            }
        }
    }

    private float sensitivity;

    public float Sensitivity
    {
        get { return sensitivity; }
        set
        {
            sensitivity = value;
            UitlPlayerPrefabs.PlayerPrefs.SetFloat(CONST_SENSITIVITY, value);
        }
    }

    private int showRateNum;

    public int ShowRateNum
    {
        get { return showRateNum; }
        set
        {
            showRateNum = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_SHOWRATENUM, showRateNum);
        }
    }


    public Set()
    {
        musicMute = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_MUSIC, Data.SetMusicMute);
        soundMute = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_SOUND, Data.SetSoundMute);
        sensitivity = UitlPlayerPrefabs.PlayerPrefs.GetFloat(CONST_SENSITIVITY, Data.Sensitivity);
        showRateNum = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_SHOWRATENUM, 0);
    }
}
