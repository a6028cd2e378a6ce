/*
 * Runs the weapon shop screen. The previous and next buttons move WeaponProxy's current weapon,
 * and the buy and equip buttons change that weapon's flags. The back button returns to MenuPanel.
 * Every button plays the click sound first. Show fills the coin, medikit and grenade counts once,
 * ShowWeapon redraws the weapon after each change, and only a purchase refreshes the coin text
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weapon browser: shows WeaponProxy.CurrentWeapon, buys a locked weapon for its price and equips
/// an unlocked one. Two weapons are carried; equipping a third puts down the oldest.
/// </summary>
public class WeaponPanel : PanelBase<WeaponPanel>
{
    public Button btnPre;
    public Button btnNext;
    public Button btnBuy;
    public Button btnEqu;
    public Button btnBack;

    public Image imgWeapon;
    public Image imgEqu;
    public Text txtWeaponName;
    public Text txtWeaponPrice;

    public Text txtPlayerCoins;
    public Text txtPlayerMedikit;
    public Text txtPlayerGrenade;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPre, OnBtnPreClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnBuy, OnBtnBuyClick);
        RegisterBtn(btnEqu, OnBtnEquClick);
        RegisterBtn(btnBack, OnBtnBackClick);
    }

    private void OnBtnPreClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        WeaponProxy.Instance.GetPreWeapon();
        ShowWeapon();
    }

    private void OnBtnNextClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        WeaponProxy.Instance.GetNextWeapon();
        ShowWeapon();
    }

    private void OnBtnBuyClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Weapon weapon = WeaponProxy.Instance.CurrentWeapon;
        // Locked is checked first, so an unlocked weapon never reaches GetCoins; only a true
        // result from GetCoins unlocks the weapon and refreshes the coin text.
        if (weapon.Locked && PlayerProxy.Instance.GetCoins(weapon.Price))
        {
            weapon.Locked = false;
            txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            ShowWeapon();
        }
    }

    private void OnBtnEquClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Weapon weapon = WeaponProxy.Instance.CurrentWeapon;
        // Skipping an already equipped weapon stops this button from queueing the same weapon
        // twice.
        if (weapon.Locked || weapon.Equ)
        {
            return;
        }
        weapon.Equ = true;
        WeaponProxy.Instance.equWeapons.Enqueue(weapon);
        // The queue is first in, first out: with A and B carried, equipping C makes three, so A,
        // the oldest, is dequeued and unmarked, leaving B and C.
        if (WeaponProxy.Instance.equWeapons.Count > 2)
        {
            WeaponProxy.Instance.equWeapons.Dequeue().Equ = false;
        }
        ShowWeapon();
    }

    private void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
        MenuPanel.Instance.Show();
    }

    public override void Show()
    {
        base.Show();
        txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
        ShowWeapon();
    }

    /// <summary>
    /// A locked weapon shows its price and the buy button; an unlocked one the equip button, or
    /// the equipped mark once carried.
    /// </summary>
    private void ShowWeapon()
    {
        Weapon weapon = WeaponProxy.Instance.CurrentWeapon;
        txtWeaponName.text = weapon.WeaponName;
        // The weapon's id indexes GameRoot's sprite array directly, so each id must be a valid
        // index there.
        imgWeapon.sprite = GameRoot.Instance.WeaponSprites[weapon.id];
        txtWeaponPrice.text = weapon.Price.ToString();
        txtWeaponPrice.gameObject.SetActive(weapon.Locked);
        btnBuy.gameObject.SetActive(weapon.Locked);
        btnEqu.gameObject.SetActive(!weapon.Locked && !weapon.Equ);
        imgEqu.gameObject.SetActive(weapon.Equ);
    }
}
