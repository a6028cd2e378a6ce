/*
 * Checks the menu scene through the text its commands print and through the proxies that hold
 * coins, items, weapons and settings. MenuWith builds a chosen save: it wipes and boots, writes
 * the given keys, then boots again so the game reads them, and ends at the menu with the sign-in
 * closed. LevelSelectTests uses MenuWith in the same way. ADayPasses moves the saved time of the
 * last daily claim back by a day and a second, so the next boot offers the following day's reward.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu scene: sign-in, prize wheel, settings, dialogs, popup, shop, weapons.</summary>
public class MenuTests
{
    /// <summary>
    /// This is how an opened store link appears in the printed output, followed by the package id.
    /// The link tests below compare only that text.
    /// </summary>
    const string Store = "[open] market://details?id=";

    /// <summary>A start with only these saved values, up to the menu with the sign-in closed.</summary>
    internal static void MenuWith(params (string key, int value)[] saved)
    {
        // Fresh has to come first because it deletes every saved key. Values written before it
        // would be lost.
        Play.Fresh();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        // A second boot is needed so the game starts from the values just written and not from the
        // ones it read while booting inside Fresh.
        Play.Restart();
        Play.Run("wait 1.2", "click StartPanel.btnPlay", "click Sign.btnClose");
    }

    /// <summary>Saves the last claim as made a day and a second ago.</summary>
    static void ADayPasses()
    {
        // The time is local and stored as six separate ints. Being one second more than a day old
        // puts the claim past the 23:59:xx countdown that a new claim starts.
        DateTime t = DateTime.Now.AddDays(-1).AddSeconds(-1);
        string[] keys = { "Year_STR", "Month_STR", "Day_STR", "Hour_STR", "Minute_STR", "Second_STR" };
        int[] parts = { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second };
        for (int i = 0; i < keys.Length; i++)
            PlayerPrefs.SetInt(keys[i], parts[i]);
    }

    [Fact]
    public void SignInPaysTheDaysRewardThenCountsDownWithTheClaimDisabled()
    {
        Play.Fresh();
        Play.Run("wait 1.2", "click StartPanel.btnPlay");
        // On a fresh start the sign-in panel is open with day 1 ready. Claiming pays 1000 coins,
        // shows the message window and closes the panel.
        string claimed = Play.Run("click Sign.btnSign", "show");
        Assert.Equal(Data.PlayerCoins + 1000, PlayerProxy.Instance.Coins);
        Assert.Contains("txtPlayerCoins: " + (Data.PlayerCoins + 1000), claimed);
        Assert.Contains("MessageWindow\n  txt: Get 1000 Coins", claimed);
        Assert.DoesNotContain("\nSign\n", claimed);

        string again = Play.Run("click MenuPanel.btnSign", "show");
        // Reopened, the panel counts down from just under a day. Its claim button is disabled, and
        // Geteds[0] marks day 1 as taken.
        Assert.Contains("Sign\n  txtNextSginTime: 23:59:", again);
        Assert.Contains("  buttons: btnSign(disabled) btnClose\n  images: Geteds[0]\n", again);
        // A disabled button prints a "!" line and does nothing, so the coins stay at one payment.
        Assert.Contains("! Sign.btnSign is disabled", Play.Run("click Sign.btnSign"));
        Assert.Equal(Data.PlayerCoins + 1000, PlayerProxy.Instance.Coins);
    }

    [Fact]
    public void EachOfTheSevenDaysPaysItsOwnRewardAndThenTheClaimIsGone()
    {
        Play.Fresh();
        string[] messages = { "Get 1000 Coins", "Get 2 Grenades", "Get 2000 Coins", "Get 5 Medikits", "G36C UnLocked", "ACR UnLocked", "RSASS UnLocked" };
        string shown = "";
        foreach (string message in messages)
        {
            // Each pass backdates the last claim and boots again, so the panel opens on the next
            // day's reward with the coins and items carried over.
            ADayPasses();
            Play.Restart();
            shown = Play.Run("wait 1.2", "click StartPanel.btnPlay", "click Sign.btnSign", "show");
            Assert.Contains("txt: " + message, shown);
        }
        // Over the week the coins rise by 1000 + 2000 = 3000, the medikits by 5 and the grenades
        // by 2. The last three days unlock a weapon each.
        Assert.Contains("txtPlayerCoins: " + (Data.PlayerCoins + 3000) + "\n  txtPlayerMedikit: " + (Data.PlayerMedikit + 5)
            + "\n  txtPlayerGrenade: " + (Data.PlayerGrenade + 2), shown);
        Assert.All(new[] { "G36C", "ACR", "RSASS" }, w => Assert.False(WeaponProxy.Instance.weaponDict[w].Locked));

        ADayPasses();
        Play.Restart();
        string done = Play.Run("wait 1.2", "click StartPanel.btnPlay", "show");
        // After day seven the panel offers only Close and shows all seven claimed marks.
        Assert.Contains("Sign\n  buttons: btnClose\n  images: " + string.Join(" ", Enumerable.Range(0, 7).Select(i => "Geteds[" + i + "]")), done);
    }

    [Fact]
    public void ASpinCosts1500TurnsSevenToTenSecondsAndPaysThePrizeUnderThePointer()
    {
        Play.ToMenu();
        Transform wheel = Bonus.Instance.imgBonus[0].transform.parent;
        // The 1500 is taken when the spin starts, and both buttons stay disabled while the wheel
        // turns.
        Assert.Contains("buttons: btnBack(disabled) btnStart(disabled)", Play.Run("click MenuPanel.btnAwards", "click Bonus.btnStart", "show"));
        Assert.Equal(Data.PlayerCoins - 1500, PlayerProxy.Instance.Coins);
        // The wheel is still turning at 6.9 s and has stopped by 10.1 s. Its angle at 14.2 s
        // equals the one at 10.1 s, by which time the buttons are enabled again.
        Play.Run("wait 6.9");
        float turning = wheel.eulerAngles.z;
        Play.Run("wait 3.2");
        float stopped = wheel.eulerAngles.z;
        Assert.NotEqual(turning, stopped);
        string paid = Play.Run("wait 4.1", "show");
        Assert.Equal(stopped, wheel.eulerAngles.z);
        Assert.Contains("Bonus\n  buttons: btnBack btnStart", paid);

        // Prize i sits at 360/7 * i round the wheel; the pointer points up.
        int k = (int)Math.Round(-stopped / (360.0 / 7));
        int prize = (k % 7 + 7) % 7;
        int[] coins = { 1500, 1500, 0, 2000, 0, 0, 500 }, medikits = { 0, 0, 4, 0, 6, 0, 0 };
        Assert.Equal(Data.PlayerCoins - 1500 + coins[prize], PlayerProxy.Instance.Coins);
        Assert.Equal(Data.PlayerMedikit + medikits[prize], PlayerProxy.Instance.Medikit);
        // Prize 5 is the one that unlocks the RSASS; every other prize leaves it locked.
        Assert.Equal(prize != 5, WeaponProxy.Instance.weaponDict["RSASS"].Locked);
        Assert.Contains("txtPlayerCoins: " + PlayerProxy.Instance.Coins + "\n  txtPlayerMedikit: " + PlayerProxy.Instance.Medikit, paid);

        MenuWith((Player.CONST_COINS, 1499));
        // The wheel is looked up again because MenuWith has booted the game anew since the first
        // lookup.
        wheel = Bonus.Instance.imgBonus[0].transform.parent;
        // With 1499 coins, one short of the price, Start neither charges nor turns the wheel, and
        // both buttons stay usable.
        string refused = Play.Run("click MenuPanel.btnAwards", "click Bonus.btnStart", "wait 2", "show");
        Assert.Equal(1499, PlayerProxy.Instance.Coins);
        Assert.Equal(0f, wheel.eulerAngles.z);
        Assert.Contains("Bonus\n  buttons: btnBack btnStart", refused);
        Assert.DoesNotContain("Bonus", Play.Run("click Bonus.btnBack", "show"));
    }

    [Fact]
    public void SoundAndMusicMuteAndStayMutedAfterARestartAndSensitivityIsSavedOnClose()
    {
        Play.ToMenu();
        // The slider shows the sensitivity divided by 0.2, printed with two decimals.
        Assert.Contains("SensitivitySlider = " + (Data.Sensitivity / 0.2f).ToString("0.00"), Play.Run("click MenuPanel.btnSet", "show"));
        // Muting both channels stops every "[sound]" line and hides their images. Sliding to 2
        // leaves the stored sensitivity unchanged until the panel is closed.
        string muted = Play.Run("click SetPanel.btnSound", "click SetPanel.btnMusic", "slide SetPanel.SensitivitySlider 2", "show");
        Assert.DoesNotContain("[sound]", muted);
        Assert.DoesNotContain("imgSound", muted);
        Assert.DoesNotContain("imgMusic", muted);
        Assert.True(AudioSourceManager.Instance.ButtonAudioSoure.mute && AudioSourceManager.Instance.BgmAudioSource.mute);
        Assert.Equal(Data.Sensitivity, SetProxy.Instance.Sensitivity);
        Assert.DoesNotContain("SetPanel", Play.Run("click SetPanel.btnSetClose", "show"));
        // On close, the slider value of 2 is saved as a sensitivity of 2 * 0.2.
        Assert.Equal(2 * 0.2f, SetProxy.Instance.Sensitivity);

        Play.Restart();
        // Both sources are already muted straight after the boot, so the mute settings come from
        // the save.
        Assert.True(AudioSourceManager.Instance.ButtonAudioSoure.mute && AudioSourceManager.Instance.BgmAudioSource.mute);
        string back = Play.Run("wait 1.2", "click StartPanel.btnPlay", "click Sign.btnClose", "click MenuPanel.btnSet", "show");
        Assert.DoesNotContain("[sound]", back);
        Assert.Contains("SensitivitySlider = 2.00", back);
        // Unmuting music plays the BGM and unmuting sound plays the click, and each prints a
        // "[sound]" line.
        Assert.Contains("[sound] BGM", Play.Run("click SetPanel.btnMusic"));
        Assert.Contains("[sound] buttonClick", Play.Run("click SetPanel.btnSound"));
    }

    [Fact]
    public void TheQuitDialogHidesOnNoAndCloseAndQuitsOnYes()
    {
        Play.ToMenu();
        // Back on the menu opens the quit dialog. No and Close hide it without quitting, and only
        // Yes prints "[quit]" and sets Host.quitRequested.
        Assert.Contains("SharePanel\n  txtTitle: QUIT\n  buttons: btnClose btnYes btnNo", Play.Run("click MenuPanel.btnBack", "show"));
        Assert.DoesNotContain("SharePanel", Play.Run("click SharePanel.btnNo", "show"));
        Assert.DoesNotContain("SharePanel", Play.Run("click MenuPanel.btnBack", "click SharePanel.btnClose", "show"));
        Assert.False(Host.quitRequested);
        Assert.Contains("[quit]", Play.Run("click MenuPanel.btnBack", "click SharePanel.btnYes"));
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void MoreGamesShareRateAchievementsAndGameLinksReachTheSdkOrTheStore()
    {
        // The kill maximum of 3 on map 0 and the bomb maximum of 7 on map 2 differ, and the
        // achievements request is expected to carry 7.
        MenuWith((Map.CONST_KILLMAXLEVEL + 0, 3), (Map.CONST_BOMBMAXLEVEL + 2, 7));
        Assert.Contains("[sdk] more games", Play.Run("click MenuPanel.btnMore"));
        Assert.Contains("[sdk] share", Play.Run("click MenuPanel.btnShare"));
        // Rate opens the store page of a package id different from the two game links.
        Assert.Contains(Store + "com.example.sniper.shoot", Play.Run("click MenuPanel.btnRate"));
        Assert.Contains("[sdk] achievements with level 7", Play.Run("click MenuPanel.btnAchv"));
        Assert.Contains(Store + "com.example.game.one", Play.Run("click MenuPanel.btnGame1"));
        Assert.Contains(Store + "com.example.game.two", Play.Run("click MenuPanel.btnGame2"));
        Play.Run("click MenuPanel.btnBack");
        // The quit dialog carries the same two game links as the menu.
        Assert.Contains(Store + "com.example.game.one", Play.Run("click SharePanel.btnGame1"));
        Assert.Contains(Store + "com.example.game.two", Play.Run("click SharePanel.btnGame2"));
    }

    [Fact]
    public void PlayShowsThePromotionWithLevelSelectAtMostFourTimes()
    {
        Play.ToMenu();
        for (int shown = 1; shown <= 5; shown++)
        {
            string screen = Play.Run("click MenuPanel.btnPlay", "show");
            Assert.Contains("LevelPanel", screen);
            // Each pass opens level select and closes it again. The popup is expected on passes 1
            // to 4 and not on pass 5.
            Assert.Equal(shown <= 4, screen.Contains("PopuPanel\n  buttons: btnGame3 btnClose\n  images: imgIcon3 imgXc3"));
            if (shown == 1)
            {
                string icon = PopuPanel.Instance.imgIcon3.sprite.name;
                // The icon and the xc image share their suffix: "icon1" goes with "xc1". The link
                // opens the game the icon does not name, so icon1 leads to game two and any other
                // icon to game one.
                Assert.Equal("xc" + icon.Substring(4), PopuPanel.Instance.imgXc3.sprite.name);
                Assert.Contains(Store + "com.example.game." + (icon == "icon1" ? "two" : "one"), Play.Run("click PopuPanel.btnGame3"));
            }
            if (shown <= 4)
                Assert.DoesNotContain("PopuPanel", Play.Run("click PopuPanel.btnClose", "show"));
            Play.Run("click LevelPanel.btnBack");
        }
    }

    [Fact]
    public void ShopQuantitiesArePaidAt300EachAndRefreshTheOpenPanelsCounters()
    {
        MenuWith((Player.CONST_COINS, 1000));
        Play.Run("click MenuPanel.btnShop");
        // The medikit count stops where the coins stop covering it, and never goes below 1.
        int most = 1000 / Data.MedikitPrice;
        for (int i = 1; i < most; i++)
            Play.Run("click ShopPanel.btnAddMeditit");
        string full = Play.Run("click ShopPanel.btnAddMeditit", "show");
        Assert.Contains("txtMedititNum: " + most + "\n  txtCoinMedikits: " + most * Data.MedikitPrice, full);
        Assert.Contains("btnAddMeditit(disabled)", full);
        // Three steps down from 3 stop at 1, and all three buttons are enabled again.
        string least = Play.Run("click ShopPanel.btnSubMeditit", "click ShopPanel.btnSubMeditit", "click ShopPanel.btnSubMeditit", "show");
        Assert.Contains("txtMedititNum: 1\n  txtCoinMedikits: " + Data.MedikitPrice, least);
        Assert.Contains("btnSubMeditit btnAddMeditit btnShopMeditit", least);

        // Buying 2 at a price of 300 leaves 400 coins. Two more would cost 600, so the second
        // purchase leaves coins and medikits unchanged.
        string bought = Play.Run("click ShopPanel.btnAddMeditit", "click ShopPanel.btnShopMeditit", "show");
        int coins = 1000 - 2 * Data.MedikitPrice;
        Assert.Equal(coins, PlayerProxy.Instance.Coins);
        Assert.Contains("txtPlayerCoins: " + coins + "\n  txtPlayerMedikit: " + (Data.PlayerMedikit + 2), bought);

        // Two more medikits cost more than is left: nothing is bought.
        Play.Run("click ShopPanel.btnShopMeditit");
        Assert.Equal(coins, PlayerProxy.Instance.Coins);
        Assert.Equal(Data.PlayerMedikit + 2, PlayerProxy.Instance.Medikit);

        // Neither button changes the coins: one reports that no rewarded ad is available and the
        // other only logs.
        Assert.Contains("[ads] rewarded ad unavailable: no coins", Play.Run("click ShopPanel.btnGetCoins"));
        Assert.Contains("[log] ads   to do", Play.Run("click ShopPanel.btnGetBullets"));
        Assert.Equal(coins, PlayerProxy.Instance.Coins);

        // Bought over level select, its counters are the ones refreshed.
        Play.Run("click ShopPanel.btnShopClose", "click MenuPanel.btnPlay", "click PopuPanel.btnClose", "click LevelPanel.btnGetGrenade");
        string level = Play.Run("click ShopPanel.btnSubGrenade", "click ShopPanel.btnShopGrenade", "show");
        coins -= Data.GrenadePrice;
        Assert.Contains("LevelPanel\n  txtPlayerCoins: " + coins + "\n  txtPlayerMedikit: " + (Data.PlayerMedikit + 2)
            + "\n  txtPlayerGrenade: " + (Data.PlayerGrenade + 1), level);
        Assert.Equal(Data.PlayerGrenade + 1, PlayerProxy.Instance.Grenade);
    }

    [Fact]
    public void WeaponsBrowseBuyALockedOneAndEquipTwoCarried()
    {
        Play.ToMenu();
        // The panel opens on M24, and one step back reaches M1187, which is locked and shows its
        // price with Buy.
        Assert.Contains("WeaponPanel\n  txtWeaponName: M24\n", Play.Run("click MenuPanel.btnWeapon", "show"));
        int id = Array.IndexOf(Data.weaponName, "M1187");
        string locked = Play.Run("click WeaponPanel.btnPre", "show");
        Assert.Contains("txtWeaponName: M1187\n  txtWeaponPrice: " + Data.weaponPrice[id], locked);
        Assert.Contains("buttons: btnPre btnNext btnBuy btnBack\n  images: imgWeapon\n", locked);
        Assert.Equal("M1187", WeaponPanel.Instance.imgWeapon.sprite.name);

        // Buying takes its price from the coins and turns Buy into Equ.
        string bought = Play.Run("click WeaponPanel.btnBuy", "show");
        int coins = Data.PlayerCoins - Data.weaponPrice[id];
        Assert.Equal(coins, PlayerProxy.Instance.Coins);
        Assert.Contains("txtPlayerCoins: " + coins, bought);
        Assert.Contains("buttons: btnPre btnNext btnEqu btnBack", bought);

        // The first two carried were AK and M24; the oldest, AK, is put down.
        Assert.Contains("buttons: btnPre btnNext btnBack\n  images: imgWeapon imgEqu", Play.Run("click WeaponPanel.btnEqu", "show"));
        Assert.Equal(new[] { "M24", "M1187" }, WeaponProxy.Instance.equWeapons.Select(w => w.WeaponName));
        Assert.False(WeaponProxy.Instance.weaponDict["AK"].Equ);

        // Past the end comes the first weapon; its price is more than is left.
        Play.Run("click WeaponPanel.btnNext", "click WeaponPanel.btnNext", "click WeaponPanel.btnBuy");
        Assert.Equal("M1911", WeaponProxy.Instance.CurrentWeapon.WeaponName);
        Assert.True(WeaponProxy.Instance.CurrentWeapon.Locked);
        Assert.Contains("MenuPanel\n  txtPlayerCoins: " + coins, Play.Run("click WeaponPanel.btnBack", "show"));

        // Opened from level select, the weapon panel replaces LevelPanel, and its Back goes to the
        // menu rather than to level select.
        string fromLevels = Play.Run("click MenuPanel.btnPlay", "click PopuPanel.btnClose", "click LevelPanel.btnWeapon", "show");
        Assert.Contains("WeaponPanel", fromLevels);
        Assert.DoesNotContain("LevelPanel", fromLevels);
        Assert.Contains("MenuPanel", Play.Run("click WeaponPanel.btnBack", "show"));
    }
}
