/*
 * Shows the end-of-level results and sends the player onward. ShowOverPanel copies the win flag,
 * kill and head-shot counts, their coin values, the time and the total reward from an OverArgs
 * into the labels, then shows the panel. The replay and menu handlers stop this panel's coroutines
 * and load a scene. The rating image is offered only a limited number of times, counted in
 * SetProxy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class OverPanel : PanelBase<OverPanel>
{
    public Button btnReplay;    //再玩一次
    public Button btnMenu;      //回到主菜单
    public Button btnNext;      //下一关
    public Button btnClose;     //关闭评分面板
    public Button btnRate;      //评分
    public Button btnGame1;     //游戏1
    public Button btnGame2;     //游戏2

    public Text txtTitle;       //文本显示是否赢
    public Text txtKilled;      //文本显示杀死僵尸数
    public Text txtKilledCoins; //文本显示杀死僵尸得金币
    public Text txtHeadShoots;  //文本显示头部射击数
    public Text txtHeadShootsCoins;//文本显示头部射击得金币
    public Text txtTime;        //文本显示耗时
    public Text txtReward;      //文本显示总奖励

    public Image imgRate;       //面板评分图片

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnReplay, OnBtnReplayClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        RegisterBtn(btnRate, OnBtnRateClick);
        RegisterBtn(btnClose, OnBtnCloseClick);
    }

    private void OnBtnReplayClick()
    {
        // Stops the coroutines running on this panel before the scene load replaces it.
        StopAllCoroutines();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        /// 按当前地图编号作为场景名，再次加载
        SceneManager.LoadScene(MapProxy.Instance.currentMap.Id.ToString());
    }

    private void OnBtnMenuClick()
    {
        StopAllCoroutines();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Loads build index 0, which the button's own comment marks as the main menu.
        SceneManager.LoadScene(0);
    }

    private void OnBtnNextClick()
    {
        StopAllCoroutines();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Debug.Log("todo");
        SceneManager.LoadScene(MapProxy.Instance.currentMap.Id.ToString());
    }

    private void OnBtnGameClick(int id)
    {
        // Ids other than 1 and 2 do nothing.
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

    private void OnBtnCloseClick()
    {
        // Closing hides only the rating image; the results panel stays open.
        imgRate.gameObject.SetActive(false);
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    private void OnBtnRateClick()
    {
        GameManager.RateGame();
    }


    public void ShowOverPanel(OverArgs oa)
    {
        txtTitle.text = oa.isWin ? "YOU WIN" : "YOU LOSE";
        // Next is clickable only after a win. On a loss the button stays visible but disabled.
        btnNext.interactable = oa.isWin;
        txtKilled.text = oa.killedNum.ToString();
        txtKilledCoins.text = oa.killedCoins.ToString();
        txtHeadShoots.text = oa.headShootNum.ToString();
        txtHeadShootsCoins.text = oa.headShootCoins.ToString();
        txtTime.text = oa.time.ToString();
        txtReward.text = oa.RewardCoins.ToString();
        // Show runs after the labels are filled, so the panel never appears showing values from
        // the previous result.
        Show();

        // The SetProxy counter caps the rating prompt. The prompt shows while the count is 0 or 1
        // and the count goes up each time, so starting from zero it appears on the first two
        // results screens and never again.
        if (SetProxy.Instance.ShowRateNum < 2)
        {
            imgRate.gameObject.SetActive(true);
            SetProxy.Instance.ShowRateNum++;
        }
    }
}
