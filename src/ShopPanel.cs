/*
 * A shop panel where the player picks how many medikits and grenades to buy, sees the running coin
 * cost, and pays for the chosen count through PlayerProxy. Awake wires every button to its
 * handler, and the two counters persist in fields between clicks and between showings of the
 * panel. After a purchase, the coin and item labels are refreshed on whichever of LevelPanel,
 * WeaponPanel or MenuPanel is active. Other buttons play the click sound and then request free
 * coins or hide the panel.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopPanel : PanelBase<ShopPanel>
{
    public Button btnGetBullets;
    public Button btnGetCoins;
    public Button btnShopClose;
    public Button btnSubMeditit, btnAddMeditit, btnShopMeditit;
    public Button btnSubGrenade, btnAddGrenade, btnShopGrenade;
    public Text txtMedititNum, txtCoinMedikits, txtGrenadeNum, txtCoinGrenade;
    /// <summary>
    /// Quantities chosen in the shop; the handlers keep each one at 1 or more and never reset them,
    /// so reopening the panel shows the last choice.
    /// </summary>
    private int MedikitNum = 1, GrenadeNum = 1;
    public override void Awake()
    {
        base.Awake();
        btnGetBullets.onClick.AddListener(OnBtnGetBulletsClick);
        btnGetCoins.onClick.AddListener(OnBtnGetCoinsClick);
        btnShopClose.onClick.AddListener(OnBtnShopClose);

        btnShopMeditit.onClick.AddListener(OnBtnShopMedikitClick);
        // The lambdas let one handler serve both the decrement and increment buttons of an item,
        // with the flag telling them apart.
        btnSubMeditit.onClick.AddListener(() => { OnBtnSubAndAddMedikitClick(false); });
        btnAddMeditit.onClick.AddListener(() => { OnBtnSubAndAddMedikitClick(true); });

        btnShopGrenade.onClick.AddListener(OnBtnShopGrenadeClick);
        btnSubGrenade.onClick.AddListener(() => { OnBtnSubAndAddGrenadeClick(false); });
        btnAddGrenade.onClick.AddListener(() => { OnBtnSubAndAddGrenadeClick(true); });
    }
    void OnBtnGetBulletsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Debug.Log("ads   to do");
    }
    void OnBtnGetCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        GameManager.GetFreeCoins();
    }
    void OnBtnShopClose()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
    }
    /// <summary>
    /// Changes the medikit count by one and rewrites the count and total-cost labels; nothing is
    /// bought here.
    /// </summary>
    void OnBtnSubAndAddMedikitClick(bool isAdd)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        if (isAdd)
        {
            // Checks the total for the next count rather than the current one. For example, at a
            // price of 100 with 250 coins and a count of 2, the check needs 300, fails, and leaves
            // the count at 2.
            if (PlayerProxy.Instance.Coins >= (MedikitNum + 1) * Data.MedikitPrice)
            {
                MedikitNum += 1;
            }
            else
            {
                // Once disabled, the add button stays off until the decrement button is pressed,
                // even if the coin balance grows in the meantime.
                btnAddMeditit.interactable = false;
            }
        }
        else
        {
            // Any decrement re-enables adding, because a smaller count can only cost less.
            btnAddMeditit.interactable = true;
            MedikitNum -= 1;
            // Clamps the count so that a decrement at 1 leaves it at 1 instead of 0.
            if (MedikitNum < 1)
            {
                MedikitNum = 1;
            }
        }
        txtMedititNum.text = MedikitNum.ToString();
        txtCoinMedikits.text = (MedikitNum * Data.MedikitPrice).ToString();
    }
    void OnBtnShopMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Paid at 300 coins each; short of coins, nothing is bought.
        if (!PlayerProxy.Instance.GetCoins(MedikitNum * Data.MedikitPrice))
        {
            return;
        }
        // Runs only when GetCoins returned true for the full total of count times price.
        PlayerProxy.Instance.AddMedikit(MedikitNum);
        // Only the first active panel, checked in the order LevelPanel, WeaponPanel, MenuPanel,
        // gets its labels updated.
        if (LevelPanel.Instance.UIGameObject.activeSelf)
        {
            LevelPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
            LevelPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
        else if (WeaponPanel.Instance.UIGameObject.activeSelf)
        {
            WeaponPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
            WeaponPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
        else if (MenuPanel.Instance.UIGameObject.activeSelf)
        {
            MenuPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
            MenuPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
    }

    void OnBtnSubAndAddGrenadeClick(bool isAdd)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        if (isAdd)
        {
            // As with medikits: adds one only if the coins cover it, else the add button is disabled.
            if (PlayerProxy.Instance.Coins >= (GrenadeNum + 1) * Data.GrenadePrice)
            {
                GrenadeNum += 1;
            }
            else
            {
                btnAddGrenade.interactable = false;
            }
        }
        else
        {
            // Mirrors the medikit decrement: adding is re-enabled and the count cannot fall below
            // 1.
            btnAddGrenade.interactable = true;
            GrenadeNum -= 1;
            if (GrenadeNum < 1)
            {
                GrenadeNum = 1;
            }
        }
        txtGrenadeNum.text = GrenadeNum.ToString();
        txtCoinGrenade.text = (GrenadeNum * Data.GrenadePrice).ToString();
    }
    void OnBtnShopGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Paid at 300 coins each; short of coins, nothing is bought.
        if (!PlayerProxy.Instance.GetCoins(GrenadeNum * Data.GrenadePrice))
        {
            return;
        }
        // The whole chosen count is added at once; the counter itself is kept for the next
        // purchase.
        PlayerProxy.Instance.AddGrenade(GrenadeNum);
        // Uses the same panel priority as the medikit purchase, refreshing the grenade label
        // instead.
        if (LevelPanel.Instance.UIGameObject.activeSelf)
        {
            LevelPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
            LevelPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
        else if (WeaponPanel.Instance.UIGameObject.activeSelf)
        {
            WeaponPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
            WeaponPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
        else if (MenuPanel.Instance.UIGameObject.activeSelf)
        {
            MenuPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
            MenuPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
    }
    public override void Show()
    {
        base.Show();
        // Recomputes the cost labels from the retained counts, so they match whatever quantity was
        // last chosen.
        txtCoinMedikits.text = (MedikitNum * Data.MedikitPrice).ToString();
        txtCoinGrenade.text = (GrenadeNum * Data.GrenadePrice).ToString();
    }
    /// <summary>
    /// Shows the panel the same way as Show(), then logs a different debug message depending on
    /// isActive.
    /// </summary>
    public void Show(bool isActive)
    {
        Show();
        if (isActive)
        {
            Debug.Log("主动点击获得金币");
        }
        else
        {
            Debug.Log("被动点击获得金币");
        }
    }
}
