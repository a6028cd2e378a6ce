/*
 * Runs the settings panel opened from the main menu. Show loads the sensitivity and mute states
 * from SetProxy into the slider and the toggle images, and the slider keeps a scaled working copy.
 * Only the close button writes that copy back to SetProxy. The sound and music buttons write their
 * mute flags to SetProxy immediately and reapply the audio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 设置面板
/// </summary>
public class SetPanel : PanelBase<SetPanel>
{
    public Button btnSound;
    public Button btnMusic;
    public Button btnSetClose;
    public Image imgSound;
    public Image imgMusic;
    public Text txtSound;
    public Text txtMusic;
    public Slider SensitivitySlider;

    private float sensitivity;

    public override void Awake()
    {
        base.Awake();
        //声音音乐控制
        btnSound.onClick.AddListener(OnBtnSoundClick);
        btnMusic.onClick.AddListener(OnBtnMusicClick);
        btnSetClose.onClick.AddListener(OnBtnSetCloseClick);

        //UI渲染瞄准灵敏度滚动条
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }

    private void OnBtnSoundClick()
    {
        SetProxy.Instance.SoundMute = !SetProxy.Instance.SoundMute;
        // The icon shows the unmuted state, so it is active when SoundMute is false.
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        SetProxy.Instance.SetButtonSound();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    private void OnBtnMusicClick()
    {
        SetProxy.Instance.MusicMute = !SetProxy.Instance.MusicMute;
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
        SetProxy.Instance.SetBackGroundMusic();
        AudioSourceManager.Instance.PlayBackGroundMusic(Other.BGM);
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);

    }

    public void OnBtnSetCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Close is the only path in this panel that stores the slider's sensitivity. Hiding the
        // panel any other way leaves SetProxy unchanged.
        SetProxy.Instance.Sensitivity = sensitivity;

        Hide();
    }

    private void OnSensitivitySliderChange(float s)
    {
        // Uses the same 0.2 scale as the pause panel. For example, slider 5 stores 1.0.
        sensitivity = s * 0.2f;
    }

    public override void Show()
    {
        base.Show();
        sensitivity = SetProxy.Instance.Sensitivity;
        // Sets the slider from the stored value, so 1.0 becomes 5. The change event this can fire
        // rewrites sensitivity with the same value.
        SensitivitySlider.value = sensitivity / 0.2f;
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
    }

    public override void Hide()
    {
        base.Hide();
        if (MenuPanel.Instance.UIGameObject.activeSelf)
        {
        }
    }
}
