/*
 * Runs a seven-step daily sign-in reward panel. Init loads the claim count and last claim time
 * from PlayerPrefs and wires the buttons, so it must run before ShowSign. ShowSign marks claimed
 * days and either enables the claim button or starts the UpdateTime countdown. A claim grants the
 * reward for the current count, then saves the new count and time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sign : MonoBehaviour {
	/// <summary>
	/// Number of rewards claimed so far, from 0 up to 7. It picks the next reward and how many
	/// Geteds images are lit.
	/// </summary>
	int signNum;
	public DateTime lastSign;
	public Button btnSign;
	public Button btnClose;
	public Text txtNextSginTime;

	/// <summary>
	/// These are PlayerPrefs keys. lastSign is stored as six integer fields because PlayerPrefs has
	/// no DateTime type.
	/// </summary>
	string SIGNNUM = "SIGNNUM";
	string Year = "Year_STR";
	string Month = "Month_STR";
	string Day = "Day_STR";
	string Hour = "Hour_STR";
	string Minute = "Minute_STR";
	string Second = "Second_STR";

	public Image[] Geteds;	//用来做显示效果的图片

	public void Init () {
		// Missing keys fall back to a fixed past timestamp, so a first-time player is already more
		// than a day past it and can claim at once.
		lastSign = new DateTime (
			PlayerPrefs.GetInt (Year, 2017),
			PlayerPrefs.GetInt (Month, 12),
			PlayerPrefs.GetInt (Day, 2),
			PlayerPrefs.GetInt (Hour, 10),
			PlayerPrefs.GetInt (Minute, 30),
			PlayerPrefs.GetInt (Second, 5));
		signNum = PlayerPrefs.GetInt(SIGNNUM,0);
		btnSign.onClick.AddListener (OnBtnSignClick);
		btnClose.onClick.AddListener (OnBtnCloseClick);
		gameObject.SetActive (false);
	}

	//点击签到按钮
	void OnBtnSignClick(){
		AudioSourceManager.Instance.PlayButtonSound (Other.buttonClick);
		GetAwardAndUpdateLastSign ();
	}

	//点击关闭按钮
	void OnBtnCloseClick(){
		AudioSourceManager.Instance.PlayButtonSound (Other.buttonClick);
		// The coroutine is started by name in ShowSign, so it must also be stopped by name.
		StopCoroutine ("UpdateTime");
		gameObject.SetActive (false);
	}

	//显示签到界面，如果时间到了可以领取的时间，就显示领取按钮，否则开始倒计时
	public void ShowSign(){
		gameObject.SetActive (true);
		// This clears any countdown left from an earlier opening before a new one may start.
		StopCoroutine ("UpdateTime");
		txtNextSginTime.gameObject.SetActive (false);
		btnSign.gameObject.SetActive (false);
		for(int i=0;i<Geteds.Length;i++){
			if (i < signNum) {
				Geteds [i].gameObject.SetActive (true);
			} else {
				Geteds [i].gameObject.SetActive (false);
			}
		}
		// Once seven rewards are claimed, the claim button stays hidden.
		if (signNum < 7) {
			btnSign.gameObject.SetActive (true);
			// Days counts whole 24-hour spans since the last claim, not calendar days. At 23 hours
			// elapsed it is still 0.
			if ((DateTime.Now - lastSign).Days >= 1) {
				btnSign.interactable = true;
			} else {
				txtNextSginTime.gameObject.SetActive (true);
				btnSign.interactable = false;
				StartCoroutine ("UpdateTime");
			}
		}
	}

	//开启协程，装换时间，如果天数超过1,则可以领取
	IEnumerator UpdateTime(){
		while (true) {
			TimeSpan ts = DateTime.Now - lastSign;
			// This shows the time left until a full day has passed. With 5h10m20s elapsed it shows
			// 18:49:39.
			txtNextSginTime.text = (23 - ts.Hours).ToString ("00") + ":" + (59 - ts.Minutes).ToString ("00") + ":" + (59 - ts.Seconds).ToString ("00");
			if (ts.Days >= 1) {
				txtNextSginTime.gameObject.SetActive (false);
				btnSign.interactable = true;
				yield break;
			}
			yield return new WaitForSeconds (1);
		}
	}

	//获得奖励，记录最后领取时间
	void GetAwardAndUpdateLastSign(){
		// Each count from 0 to 6 maps to one reward.
		switch (signNum) {
		case 0:
			PlayerProxy.Instance.AddCoins (1000);
			MessageWindow.Instance.ShowMessage ("Get 1000 Coins");
			break;
		case 1:
			PlayerProxy.Instance.AddGrenade (2);
			MessageWindow.Instance.ShowMessage ("Get 2 Grenades");
			break;
		case 2:
			PlayerProxy.Instance.AddCoins (2000);
			MessageWindow.Instance.ShowMessage ("Get 2000 Coins");
			break;
		case 3:
			PlayerProxy.Instance.AddMedikit (5);
			MessageWindow.Instance.ShowMessage ("Get 5 Medikits");
			break;
		case 4:
			WeaponProxy.Instance.weaponDict ["G36C"].Locked = false;
			MessageWindow.Instance.ShowMessage ("G36C UnLocked");
			break;
		case 5:
			WeaponProxy.Instance.weaponDict ["ACR"].Locked = false;
			MessageWindow.Instance.ShowMessage ("ACR UnLocked");
			break;
		case 6:
			WeaponProxy.Instance.weaponDict ["RSASS"].Locked = false;
			MessageWindow.Instance.ShowMessage ("RSASS UnLocked");
			break;
		}
		// Coin, medikit and grenade totals may have changed, so the menu labels are refreshed.
		MenuPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString ();
		MenuPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString ();
		MenuPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString ();
		// The new count and claim time are saved together, so a restart resumes at the same step
		// with the same one-day wait.
		lastSign = DateTime.Now;
		signNum++;
		PlayerPrefs.SetInt (SIGNNUM, signNum);
		PlayerPrefs.SetInt (Year, lastSign.Year);
		PlayerPrefs.SetInt (Month, lastSign.Month);
		PlayerPrefs.SetInt (Day, lastSign.Day);
		PlayerPrefs.SetInt (Hour, lastSign.Hour);
		PlayerPrefs.SetInt (Minute, lastSign.Minute);
		PlayerPrefs.SetInt (Second, lastSign.Second);
		gameObject.SetActive (false);
	}
}
