/*
 * Runs the in-game pause menu. Show copies the stored sensitivity and mute flags from SetProxy
 * into the slider and the toggle images. The slider writes a scaled value into a local field,
 * which is written back to SetProxy.Instance.Sensitivity whenever the player leaves through menu,
 * replay, resume or Hide. The sound and music buttons change the mute flags in SetProxy at once
 * and refresh the audio. Resume hides the panel and tells GameMgr to resume, while menu and replay
 * load a scene instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// 暂停菜单面板
/// </summary>
public class PausePanel : PanelBase<PausePanel>
{
    public Button btnSound;         //控制声音按钮
    public Button btnMusic;         //控制音乐按钮
    public Button btnMenu;          //去主菜单按钮
    public Button btnReplay;        //重玩本关
    public Button btnResume;        //继续游戏
    public Button btnGame1;         //游戏1
    public Button btnGame2;         //游戏2

    public Image imgSound;          //显示声音开关图片
    public Image imgMusic;          //显示音乐开关图片
    public Text txtSound;           //文本显示声音
    public Text txtMusic;           //文本显示音乐

    public Slider SensitivitySlider;    //控制灵敏度滑块
    /// <summary>
    /// Working copy of the sensitivity, equal to the slider value times 0.2. It stays here until
    /// one of the exit paths stores it.
    /// </summary>
    private float sensitivity;          //控制灵敏度初始化

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnMusic, OnBtnMusicClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnReplay, OnBtnReplayClick);
        RegisterBtn(btnResume, OnBtnResumeClick);
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }

    private void OnBtnMenuClick()
    {
        GameManager.ExitMenu();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The sensitivity is stored before the scene load, so the chosen value is kept in
        // SetProxy.
        SetProxy.Instance.Sensitivity = sensitivity;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// 重玩此关
    /// </summary>
    private void OnBtnReplayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetProxy.Instance.Sensitivity = sensitivity;
        //当前场景再次加载
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void OnBtnResumeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetProxy.Instance.Sensitivity = sensitivity;
        // Hide also stores the sensitivity, so the value is saved before GameMgr resumes play.
        Hide();
        GameMgr.Instance.ResumeGame();
    }

    #region 声音音乐控制

    private void OnBtnSoundClick()
    {
        SetProxy.Instance.SoundMute = !SetProxy.Instance.SoundMute;
        // The icon is shown when sound is on, which is the inverse of the mute flag.
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        SetProxy.Instance.SetButtonSound();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    private void OnBtnMusicClick()
    {
        SetProxy.Instance.MusicMute = !SetProxy.Instance.MusicMute;
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
        SetProxy.Instance.SetBackGroundMusic();
        // Background music is requested again after SetBackGroundMusic applies the new mute
        // setting.
        AudioSourceManager.Instance.PlayBackGroundMusic(Other.BGM);
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }
    #endregion

    private void OnBtnGameClick(int id)
    {
        switch (id)
        {
            case 1:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case 2:
                GameManager.OpenDownload("com.example.game.two");
                break;
        }
    }

    private void OnSensitivitySliderChange(float s)
    {
        // Slider units map to sensitivity by a factor of 0.2. For example, slider 3 gives 0.6.
        sensitivity = s * 0.2f;
    }

    public override void Show()
    {
        base.Show();
        sensitivity = SetProxy.Instance.Sensitivity;
        // Reverse mapping: a stored 0.6 sets the slider to 3. Assigning the value can fire
        // onValueChanged, which recomputes the same sensitivity from it.
        SensitivitySlider.value = sensitivity / 0.2f;
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
    }

    public override void Hide()
    {
        base.Hide();
        SetProxy.Instance.Sensitivity = sensitivity;
    }

}
