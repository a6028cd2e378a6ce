/*
 * Shows the splash screen on launch. Awake shows it, which disables the play button and runs a
 * progress fill of about one second before enabling it. Start then skips straight to the main menu
 * if GameRoot.firstMenu is already false. In every case Start plays the background music and calls
 * GameManager.GameStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 开始菜单面板，直接运行的时候显示
/// </summary>
public class StartPanel : PanelBase<StartPanel>
{
    public Button btnPlay;    
    public Image imgProgress;

    public override void Awake()
    {
        base.Awake();
        btnPlay.onClick.AddListener(OnBtnPlayClick);
        // The panel is shown in Awake, loading bar and all, before Start decides whether to skip it.
        Show();
    }

    private void Start()
    {
        // Progress advances with the scaled Time.deltaTime, so a time scale left at 0 would stall
        // the bar and keep Play disabled.
        Time.timeScale = 1f;

        if (!GameRoot.Instance.firstMenu)
        {
            Hide();
            MenuPanel.Instance.Show();
        }

        AudioSourceManager.Instance.PlayBackGroundMusic(Other.BGM);

        GameManager.GameStart();
    }

    private void OnBtnPlayClick()
    {
        Hide();
        MenuPanel.Instance.Show();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Clearing the flag makes later loads of this scene skip the splash in Start.
        GameRoot.Instance.firstMenu = false;
    }

    public override void Show()
    {
        base.Show();
        btnPlay.interactable = false;
        StartCoroutine(Progress());
    }

    IEnumerator Progress()
    {
        btnPlay.interactable = false;
        float timer = 0.0f;

        while(timer <= 1.0f)
        {
            timer += Time.deltaTime;
            //持续1秒
            yield return 1f;
            // The fill uses the timer after the one-frame wait. At 60 fps about 60 frames pass,
            // and the last value can be slightly above 1.
            imgProgress.fillAmount = timer / 1.0f;
        }

        btnPlay.interactable = true;
    }
}
