/*
 * Serves two purposes. Show(true) only calls GameManager.MoreGame and leaves the panel hidden.
 * Show(false) opens it as a quit confirmation: Yes closes the application, and No or close just
 * hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SharePanel : PanelBase<SharePanel>
{
    public Button btnClose;
    public Button btnYes;
    public Button btnNo;
    public Button btnGame1;     //游戏1
    public Button btnGame2;     //游戏2

    public Text txtTitle;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnClose, OnBtnCloseClick);
        RegisterBtn(btnYes, OnBtnYesClick);
        RegisterBtn(btnNo,OnBtnNoClick);
        RegisterBtn(btnGame1, OnBtnGame, 1);
        RegisterBtn(btnGame2, OnBtnGame, 2);
    }

    private void OnBtnCloseClick()
    {
        Hide();
    }

    private void OnBtnYesClick()
    {
        // Application.Quit ends a player build and has no effect in the editor.
        Application.Quit();
    }

    private void OnBtnNoClick()
    {
        Hide();
    }

    private void OnBtnGame(int gameid)
    {
        // Any id other than 1 opens the second link.
        if (gameid == 1)
            GameManager.OpenDownload("com.example.game.one");
        else
            GameManager.OpenDownload("com.example.game.two");
    }

    /// <summary>
    /// 点开Share按钮或者Back
    /// </summary>
    public void Show(bool isShare)
    {
        if (isShare)
        {
            GameManager.MoreGame();
        }
        else
        {
            // The title and the Yes and No buttons are set after Show, so the dialog always
            // appears in its quit form.
            Show();
            txtTitle.text = "QUIT";
            btnYes.gameObject.SetActive(true);
            btnNo.gameObject.SetActive(true);
        }

    }
}
