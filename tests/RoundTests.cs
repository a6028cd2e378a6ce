/*
 * Drives whole rounds of each game mode through scripted Play commands and checks game objects and
 * the screen text that "show" prints. Every test starts from Round, which returns to the menu,
 * clicks through to the level panel, picks the mode by its integer value, optionally forces the
 * level and extra level-panel clicks, then presses play and waits a second. Standing, Count, Kill
 * and KillAll read the live BaseScript objects in the scene, so their results change as bots die
 * and waves spawn. Over waits a second and prints the screen, when the results panel is expected.
 * Several tests call Round more than once to play fresh rounds in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ParagonAI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

public class RoundTests
{
    /// <summary>From a fresh start through level select into a round of the mode, at a level reached.</summary>
    static void Round(GameMode mode, int level = 1, params string[] levelSelect)
    {
        Play.ToMenu();
        // The mode button's name is built from the enum's integer value, so the button name and
        // the GameMode values must stay in step.
        Play.Run("click MenuPanel.btnPlay", "click PopuPanel.btnClose", "click LevelPanel.btnSceneNext", "click LevelPanel.btnMode" + (int)mode);
        if (level > 1)
            MapProxy.Instance.currentMap.CurrentLevel = level;
        // With no extra arguments levelSelect is an empty array.
        Play.Run(levelSelect);
        Play.Run("click LevelPanel.btnPlay", "wait 1");
    }

    /// <summary>The bots standing, numbered as the enemies command numbers them.</summary>
    static List<BaseScript> Standing()
    {
        // Dead bots stay in the scene with their dead flag set, so they are filtered out; the
        // index in a "shoot n" command refers to this list's order.
        return Object.FindObjectsOfType(typeof(BaseScript)).Cast<BaseScript>().Where(b => !b.healthScript.dead).ToList();
    }

    static int Count(int team)
    {
        return Standing().Count(b => b.team == team);
    }

    /// <summary>Shoots the first standing bot of the team until it falls.</summary>
    static string Kill(int team = 2, bool head = false)
    {
        // FindIndex gives -1 when the team has no standing bot, and the indexing below then
        // throws, so callers make sure one is standing first.
        int n = Standing().FindIndex(b => b.team == team);
        BaseScript bot = Standing()[n];
        string printed = "";
        // Each pass fires one shot and keeps its output; a kill may take several shots, depending
        // on the weapon's damage.
        while (!bot.healthScript.dead)
        {
            printed += Play.Run("shoot " + n + (head ? " head" : ""));
            // Output starting with "! " marks a refused command, such as "! the player cannot
            // shoot now", so a refused shot fails the test rather than looping without end.
            Assert.DoesNotContain("! ", printed);
        }
        return printed;
    }

    static void KillAll()
    {
        // Starts from the kills already counted, so it can finish a round partway through: with 4
        // enemies and 1 killed it calls Kill three times.
        for (int k = GameMgr.Instance.gameControll.killedNum; k < GameMgr.Instance.gameControll.enemyNum; k++)
            Kill();
    }

    static string Over()
    {
        return Play.Run("wait 1", "show");
    }

    static string Clock(int seconds)
    {
        // Formats seconds as the HUD's mm:ss line; 125 gives "txtTime: 02:05".
        return "txtTime: " + (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    static T Find<T>() where T : Object
    {
        // Takes the first object found and throws if the scene holds none of the type.
        return (T)Object.FindObjectsOfType(typeof(T))[0];
    }

    [Fact]
    public void PlayLoadsTheMapWithThePlayerAtTheSpawnTheFirstWaveAndTheHud()
    {
        Round(GameMode.Kill, 5);
        GameControll game = GameMgr.Instance.gameControll;
        // Level 5 of three layouts is the second; it brings 5 + 2 bots, at most 4 at once.
        Assert.Same(GameMgr.Instance.levels[(5 - 1) % 3], game.currentLevel);
        // The player is expected 1.2 units above the level's player point, within 0.01.
        Assert.True(Vector3.Distance(game.currentLevel.playerPoint.position + Vector3.up * 1.2f, MoveController.Instance.transform.position) < 0.01f);
        // Counts the lines of the enemies listing that describe a team-2 bot; they must equal the
        // first wave's size.
        Assert.Equal(GameMgr.Instance.onceSpawnNum, Play.Run("enemies").Split('\n').Count(l => l.Contains("team 2, health")));

        string hud = Play.Run("wait 1", "show");
        // One second in, the clock shows the limit minus one: a limit of 60 shows 00:59.
        Assert.Contains(Clock(Data.passTime[0] - 1), hud);
        Assert.Contains("txtKilled: 0/" + (5 + 2), hud);
        Assert.Contains("txtMedikit: " + Data.PlayerMedikit, hud);
        Assert.Contains("txtGrenade: " + (Data.PlayerGrenade - 1), hud);
    }

    [Fact]
    public void ShotsDealTheWeaponsDamageAndBulletsHitTheHpBarTheHitArrowThePulseAndKill()
    {
        Round(GameMode.Kill);
        BaseScript bot = Standing()[0];
        float health = bot.healthScript.health;
        string weapon = GameRoot.Instance.weaponsManager.CurrentWeapon.name;
        Play.Run("shoot 0");
        // The expected damage is looked up by the current weapon's name in the parallel arrays
        // weaponName and weaponDamage.
        Assert.Equal(health - Data.weaponDamage[Array.IndexOf(Data.weaponName, weapon)], bot.healthScript.health);
        Assert.Contains(BulletPool.Instance.bulletList, b => b.activeSelf);

        HealthController player = MoveController.Instance.healthController;
        Assert.Contains("[sound] pain_small", Play.Run("hurt 40"));
        // The HP bar's fill is the remaining fraction of max HP, compared to three decimal places.
        Assert.Equal((player.maxHP - 40) / player.maxHP, GamePanel.Instance.imgHp.fillAmount, 3);
        Assert.True(GamePanel.Instance.HitDir.activeSelf);
        Assert.True(GamePanel.Instance.HitDir.transform.up.y < 0); // the bots stand ahead: the bullet flew back
        // One hit does not start the bar's change; after a second hit and 2.1 s it has started,
        // the bar's parent scale differs and the hit arrow is hidden.
        Assert.False(GamePanel.Instance.startChange);

        Play.Run("hurt 40");
        Vector3 scale = GamePanel.Instance.imgHp.transform.parent.localScale;
        Play.Run("wait 2.1");
        Assert.True(GamePanel.Instance.startChange);
        Assert.NotEqual(scale, GamePanel.Instance.imgHp.transform.parent.localScale);
        Assert.False(GamePanel.Instance.HitDir.activeSelf);

        Play.Run("hurt 40");
        // The third hit empties the bar, and a dead player's shot is refused.
        Assert.Equal(0f, GamePanel.Instance.imgHp.fillAmount);
        Assert.Contains("! the player cannot shoot now", Play.Run("shoot 0"));
        Assert.Contains("txtTitle: YOU LOSE", Over());
    }

    [Fact]
    public void WipeOutSendsWavesUntilAllAreDeadAndLosesWhenTheClockRunsOut()
    {
        Round(GameMode.Kill, 5);
        int enemies = 5 + 2, wave = GameMgr.Instance.onceSpawnNum;
        for (int k = 0; k < wave; k++)
            Kill();
        // With 7 enemies and a wave of 4, killing the whole first wave leaves 3 standing, so the
        // next wave has arrived.
        Assert.Equal(enemies - wave, Count(2));
        Assert.Contains("txtKilled: " + wave + "/" + enemies, Play.Run("show"));
        // Stops one short of the last bot, killing the 5th and 6th of 7, so the round must not end
        // yet.
        for (int k = wave + 1; k < enemies; k++)
            Kill();
        Assert.DoesNotContain("OverPanel", Over());
        Kill();
        Assert.Contains("txtTitle: YOU WIN", Over());

        // A level with a single spawn point still sends the next wave, one bot at a time.
        Round(GameMode.Kill, 5);
        List<Transform> points = GameMgr.Instance.gameControll.currentLevel.spawnEnemyPoint;
        // Keeps only the first spawn point.
        points.RemoveRange(1, points.Count - 1);
        for (int k = 0; k < wave; k++)
            Kill();
        Assert.Equal(1, Count(2));

        Round(GameMode.Kill);
        // Waiting the whole limit shows 00:00, and the loss follows 1.5 s later.
        Assert.Contains(Clock(0), Play.Run("wait " + Data.passTime[0], "show"));
        Assert.Contains("txtTitle: YOU LOSE", Play.Run("wait 1.5", "show"));
    }

    [Fact]
    public void BombFillsIn3SecondsPausingOutsideAndWinsWithAllKillsInEitherOrder()
    {
        Round(GameMode.Bomb);
        Play.Run("touch bomb", "wait 1.5");
        // Half of a 3-second fill; the pattern accepts 40 to 59%.
        Assert.Matches("txtBombProgress: (4|5)[0-9]%", Play.Run("show"));
        Play.Run("leave bomb", "wait 1");
        Assert.DoesNotContain("txtBombProgress", Play.Run("show"));
        Play.Run("touch bomb", "wait 1");
        // 1.5 s plus 1 s of touching gives about 83%, so progress was kept while the player stood
        // outside, not reset.
        Assert.Matches("txtBombProgress: [89][0-9]%", Play.Run("show"));
        // After 0.6 s more the bomb is done and no BombObject remains, but the win still waits for
        // every kill.
        Assert.DoesNotContain("OverPanel", Play.Run("wait 0.6", "show"));
        Assert.Empty(Object.FindObjectsOfType(typeof(BombObject)));
        KillAll();
        Assert.Contains("txtTitle: YOU WIN", Over());

        Round(GameMode.Bomb);
        KillAll();
        Assert.DoesNotContain("OverPanel", Over());
        // Kills first, bomb last: the win waits for the bomb.
        Play.Run("touch bomb", "wait 3");
        Assert.Contains("txtTitle: YOU WIN", Over());

        Round(GameMode.Bomb);
        // Dying after the bomb is done still loses.
        Play.Run("touch bomb", "wait 3", "hurt 100");
        Assert.Contains("txtTitle: YOU LOSE", Over());
    }

    [Fact]
    public void TeamCountsKillsRespawnsBothSidesAndRunsToTheTargetAndTimeChosen()
    {
        // Six presses lower the enemy number and twelve lower the time; the resulting target and
        // time are read back from GameRoot rather than assumed.
        string[] chosen = Enumerable.Repeat("click LevelPanel.btnSubEnemyNum", 6).Concat(Enumerable.Repeat("click LevelPanel.btnSubTime", 12)).ToArray();
        Round(GameMode.Team, 1, chosen);
        int target = GameRoot.teamEnemyNum, time = GameRoot.teamTime;
        string hud = Play.Run("wait 1", "show");
        Assert.Contains("txtTeamTargetNum: " + target, hud);
        Assert.Contains(Clock(time - 1), hud);

        int enemies = Count(2);
        Kill(2);
        Assert.Equal(enemies - 1, Count(2));
        Assert.Contains("txtTeam1Killed: 1", Play.Run("show"));
        Play.Run("wait 2");
        // The killed bot is replaced after the two-second wait.
        Assert.Equal(enemies, Count(2));

        // The player's death: back after 2 s, the wait shown from 0 to 100%, one more for team 2.
        Play.Run("hurt 100", "wait 1");
        string rest = Play.Run("show");
        // One second into the two-second wait the progress reads 40 to 69%.
        Assert.Matches("txtTeamProgress: [4-6][0-9]%", rest);
        Assert.Contains("txtTeam2Killed: 1", rest);
        Assert.Contains("! the player cannot shoot now", Play.Run("shoot 0"));
        rest = Play.Run("wait 1.1", "show");
        Assert.DoesNotContain("txtTeamProgress", rest);
        // The player comes back at full HP.
        Assert.Contains("imgHp: 100% full", rest);

        // The first kill already counts toward the target, so target - 1 more are needed; when
        // every bot is down, the loop waits 2 s for respawns so Kill finds one.
        for (int k = 1; k < target; k++)
        {
            if (Count(2) == 0)
                Play.Run("wait 2");
            Kill(2);
        }
        Assert.Contains("txtTitle: YOU WIN", Over());

        Round(GameMode.Team, 1, chosen);
        // At exactly the chosen time there are no results yet; they come 1.5 s later as a loss.
        Assert.DoesNotContain("OverPanel", Play.Run("wait " + time, "show"));
        Assert.Contains("txtTitle: YOU LOSE", Play.Run("wait 1.5", "show"));
    }

    [Fact]
    public void SurvivalReplacesEachKillWinsWhenTheClockRunsOutAndLosesOnDeath()
    {
        Round(GameMode.Life);
        int standing = Count(2);
        Kill();
        // Each kill is replaced at once, so the standing count is unchanged.
        Assert.Equal(standing, Count(2));
        Assert.Contains("txtKilled: 1", Play.Run("show"));
        Play.Run("hurt 100");
        Assert.Contains("txtTitle: YOU LOSE", Over());

        Round(GameMode.Life);
        Assert.Contains("txtTitle: YOU WIN", Play.Run("wait " + (Data.passTime[0] + 1.5), "show"));
        Play.Restart();
        // After a restart, the first map's saved survival level has moved on to 2.
        Assert.Equal(2, MapProxy.Instance.MapList[0].MaxLifeLevel);
    }

    [Fact]
    public void RescueWinsWithTheHostageAndAllKillsInEitherOrderAndLosesOnceWhenItDies()
    {
        Round(GameMode.Rescue);
        Hostage hostage = Find<Hostage>();
        Transform player = MoveController.Instance.transform;
        float far = Vector3.Distance(player.position, hostage.transform.position);
        Assert.Contains("[sound] FollowMe", Play.Run("touch hostage", "wait 1"));
        // Within a second of the touch the hostage has closed in by more than 2 units.
        Assert.True(Vector3.Distance(player.position, hostage.transform.position) < far - 2);
        // Kills all but one bot; the round waits for the last kill even with the hostage
        // following.
        for (int k = 1; k < GameMgr.Instance.gameControll.enemyNum; k++)
            Kill();
        Assert.DoesNotContain("OverPanel", Over());
        Kill();
        Assert.Contains("txtTitle: YOU WIN", Over());

        Round(GameMode.Rescue);
        KillAll();
        Assert.DoesNotContain("OverPanel", Over());
        Play.Run("touch hostage");
        Assert.Contains("txtTitle: YOU WIN", Over());

        Round(GameMode.Rescue);
        Kill();
        hostage = Find<Hostage>();
        // The player's shots take hp below zero; the bot-style hit after must give a single loss.
        while (hostage.hp >= 0)
            Play.Run("shoot hostage");
        hostage.ApplyDamage(10, Vector3.forward, Vector3.zero, null, false, false); // a bot's bullet hits the body
        Assert.Contains("txtTitle: YOU LOSE", Over());
        // Only the one kill's pay is added to the starting coins.
        Assert.Equal(Data.PlayerCoins + Data.killOneCoins, PlayerProxy.Instance.Coins);

        // A following hostage that a bot's bullet brings to exactly 0 dies where it falls.
        Round(GameMode.Rescue);
        hostage = Find<Hostage>();
        Play.Run("touch hostage", "wait 0.2");
        // Damage equal to hp brings it to exactly 0.
        hostage.ApplyDamage(hostage.hp, Vector3.forward, Vector3.zero, null, false, false);
        Vector3 fell = hostage.transform.position;
        Assert.Contains("txtTitle: YOU LOSE", Over());
        // The position is unchanged at the results, so the hostage stopped following where it
        // fell.
        Assert.Equal(fell, hostage.transform.position);
    }

    [Fact]
    public void PauseStopsTheGameWithSoundMusicSensitivityLinksResumeReplayAndMenu()
    {
        Round(GameMode.Kill);
        string paused = Play.Run("click GamePanel.btnPause", "wait 0.3", "show");
        // The paused scene shows the pause panel in place of the game panel, and the clock text
        // must not move over 5 s.
        Assert.Contains("scene 0 (paused)", paused);
        Assert.Contains("PausePanel", paused);
        Assert.DoesNotContain("GamePanel", paused);
        string clock = GamePanel.Instance.txtTime.text;
        Play.Run("wait 5");
        Assert.Equal(clock, GamePanel.Instance.txtTime.text);

        Play.Run("click PausePanel.btnSound", "click PausePanel.btnMusic", "slide PausePanel.SensitivitySlider 2");
        Assert.True(SetProxy.Instance.SoundMute);
        Assert.True(AudioSourceManager.Instance.BgmAudioSource.mute);
        Assert.Contains("[open] market://details?id=com.example.game.one", Play.Run("click PausePanel.btnGame1"));
        Assert.Contains("GamePanel", Play.Run("click PausePanel.btnResume", "wait 1.1", "show"));
        // Slider value 2 is expected to give sensitivity 2 × 0.2 = 0.4.
        Assert.Equal(2 * 0.2f, SetProxy.Instance.Sensitivity, 3);
        Assert.NotEqual(clock, GamePanel.Instance.txtTime.text);

        Play.Run("click GamePanel.btnPause", "wait 0.3");
        // Replay and Menu each need a fresh pause; replay reloads scene 0 and menu loads the Menu
        // scene.
        Assert.Contains("[scene] 0", Play.Run("click PausePanel.btnReplay"));
        Play.Run("click GamePanel.btnPause", "wait 0.3");
        Assert.Contains("[scene] Menu", Play.Run("click PausePanel.btnMenu"));
    }

    [Fact]
    public void MedikitRefillsAndCountsDownAndDoesNothingWhenNoneAreLeft()
    {
        Round(GameMode.Kill);
        HealthController player = MoveController.Instance.healthController;
        Play.Run("hurt 80", "click GamePanel.btnMedikit");
        // A medikit restores max HP and stops the bar's change.
        Assert.Equal(player.maxHP, player.CurrentHP);
        Assert.False(GamePanel.Instance.startChange);
        Assert.Contains("txtMedikit: " + (Data.PlayerMedikit - 1), Play.Run("show"));
        // Starts at 1 because one medikit is already used.
        for (int i = 1; i < Data.PlayerMedikit; i++)
            Play.Run("click GamePanel.btnMedikit");
        Assert.Equal(0, PlayerProxy.Instance.Medikit);
        Play.Run("hurt 30", "click GamePanel.btnMedikit");
        // With none left the press does nothing, so HP stays at max - 30.
        Assert.Equal(player.maxHP - 30, player.CurrentHP);
        Assert.Equal((player.maxHP - 30) / player.maxHP, GamePanel.Instance.imgHp.fillAmount, 3);
    }

    [Fact]
    public void AHeadshotKillIsShownAndPaysItsCoins()
    {
        Round(GameMode.Kill);
        int enemies = GameMgr.Instance.gameControll.enemyNum;
        // Headshots: Kill's returned output carries the sound.
        Assert.Contains("[sound] HeadShoot", Kill(2, true));
        Assert.True(GamePanel.Instance.imgHeadShoot.gameObject.activeSelf);
        Play.Run("wait 1.1");
        // The headshot image hides after 1.1 s, and a second headshot shows it again.
        Assert.False(GamePanel.Instance.imgHeadShoot.gameObject.activeSelf);
        Kill(2, true);
        Assert.True(GamePanel.Instance.imgHeadShoot.gameObject.activeSelf);
        KillAll();
        string results = Over();
        Assert.Contains("txtHeadShoots: 2", results);
        Assert.Contains("txtHeadShootsCoins: " + 2 * Data.headShootNumCoins, results);
        // Reward is each enemy's kill pay plus two headshot pays: 4 enemies at 100 and 2 at 50
        // give 500.
        Assert.Contains("txtReward: " + (enemies * Data.killOneCoins + 2 * Data.headShootNumCoins), results);
        Assert.Equal(Data.PlayerCoins + enemies * Data.killOneCoins + 2 * Data.headShootNumCoins, PlayerProxy.Instance.Coins);
    }

    [Fact]
    public void ResultsPayTheCoinsSaveTheNextLevelAndLeadOnWithTheRatePromptTwice()
    {
        Round(GameMode.Kill);
        int enemies = GameMgr.Instance.gameControll.enemyNum;
        KillAll();
        string won = Over();
        Assert.Contains("txtTitle: YOU WIN", won);
        // The kill count and its coins sit on adjacent lines of the results text.
        Assert.Contains("txtKilled: " + enemies + "\n  txtKilledCoins: " + enemies * Data.killOneCoins, won);
        Assert.Contains("txtTime: " + GameMgr.Instance.gameControll.allSecond + "\n  txtReward: " + enemies * Data.killOneCoins, won);
        Assert.Equal(Data.PlayerCoins + enemies * Data.killOneCoins, PlayerProxy.Instance.Coins);
        Assert.True(OverPanel.Instance.imgRate.gameObject.activeSelf);
        Assert.Contains("[open] market://details?id=" + GameR.packageName, Play.Run("click OverPanel.btnRate"));
        Assert.Contains("[open] market://details?id=com.example.game.two", Play.Run("click OverPanel.btnGame2"));
        Play.Run("click OverPanel.btnClose");
        // Closing hides the rate prompt.
        Assert.False(OverPanel.Instance.imgRate.gameObject.activeSelf);

        // Next loads level 2, which brings 2 + 2 bots.
        Assert.Contains("txtKilled: 0/" + (2 + 2), Play.Run("click OverPanel.btnNext", "wait 0.5", "show"));
        string lost = Play.Run("hurt 100", "wait 1", "show");
        Assert.Contains("txtTitle: YOU LOSE", lost);
        Assert.Contains("btnNext(disabled)", lost);
        // The rate prompt shows again on this second result but not on the third.
        Assert.True(OverPanel.Instance.imgRate.gameObject.activeSelf);
        Assert.Contains("txtKilled: 0/" + (2 + 2), Play.Run("click OverPanel.btnReplay", "wait 0.5", "show"));
        Play.Run("hurt 100", "wait 1");
        Assert.False(OverPanel.Instance.imgRate.gameObject.activeSelf);
        Assert.Contains("[scene] Menu", Play.Run("click OverPanel.btnMenu"));

        Play.Restart();
        // The win was saved: after a restart the first map's kill level is 2.
        Assert.Equal(2, MapProxy.Instance.MapList[0].MaxKillLevel);
    }

    [Fact]
    public void DraggingTheLookPadTurnsBodyAndHeadAndAPressOnTheFireAreaShoots()
    {
        Round(GameMode.Kill);
        TouchRotate look = TouchRotate.Instance;
        Play.Run("drag TouchRotate.touch 0 0 100 50");
        // A drag of (100, 50) turns the body by 100 × Sensitivity about y and tilts the head by
        // -50 × Sensitivity, read back as 360 minus that angle.
        Assert.Equal(100 * Data.Sensitivity, MoveController.Instance.transform.eulerAngles.y, 2);
        Assert.Equal(360 - 50 * Data.Sensitivity, look.PlayerHealth.transform.localRotation.eulerAngles.x, 2);

        // A press at the fire area's position sets isShoot and release clears it; a press one
        // area-width to the right does not.
        look.OnPointerDown(new PointerEventData { position = look.Shoot.position });
        Assert.True(look.isShoot);
        look.OnPointerUp(new PointerEventData { position = look.Shoot.position });
        Assert.False(look.isShoot);
        look.OnPointerDown(new PointerEventData { position = look.Shoot.position + Vector3.right * look.Shoot.sizeDelta.x });
        Assert.False(look.isShoot);
    }
}
