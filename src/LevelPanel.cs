/*
 * Runs the level-select screen in two views. The map view (imgGameScene) picks or buys one of four
 * maps; the play view (imgGamePlay) picks a mode, a level page or the team settings. Selection
 * state lives in MapProxy.Instance.currentMap and in GameRoot's team fields; the panel reads and
 * writes them and redraws. Show fills the map view and calls ShowGameScene. The next button calls
 * ShowGameLevel, which finds the page holding the current level and hands off through
 * UpdateCurrentModeAndInfo to either the level grid or the team info. Play hides the panel and
 * loads the scene named after the map Id after a short delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 选关界面
/// </summary>
public class LevelPanel : PanelBase<LevelPanel>
{
    public Button btnGetFreeCoins;
    public Button btnGetFreeBullect;
    public Button btnGetMedikit;
    public Button btnGetGrenade;
    public Button btnWeapon;
    public Button btnSet;
    public Button btnBack;
    public Button btnSceneNext;
    public Button btnPlay;
    public Button btnShop;
    public Button btnMore;
    public Button btnMode0;
    public Button btnMode1;
    public Button btnMode2;
    public Button btnMode3;
    public Button btnMode4;
    public Button btnMap0;
    public Button btnMapLocekd0;
    public Button btnMap1;
    public Button btnMapLocekd1;
    public Button btnMap2;
    public Button btnMapLocekd2;
    public Button btnMap3;
    public Button btnMapLocekd3;
    public Button btnLevelPre;
    public Button btnLevelNext;
    public Button btnSubEnemyNum;
    public Button btnAddEnemyNum;
    public Button btnSubTime;
    public Button btnAddTime;
    public Button btnRank;
    public Button btnAchv;

    public Button btnGame1;
    public Button btnGame2;

    public Image mapContainer;
    public Image imgGameScene;
    public Image imgGamePlay;
    public Image imgCurrentMapBG;
    public Image imgCurrentModeBG;
    public Image imgCurrentMap;
    public Image imgCurrentLevel;
    public Image imgGameLevel;
    public Image imgGameTeam;

    public Text txtPlayerCoins;
    public Text txtPlayerMedikit;
    public Text txtPlayerGrenade;
    public Text txtTeamEnemyNum;
    public Text txtTeamTime;
    public Text txtTeamDes;
    public Text txtLevelDes;

    public Text txtMapName0;
    public Text txtMapName1;
    public Text txtMapName2;
    public Text txtMapName3;
    public Text txtMapPrice0;
    public Text txtMapPrice1;
    public Text txtMapPrice2;
    public Text txtMapPrice3;

    public Text txtCurrentMapName;

    public Text[] txtLevels;
    //关卡数目显示文本
    public Button[] btnLevels;
    /// <summary>
    /// imgLockeds holds the lock overlay for each slot and is matched to btnLevels by index.
    /// UpdateCurrentMapLevel hides an overlay exactly where its button is made interactable.
    /// </summary>
    public Image[] imgLockeds;
    /// <summary>
    /// page is the zero-based level page shown in the grid. pageSize is set in Awake from
    /// txtLevels, and page n covers levels n*pageSize+1 to (n+1)*pageSize.
    /// </summary>
    int page;
    int pageSize;

    /// <summary>
    /// Made active in LoadGame just before the scene load starts.
    /// </summary>
    public GameObject load;


    public override void Awake()
    {
        base.Awake();
        //注册按钮的方法

        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnSceneNext, OnBtnSceneNextClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnWeapon, OnBtnWeaponClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnLevelPre, OnBtnLevelPreClick);
        RegisterBtn(btnLevelNext, OnBtnLevelNextClick);
        RegisterBtn(btnShop, OnBtnShopClick);
        RegisterBtn(btnGetMedikit, OnBtnGetMedikitClick);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenadeClick);
        // The mode, map, level-count and store-link buttons each share one handler, and the index
        // or direction is passed as a fixed argument.
        RegisterBtn(btnMode0, OnBtnModeClick, 0);
        RegisterBtn(btnMode1, OnBtnModeClick, 1);
        RegisterBtn(btnMode2, OnBtnModeClick, 2);
        RegisterBtn(btnMode3, OnBtnModeClick, 3);
        RegisterBtn(btnMode4, OnBtnModeClick, 4);
        RegisterBtn(btnAddEnemyNum, OnBtnAddorSubEnemyNum, true);
        RegisterBtn(btnSubEnemyNum, OnBtnAddorSubEnemyNum, false);
        RegisterBtn(btnAddTime, OnBtnAddorSubTime, true);
        RegisterBtn(btnSubTime, OnBtnAddorSubTime, false);
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnMap0, OnBtnMapClick, 0);
        RegisterBtn(btnMap1, OnBtnMapClick, 1);
        RegisterBtn(btnMap2, OnBtnMapClick, 2);
        RegisterBtn(btnMap3, OnBtnMapClick, 3);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnAchv, OnBtnAchvClick);
        RegisterBtn(btnGame1, OnBtnGameClick,1);
        RegisterBtn(btnGame2, OnBtnGameClick,2);

        // Each locked-map cover passes itself along, so a successful purchase can hide that exact
        // cover.
        btnMapLocekd0.onClick.AddListener(()=> { OnBtnMapLockedClick(0,btnMapLocekd0); });
        btnMapLocekd1.onClick.AddListener(() => { OnBtnMapLockedClick(1, btnMapLocekd1); });
        btnMapLocekd2.onClick.AddListener(() => { OnBtnMapLockedClick(2, btnMapLocekd2); });
        btnMapLocekd3.onClick.AddListener(() => { OnBtnMapLockedClick(3, btnMapLocekd3); });

        foreach (Button item in btnLevels)
        {
            // Each level button passes its own GameObject, which OnBtnLevelClick matches against
            // btnLevels to find its slot.
            RegisterBtn(item, OnBtnLevelClick, item.gameObject);
        }
        // pageSize is the number of level slots per page; btnLevels and imgLockeds are indexed with
        // the same slot index, so they need at least this many entries.
        pageSize = txtLevels.Length;
    }
    void OnBtnSetClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetPanel.Instance.Show();
    }
    /// <summary>
    /// The weapon and back buttons hide this panel before showing the next one, while settings,
    /// shop and share open on top of it.
    /// </summary>
    void OnBtnWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
        WeaponPanel.Instance.Show();
    }

    private void OnBtnGetFreeCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }
    private void OnBtnGetGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }
    private void OnBtnGetMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }
    /// <summary>
    /// 点击返回退出
    /// </summary>
    void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
        MenuPanel.Instance.Show();
    }
    /// <summary>
    /// Picking a map only changes currentMap and moves the highlight; the play view reads
    /// currentMap when it opens.
    /// </summary>
    void OnBtnMapClick(int mapid)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        MapProxy.Instance.currentMap = MapProxy.Instance.MapList[mapid];
        UpdateCurrentMapBGAndInfo();
    }
    void OnBtnMapLockedClick(int mapid, Button btn)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The map is bought for its price; short of coins it stays locked and the shop opens.
        if (!PlayerProxy.Instance.GetCoins(MapProxy.Instance.MapList[mapid].Price))
        {
            ShopPanel.Instance.Show(false);
            return;
        }
        // After a purchase the map becomes current and unlocked, the coin count is redrawn from
        // PlayerProxy and its cover button is hidden.
        MapProxy.Instance.currentMap = MapProxy.Instance.MapList[mapid];
        MapProxy.Instance.currentMap.Locked = false;
        txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        btn.gameObject.SetActive(false);
    }
    void OnBtnLevelClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Only the first pageSize buttons are checked. On a match the chosen level is stored and
        // the selection marker jumps onto the pressed button.
        for (int i = 0; i < pageSize; i++)
        {
            if (go == btnLevels[i].gameObject)
            {
                // Levels are 1-based across pages: with pageSize 10, page 2 and slot i 3 give
                // level 24.
                MapProxy.Instance.currentMap.CurrentLevel = page * pageSize + i+1;
                imgCurrentLevel.transform.position = go.transform.position;
                break;
            }
        }
    }
    void OnBtnLevelNextClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The grid is redrawn for the next page. Pages after the one holding the current level
        // come out fully locked in UpdateCurrentMapLevel.
        page++;
        UpdateCurrentMapLevel();
    }
    void OnBtnLevelPreClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);

        page--;
        // Going below page 0 clamps back to 0 and returns without a redraw, since page 0 is the
        // page already shown.
        if (page < 0)
        {
            page = 0;
            return;
        }
        UpdateCurrentMapLevel();
    }
    private void OnBtnSceneNextClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);

        ShowGameLevel();
    }
    private void OnBtnPlayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // GameManager.LoadGame is called at once, and the scene load itself is deferred 0.2
        // seconds through Invoke to LoadGame.
        Hide();
        GameManager.LoadGame();
        Invoke("LoadGame", 0.2f);
    }

    void OnBtnModeClick(int mode)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // After SetGameMode the redraw reads currentMap.Mode to choose which sub-panel appears.
        MapProxy.Instance.currentMap.SetGameMode(mode);
        UpdateCurrentModeAndInfo();
    }
    /// <summary>
    /// 添加或者减少敌人数量
    /// </summary>
    private void OnBtnAddorSubEnemyNum(bool isAdd)
    {
        // The enemy count moves by 1 with a floor of 10. At 10, pressing minus gives 9, which is
        // raised back to 10.
        if (isAdd)
        {
            GameRoot.teamEnemyNum++;
        }
        else
        {
            GameRoot.teamEnemyNum--;
            if (GameRoot.teamEnemyNum < 10)
            {
                GameRoot.teamEnemyNum = 10;
            }
        }
        //更新显示
        UpdateCurrentMapTeamInfo();
    }
    private void OnBtnAddorSubTime(bool isAdd)
    {
        // Time moves in 5-second steps with a floor of 60. 60 minus 5 is 55, which is reset to 60;
        // 60 plus 5 shows "65s".
        if (isAdd)
        {
            GameRoot.teamTime += 5;
        }
        else
        {
            GameRoot.teamTime -= 5;
            if (GameRoot.teamTime < 60)
            {
                GameRoot.teamTime = 60;
            }
        }
        //更新显示
        UpdateCurrentMapTeamInfo();
    }
    private void OnBtnMoreClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SharePanel.Instance.Show(true);
    }
    private void OnBtnShopClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }
    private void OnBtnRankClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The leaderboard index is map Id * 4 plus 1 to 4 by mode, so map 0 Kill uses 1, map 0 Bomb
        // uses 2 and map 1 Kill uses 5; Team mode opens no leaderboard.
        switch (MapProxy.Instance.currentMap.GameMode)
        {
            case GameMode.Kill:
                GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxKillLevel, MapProxy.Instance.currentMap.Id * 4 + 1);
                break;
            case GameMode.Bomb:
                GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxBombLevel, MapProxy.Instance.currentMap.Id * 4 + 2);
                break;
            case GameMode.Life:
                GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxLifeLevel, MapProxy.Instance.currentMap.Id * 4 + 3);
                break;
            case GameMode.Rescue:
                GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxRescueLevel, MapProxy.Instance.currentMap.Id * 4 + 4);
                break;
            default:
                break;
        }
    }
    private void OnBtnAchvClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Achievements receive the map proxy's MaxAllLevel, whatever the current map or mode.
        GameManager.ShowAchievementsRequested(MapProxy.Instance.MaxAllLevel);
    }
    private void OnBtnGameClick(int id)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // id 1 opens the first download id; any other value opens the second.
        if(id==1)
        {
            GameManager.OpenDownload("com.call.sniper.battlefield.shooter.fire");
        }
        else
        {
            GameManager.OpenDownload("com.swat.counter.terrorist.shooter.fire");
        }
    }
    public override void Show()
    {
        base.Show();
        // Map slots 0 to 3 are filled by fixed index, so MapList needs at least four entries. Each
        // lock cover is shown only while its map is Locked.
        txtMapName0.text = MapProxy.Instance.MapList[0].MapName;
        txtMapName1.text = MapProxy.Instance.MapList[1].MapName;
        txtMapName2.text = MapProxy.Instance.MapList[2].MapName;
        txtMapName3.text = MapProxy.Instance.MapList[3].MapName;
        txtMapPrice0.text = MapProxy.Instance.MapList[0].Price.ToString();
        txtMapPrice1.text = MapProxy.Instance.MapList[1].Price.ToString();
        txtMapPrice2.text = MapProxy.Instance.MapList[2].Price.ToString();
        txtMapPrice3.text = MapProxy.Instance.MapList[3].Price.ToString();
        btnMapLocekd0.gameObject.SetActive(MapProxy.Instance.MapList[0].Locked);
        btnMapLocekd1.gameObject.SetActive(MapProxy.Instance.MapList[1].Locked);
        btnMapLocekd2.gameObject.SetActive(MapProxy.Instance.MapList[2].Locked);
        btnMapLocekd3.gameObject.SetActive(MapProxy.Instance.MapList[3].Locked);
        txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
        // Show ends by calling ShowGameScene, so the panel reopens on the map view.
        ShowGameScene();
    }

    public void ShowGameScene()
    {
        imgGamePlay.gameObject.SetActive(false);
        imgGameScene.gameObject.SetActive(true);
        UpdateCurrentMapBGAndInfo();
    }
    public void ShowGameLevel()
    {
        imgGamePlay.gameObject.SetActive(true);
        imgGameScene.gameObject.SetActive(false);
        // The preview sprite is taken from GameRoot.mapSprites by map Id, so that array needs an
        // entry at every map Id.
        imgCurrentMap.sprite = GameRoot.Instance.mapSprites[MapProxy.Instance.currentMap.Id];
        txtCurrentMapName.text = MapProxy.Instance.currentMap.MapName;


        // Opens on the page holding the current level: with pageSize 10, level 15 gives page 1,
        // showing levels 11–20.
        page = (MapProxy.Instance.currentMap.CurrentLevel - 1) / pageSize;
        UpdateCurrentModeAndInfo();
    }
    /// <summary>
    /// 根据模式更新UI
    /// </summary>
    private void UpdateCurrentModeAndInfo()
    {
        // Both sub-panels are hidden first, and the mode branch then turns on the one it needs:
        // the level grid for Kill, Bomb, Life and Rescue, the team panel for Team. Team leaves
        // txtLevelDes as it was. A mode outside these cases leaves both hidden and the mode
        // highlight unmoved.
        imgGameTeam.gameObject.SetActive(false);
        imgGameLevel.gameObject.SetActive(false);
        switch (MapProxy.Instance.currentMap.Mode)
        {
            case GameMode.Kill:
                txtLevelDes.text = "Destroy all enemies" ;
                imgCurrentModeBG.transform.position = btnMode0.transform.position;
                UpdateCurrentMapLevel();
                break;
            case GameMode.Team:
                imgCurrentModeBG.transform.position = btnMode1.transform.position;
                UpdateCurrentMapTeamInfo();
                break;
            case GameMode.Bomb:
                txtLevelDes.text = "Dismantle the bomb and destroy all enemies" ;
                imgCurrentModeBG.transform.position = btnMode2.transform.position;
                UpdateCurrentMapLevel();
                break;
            case GameMode.Life:
                txtLevelDes.text = "Live to the end" ;
                imgCurrentModeBG.transform.position = btnMode3.transform.position;
                UpdateCurrentMapLevel();
                break;
            case GameMode.Rescue:
                txtLevelDes.text = "Save hostages and destroy all enemies";
                imgCurrentModeBG.transform.position = btnMode4.transform.position;
                UpdateCurrentMapLevel();
                break;
            default:
                break;
        }
    }

    private void UpdateCurrentMapBGAndInfo()
    {
        // The highlight follows map Ids 0 to 3; any other Id leaves it where it was.
        switch (MapProxy.Instance.currentMap.Id)
        {
            case 0:
                imgCurrentMapBG.transform.position = btnMap0.transform.position;
                break;
            case 1:
                imgCurrentMapBG.transform.position = btnMap1.transform.position;
                break;
            case 2:
                imgCurrentMapBG.transform.position = btnMap2.transform.position;
                break;
            case 3:
                imgCurrentMapBG.transform.position = btnMap3.transform.position;
                break;
            default:
                break;
        }
    }
    

    private void UpdateCurrentMapLevel()
    {
        // Redraws the grid for page and sets each slot's lock from two values. One is the page
        // holding CurrentLevel. The other is record, the count of open slots taken from the mode's
        // max level. The current level's page opens slots 0 to record-1, earlier pages open every
        // slot and later pages lock every slot. Team or any other mode keeps record 0.
        imgGameLevel.gameObject.SetActive(true);
        //记录关卡解锁情况
        int record = 0;
        switch (MapProxy.Instance.currentMap.Mode)
        {
            case GameMode.Kill:
                // record is the count of unlocked slots on the page: MaxKillLevel 27 with pageSize
                // 10 gives 7, so slots 0–6 are open.
                record = MapProxy.Instance.currentMap.MaxKillLevel % pageSize;
                break;
            case GameMode.Bomb:
                record = MapProxy.Instance.currentMap.MaxBombLevel % pageSize;
                break;
            case GameMode.Life:
                record = MapProxy.Instance.currentMap.MaxLifeLevel % pageSize;
                break;
            case GameMode.Rescue:
                record = MapProxy.Instance.currentMap.MaxRescueLevel % pageSize;
                break;
            default:
                break;
        }
        // With pageSize 10 and CurrentLevel 23, targetNum is page 2 and currentTargetNum is slot 3
        // (1-based).
        int targetNum = MapProxy.Instance.currentMap.CurrentLevel / pageSize;
        int currentTargetNum = (MapProxy.Instance.currentMap.CurrentLevel) - targetNum * pageSize;
        // A remainder of 0 means the last slot of the previous page, so it is mapped to pageSize and
        // the index at the end stays in range.
        if (currentTargetNum == 0)
        {
            currentTargetNum = pageSize;
            targetNum--;
        }
        // A max level that is a multiple of pageSize, including 0, gives remainder 0 and is read
        // as a full page. MaxKillLevel 20 with pageSize 10 opens all ten slots on the current
        // level's page.
        if (record == 0)
        {
            //没有一个没解锁的等级 就说明只解锁了第一个
            record = pageSize;
        }
        // With pageSize 10 and CurrentLevel 23, targetNum is 2. Page 2 uses record, pages 0 and 1
        // are fully open, and page 3 onward is fully locked.
        if (targetNum == page)
        {
            //更新关卡显示
            for (int i = 0; i < pageSize; i++)
            {
                txtLevels[i].text = (page * pageSize + i + 1).ToString();
                //解锁这个关卡
                if (i <= record - 1)
                {
                    btnLevels[i].interactable = true;
                    imgLockeds[i].gameObject.SetActive(false);
                }
                else//锁上
                {
                    btnLevels[i].interactable = false;
                    imgLockeds[i].gameObject.SetActive(true);
                }
            }

            // The marker is shown only on the page that holds the current level.
            imgCurrentLevel.gameObject.SetActive(true);
        }
        else if (targetNum > page)
        {
            //全部解锁
            //更新关卡显示
            for (int i = 0; i < pageSize; i++)
            {
                txtLevels[i].text = (page * pageSize + i + 1).ToString();
                btnLevels[i].interactable = true;
                imgLockeds[i].gameObject.SetActive(false);
                imgCurrentLevel.gameObject.SetActive(false);
            }
        }
        else
        {
            //全部锁上
            //更新关卡显示
            for (int i = 0; i < pageSize; i++)
            {
                txtLevels[i].text = (page * pageSize + i + 1).ToString();
                btnLevels[i].interactable = false;
                imgLockeds[i].gameObject.SetActive(true);
                imgCurrentLevel.gameObject.SetActive(false);
            }
        }
        // The marker is moved even on pages where it is hidden; currentTargetNum is 1 to pageSize,
        // so the index is valid.
        imgCurrentLevel.transform.position = btnLevels[currentTargetNum - 1].transform.position;
    }

    /// <summary>
    /// 团队模式信息显示
    /// </summary>
    private void UpdateCurrentMapTeamInfo()
    {
        imgGameTeam.gameObject.SetActive(true);
        txtTeamEnemyNum.text = GameRoot.teamEnemyNum.ToString();
        // Team time is shown in seconds, such as "75s", and the description repeats both values:
        // "Destroy 12 enemies in 75 sec".
        txtTeamTime.text = GameRoot.teamTime.ToString() + "s";
        txtTeamDes.text = "Destroy " + GameRoot.teamEnemyNum + " enemies in " + GameRoot.teamTime + " sec";
    }
    void LoadGame()
    {
        load.SetActive(true);
        // The scene is loaded by name from the map Id, so map 2 loads the scene named "2"; a scene
        // with that name is needed for every map Id.
        SceneManager.LoadScene(MapProxy.Instance.currentMap.Id.ToString());
    }
}
