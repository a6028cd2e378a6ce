/*
 * Drives the main menu. Awake initialises the sign-in and bonus components and binds each button
 * to a handler. Most handlers play the shared click sound and then route to another panel
 * singleton, a GameManager action or a download link. Starting play or opening weapons hides this
 * panel, while the settings, shop and quit dialogs open on top of it without hiding it. Show
 * rereads the coin, medikit and grenade counts from PlayerProxy every time the menu appears, and
 * it opens the sign-in view once, guarded by a flag on GameRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 主菜单UI面板
/// </summary>
public class MenuPanel : PanelBase<MenuPanel>
{

    public Bonus bonus;                 //奖励
    public Sign sign;                   //签到

    public Button btnSet;               //主菜单设置
    public Button btnBack;              //退出游戏按钮
    public Button btnPlay;              //开始游戏
    public Button btnMore;              //更多游戏按钮
    public Button btnRate;              //评分
    public Button btnShare;             //分享按钮
    public Button btnGetFreeCoins;      //免费金币
    public Button btnGetFreeBullect;    //免费子弹
    public Button btnGetMedikit;        //购买药品
    public Button btnGetGrenade;        //购买手雷
    public Button btnWeapon;            //武器
    public Button btnShop;              //商店
    public Button btnSign;              //签到
    public Button btnAwards;            //奖励
    public Button btnAchv;              //成就
    public Button btnGame1;             //第一个游戏
    public Button btnGame2;             //第二个游戏

    public Text txtPlayerCoins;         //文本显示金币
    public Text txtPlayerMedikit;       //文本显示药品
    public Text txtPlayerGrenade;       //文本显示手雷

    private bool firstShow = true;

    public override void Awake()
    {
        base.Awake();
        // Init runs here, before any Show of this panel, because the first Show may call
        // sign.ShowSign.
        sign.Init();
        bonus.Init();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnRate, OnBtnRateClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnWeapon, OnBtnWeaponClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnShop, OnBtnShopClick);
        RegisterBtn(btnGetMedikit, OnBtnGetMedikitClick);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenadeClick);
        RegisterBtn(btnSign, sign.ShowSign);
        RegisterBtn(btnAchv, OnBtnAchvClick);
        // The trailing argument is passed to OnBtnGameClick, so one handler serves both buttons
        // with ids 1 and 2.
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        // This button is bound with AddListener rather than RegisterBtn and only activates the
        // bonus object; it plays no click sound.
        btnAwards.onClick.AddListener(() => { bonus.gameObject.SetActive(true); });

    }

    private void OnBtnPlayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The menu is hidden before the popup and the level select open. PopuPanel.Show may return
        // without showing anything once its own display counter is past its limit.
        Hide();

        // when player choose to play game, show popu or not
        PopuPanel.Instance.Show();
        LevelPanel.Instance.Show();
    }

    private void OnBtnBackClick()
    {
        // After GameManager.ExitGame, SharePanel.Show(false) opens the quit confirmation dialog;
        // the app is not closed here.
        GameManager.ExitGame();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SharePanel.Instance.Show(false);
    }

    private void OnBtnSetClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetPanel.Instance.Show();
    }

    private void OnBtnMoreClick()
    {
        SharePanel.Instance.Show(true);
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    private void OnBtnRateClick()
    {
        GameManager.RateGame();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    private void OnBtnGetMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The medikit, grenade, free-coin and shop buttons all open the same ShopPanel with true.
        ShopPanel.Instance.Show(true);
    }

    private void OnBtnGetGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }

    private void OnBtnShareClick()
    {
        GameManager.ShareOther();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    private void OnBtnGetFreeCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }

    private void OnBtnWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
        WeaponPanel.Instance.Show();
    }

    private void OnBtnShopClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }

    private void OnBtnAchvClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The highest level reached across all maps is passed to the achievements request.
        GameManager.ShowAchievementsRequested(MapProxy.Instance.MaxAllLevel);
    }

    private void OnBtnGameClick(int id)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Any id other than 1 falls through to the second link.
        if (id == 1)
            GameManager.OpenDownload("com.example.game.one");
        else
            GameManager.OpenDownload("com.example.game.two");
    }


    public override void Show()
    {
        base.Show();
        //UI显示玩家拥有的金币数，药品数，手雷数
        txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();

        if (GameRoot.Instance.fristShowSign)
        {
            // The flag is cleared before the sign view opens, so the automatic sign-in prompt
            // appears only on the first Show while GameRoot keeps that flag. The btnSign button
            // still opens the view at any time.
            GameRoot.Instance.fristShowSign = false;
            sign.ShowSign();
        }

    }

    /// <summary>
    /// Sets only the coin label, from the value passed in, without reading PlayerProxy. The medikit
    /// and grenade labels refresh only on the next Show.
    /// </summary>
    public void UpdatePlayerCoins(int coins)
    {
        txtPlayerCoins.text = coins.ToString();
    }
}
