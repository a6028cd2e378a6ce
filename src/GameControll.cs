/*
 * Base class for the round controllers: it holds the counters, clock and flags the modes share,
 * and runs the steps common to all of them. LoadPlayer spawns the player and wires up weapons,
 * grenades and audio. LoadMap resets the counters, sets enemyNum and the clock, prepares the HUD
 * for the mode, and ends by calling the mode's GameStartLoadAI. GameUpdate ticks the countdown
 * each frame, and GameOver freezes the round, then pays coins and shows the over panel through a
 * coroutine. SetAIGrade hooks a bot's death callback and scales its stats by level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameControll
{
    /// <summary>
    /// Must be assigned before LoadMap, because GameStartLoadAI in every mode reads its spawn
    /// points.
    /// </summary>
    public Level currentLevel;

    public int enemyNum;
    public int killedNum;
    public int currentLiveEnemy;
    public int headShootNum;

    public int allSecond;

    public bool isWin;
    // 游戏总时间
    public int passTime;
    // 分钟
    public int minute;
    // 秒
    public int second;

    /// <summary>
    /// Holds the part of the current second still to run; UpdateTime subtracts frame time from it.
    /// </summary>
    public float timer = 1;
    // 游戏结束
    public bool gameover;

    public ParagonAI.TargetScript playerTargetScript;

    public GameControll()
    {
        
    }

    public virtual void LoadMap()
    {
        AudioSourceManager.Instance.BgmAudioSource.Stop ();
        currentLiveEnemy = 0;
        killedNum = 0;
        headShootNum = 0;
        isWin = false;
        allSecond = 0;
        // The enemy count grows with the level and is capped at 12: level 3 gives 5, and level 15
        // gives 17, clamped to 12. Rescue adds 2 after the cap, so it can reach 14.
        enemyNum = MapProxy.Instance.currentMap.CurrentLevel + 2;
        if (enemyNum > 12)
        {
            enemyNum = 12;
        }
        // The team round runs for the time chosen in level select.
        passTime = MapProxy.Instance.currentMap.Mode == GameMode.Team ? GameRoot.teamTime : MapProxy.Instance.currentMap.passTime;
        minute = passTime / 60;
        second = passTime % 60;

        timer = 1;

        PoolManager.Instance.InitAllPool();
        switch (MapProxy.Instance.currentMap.Mode)
        {
            case GameMode.Team:
                GamePanel.Instance.TeamInit(GameRoot.teamEnemyNum);
                MoveController.Instance.healthController.showDie = false;
                break;
            case GameMode.Life:
                GamePanel.Instance.LifeInit();
                break;
            case GameMode.Rescue:
                enemyNum += 2;
                GamePanel.Instance.OtherInit(enemyNum);
                break;
            case GameMode.Bomb:
                GamePanel.Instance.OtherInit(enemyNum);
                break;
            case GameMode.Kill:
                GamePanel.Instance.OtherInit(enemyNum);
                break;
            default:
                break;
        }
        GamePanel.Instance.imgHp.fillAmount = 1f;
        GamePanel.Instance.txtMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        // Reads the weaponsManager that LoadPlayer stores, so LoadPlayer is expected to run first.
        PlayControll.Instance.txtGrenade.text = GameRoot.Instance.weaponsManager.Grenade.magsRemaining.ToString();
        
        // Called last so the subclass's spawning sees the reset counters and the final enemyNum.
        GameStartLoadAI();
    }

    public virtual void LoadPlayer()
    {
        GameObject temp;
        if (MapProxy.Instance.currentMap.Mode == GameMode.Team)
        {
            // In Team mode the player takes the last team1 point, which TeamControll's first spawn
            // leaves out of its friend list.
            Transform point = currentLevel.team1SpawnPoint[currentLevel.team1SpawnPoint.Count - 1];
            temp = GameObject.Instantiate(GameRoot.Instance.PlayerGameObject, new Vector3(point.position.x, point.position.y + 1.2f, point.position.z), point.rotation) as GameObject;
        }
        else
        {
            temp = GameObject.Instantiate(GameRoot.Instance.PlayerGameObject, new Vector3(currentLevel.playerPoint.position.x, currentLevel.playerPoint.position.y + 1.2f, currentLevel.playerPoint.position.z), currentLevel.playerPoint.rotation) as GameObject;
        }

        playerTargetScript = temp.GetComponent<ParagonAI.TargetScript>();

        GameMgr.Instance.playerCol = temp.GetComponent<Collider>();
        GameMgr.Instance.healthController = temp.GetComponent<HealthController>();
        GameMgr.Instance.healthController.DieOver += GameMgr.Instance.PlayDie;

        WeaponsManager wm = temp.transform.GetComponentInChildren<WeaponsManager>(true);
        for (int i = 0; i < wm.weaponList.Count; i++)
        {
            // Each weapon object is matched to its data by GameObject name; a name missing from
            // weaponDict makes the Dictionary indexer throw.
            wm.weaponList[i].Init(WeaponProxy.Instance.weaponDict[wm.weaponList[i].name]);
        }
        wm.currentWeapon = 0;
        GameRoot.Instance.weaponsManager = wm;

        wm.Grenade.Init(WeaponProxy.Instance.grenade);
        if (PlayerProxy.Instance.Grenade > 0)
        {
            // A stored count of 3 leaves magsRemaining at 2; with none stored, both ammo and mags
            // are zeroed.
            wm.Grenade.magsRemaining = PlayerProxy.Instance.Grenade - 1;
        }
        else
        {
            wm.Grenade.currentAmmo = 0;
            wm.Grenade.magsRemaining = 0;
        }

        for (int i = 0; i < wm.weaponList.Count; i++)
        {
            if (wm.weaponList[i].equ == false)
            {
                GameMgr.Instance.HideGameObject(wm.weaponList[i].gameObject);
            }
        }
        wm.gameObject.SetActive(true);

        PlayerAudioManager pam = temp.GetComponentInChildren<PlayerAudioManager>();
        AudioSourceManager.Instance.AddSource(pam.damageSource);
        AudioSourceManager.Instance.AddSource(pam.footstepsSource);
        AudioSourceManager.Instance.AddSource(pam.weaponFarSource);
        AudioSourceManager.Instance.AddSource(pam.weaponNearSource);
        AudioSourceManager.Instance.AddSource(pam.heartSource);
        AudioSourceManager.Instance.AddSource(pam.BulletSource);

        SetProxy.Instance.SetButtonSound();

        Transform trans = temp.transform.Find("Canvas");
        // Moves the player's Canvas to the scene root, so it is no longer a child of the player
        // object.
        trans.SetParent(null);
    }

    public virtual void GameStartLoadAI()
    {

    }

    public virtual void GameUpdate()
    {
        // Relies on Time.deltaTime, so it is meant to be called once per frame; the clock stops
        // once gameover is set.
        if (!gameover)
        {
            UpdateTime();
        }
    }

    public virtual void GameWin()
    {

    }

    public virtual void GameOver()
    {
        GameManager.GameOver();
        gameover = true;

        TouchRotate.Instance.Close();
        TouchMove.Instance.Close();

        // GameControll is a plain class, so the coroutine has to run on GameRoot's MonoBehaviour.
        GameRoot.Instance.StartCoroutine(ShowOver());
    }

    IEnumerator ShowOver()
    {
        yield return new WaitForSeconds(0.2f);

        if (isWin)
        {
            MapProxy.Instance.currentMap.CurrentLevel++;
        }

        // The payout is kills times Data.killOneCoins plus head shots times
        // Data.headShootNumCoins. The level advances only on a win.
        int killedCoins = killedNum * Data.killOneCoins;
        int headShootCoins = headShootNum * Data.headShootNumCoins;
        int rewardCoins = killedCoins + headShootCoins;
        PlayerProxy.Instance.AddCoins(rewardCoins);

        OverArgs oa = new OverArgs() { isWin = isWin, killedNum = killedNum, killedCoins = killedCoins, headShootNum = headShootNum, headShootCoins = headShootCoins, RewardCoins = rewardCoins, time = allSecond };
        OverPanel.Instance.ShowOverPanel(oa);

        PlayControll.Instance.gameObject.SetActive(false);
        GamePanel.Instance.Hide();
    }

    private void UpdateTime()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            allSecond++;

            // Adding 1 instead of resetting keeps any overshoot, but one frame still advances at
            // most one second. With passTime 60, the display runs from 01:00 to 00:00, and the
            // 61st tick ends the round.
            timer += 1;
            second--;
            if (second < 0)
            {
                minute--;
                if (minute < 0)
                {
                    // The clock stays at 00:00 when the time is up.
                    minute = second = 0;
                    GameOver();
                }
                else
                {
                    second = 59;
                }
            }
            GamePanel.Instance.txtTime.text = minute.ToString("00") + ":" + second.ToString("00");
        }
    }

    public virtual void PlayDie()
    {
        isWin = false;
        GameOver();
    }

    public void SetAIGrade(ParagonAI.BaseScript bs, ParagonAI.GunScript gs, OnAIDeth func)
    {
        // The local currentLevel is the level number and hides the Level field of the same name.
        // Levels 5 and below keep the prefab's stats. Level 12, for example, falls in the >10
        // tier: speeds 3/2/1, damage 8, firing angle 5.
        bs.AiDeth += func;
        int currentLevel = MapProxy.Instance.currentMap.CurrentLevel;
        if (currentLevel > 20)
        {
            bs.maxSpeed = 5f;
            bs.alertSpeed = 4f;
            bs.idleSpeed = 3f;
            gs.damage = 10f;
            gs.maxFiringAngle = 15f;
        }
        else if (currentLevel > 15)
        {
            bs.maxSpeed = 4f;
            bs.alertSpeed = 3f;
            bs.idleSpeed = 2f;
            gs.damage = 9f;
            gs.maxFiringAngle = 10f;
        }
        else if (currentLevel > 10)
        {
            bs.maxSpeed = 3f;
            bs.alertSpeed = 2f;
            bs.idleSpeed = 1f;
            gs.damage = 8f;
            gs.maxFiringAngle = 5f;
        }
        else if (currentLevel > 5)
        {
            bs.maxSpeed = 3f;
            bs.alertSpeed = 2f;
            bs.idleSpeed = 1f;
            gs.damage = 7f;
            gs.maxFiringAngle = 3f;
        }
    }
}
