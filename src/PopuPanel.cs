/*
 * Shows a cross-promotion popup. Each Show picks a random entry, sets the matching icon and promo
 * sprite, and counts the display in GameRoot. The game button opens the download for the chosen
 * index, and the close button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopuPanel : PanelBase<PopuPanel>
{
    public Button btnGame3;
    public Button btnClose;

    public Image imgIcon3;
    public Image imgXc3;

    public Sprite[] icons;
    public Sprite[] xcs;

    private int index;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnGame3, OnBtnGame3Click);
        RegisterBtn(btnClose, OnBtnCloseClick);
    }

    private void OnBtnGame3Click()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case 1:
                GameManager.OpenDownload("com.example.game.two");
                break;
            case 2:
                GameManager.OpenDownload("com.example.game.one");
                break;
        }
    }

    private void OnBtnCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
    }

    public override void Show()
    {
        // Once GameRoot's counter is above 3 the call returns without showing. Starting from 0,
        // the popup appears at most four times, at counts 0 to 3.
        if (GameRoot.Instance.showPopuNum  > 3) return;

        base.Show();
     
        // Random.Range with ints excludes the upper bound, so index stays within icons. xcs must
        // have at least as many entries as icons.
        index = Random.Range(0, icons.Length);
        imgIcon3.sprite = icons[index];
        imgXc3.sprite = xcs[index];
        GameRoot.Instance.showPopuNum++;
    }
}
