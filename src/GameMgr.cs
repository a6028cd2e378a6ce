/*
 * Runs a match scene. Start builds a controller for the current map's mode, activates one child
 * Level chosen from the map's level number, loads the player and map through the controller and
 * places the first wave. Update then hands every frame to the controller. The class also pauses
 * and resumes player control and the panel, applies medikits and destroys objects on request.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameMgr : MonoBehaviour
{

    public static GameMgr Instance;

    //游戏模式
    public static GameMode gameMode;
    //游戏控制类
    public GameControll gameControll;
    //主角的血量控制器
    [HideInInspector]
    public HealthController healthController;
    //主角的碰撞体
    [HideInInspector]
    public Collider playerCol;
    //地图关卡组件
    public Level[] levels;

    [SerializeField]
    int currentLiveEnemy = 0;
    public int onceSpawnNum = 4;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Forces normal speed whatever time scale was left before the scene loaded.
        Time.timeScale = 1f;
        // Clears the audio source list and registers only the button source, so sources from
        // earlier scenes are dropped.
        AudioSourceManager.Instance.audioSources.Clear();
        AudioSourceManager.Instance.AddSource(AudioSourceManager.Instance.ButtonAudioSoure);
        gameMode = MapProxy.Instance.currentMap.Mode;
        switch (gameMode)
        {
            case GameMode.Bomb:
                gameControll = new BombModeControll(GameRoot.Instance.AIteam2, GameRoot.Instance.bombGameObject);
                break;
            case GameMode.Kill:
                gameControll = new AnnihilateControll(GameRoot.Instance.AIteam2);
                break;
            case GameMode.Team:
                gameControll = new TeamControll(GameRoot.Instance.AIteam1, GameRoot.Instance.AIteam2);
                break;
            case GameMode.Life:
                gameControll = new LifeTimeControll(GameRoot.Instance.AIteam2);
                break;
            case GameMode.Rescue:
                gameControll = new RescueControll(GameRoot.Instance.AIteam2, GameRoot.Instance.hostageObject);
                break;
        }

        // Only the five listed modes create a controller; this line and everything after it need
        // one.
        gameControll.gameover = false;

        levels = transform.GetComponentsInChildren<Level>(true);

        // Maps the level number onto the levels cyclically with 1-based indexing: with 3 levels,
        // level 4 gives 1 and levels[0], and level 3 gives 0, turned into 3, and levels[2].
        int index = MapProxy.Instance.currentMap.CurrentLevel % levels.Length;
        if (index == 0)
        {
            index = levels.Length;
        }

        gameControll.currentLevel = levels[index - 1];
        gameControll.currentLevel.gameObject.SetActive(true);

        gameControll.LoadPlayer();
        gameControll.LoadMap();

        // The first spawn is capped at onceSpawnNum: with 7 enemies and the default 4, four are
        // placed.
        if (gameControll.enemyNum > onceSpawnNum)
        {
            SpawnEnemy(onceSpawnNum);
        }
        else
        {
            SpawnEnemy(gameControll.enemyNum);
        }
    }


    // Update is called once per frame
    void Update()
    {
        gameControll.GameUpdate();
    }

    /// <summary>
    /// Picks num distinct spawn points by drawing from a copy of the level's list and removing each
    /// pick, then counts one live enemy per point; num must not exceed the point count, or indexing
    /// the emptied copy throws.
    /// </summary>
    void SpawnEnemy(int num)
    {
        List<Transform> randomEmptyList = new List<Transform>();
        List<Transform> emptyList = new List<Transform>();
        for (int i = 0; i < gameControll.currentLevel.spawnEnemyPoint.Count; i++)
        {
            randomEmptyList.Add(gameControll.currentLevel.spawnEnemyPoint[i]);
        }
        for (int i = 0; i < num; i++)
        {
            int index = Random.Range(0, randomEmptyList.Count);
            emptyList.Add(randomEmptyList[index]);
            randomEmptyList.RemoveAt(index);
        }

        for (int i = 0; i < emptyList.Count; i++)
        {
            Vector3 v = Vector3.zero;
            v.y = Random.Range(0.0f, 360);
            currentLiveEnemy++;
        }
    }

    public void GamePause()
    {
        GameManager.GamePause();
        PlayControll.Instance.gameObject.SetActive(false);
        GamePanel.Instance.Hide();
    }

    public void ResumeGame()
    {
        // Resuming does nothing in the Menu scene.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            Time.timeScale = 1;
            PlayControll.Instance.gameObject.SetActive(true);
            GamePanel.Instance.Show();
        }
    }
    /// <summary>
    /// 主角死亡
    /// </summary>
    public void PlayDie()
    {
        gameControll.PlayDie();
    }
    /// <summary>
    /// 使用医疗包
    /// </summary>
    public void PlayerUseMedikit()
    {
        if (PlayerProxy.Instance.GetOneMedikit())
        {
            // A medikit refills HP to full, so the bar fill becomes 1; with none left, nothing
            // changes.
            healthController.CurrentHP = healthController.maxHP;
            GamePanel.Instance.imgHp.fillAmount = healthController.CurrentHP / healthController.maxHP;
            GamePanel.Instance.txtMedikit.text = PlayerProxy.Instance.Medikit.ToString();
            GamePanel.Instance.HPBar(false);
        }
    }

    /// <summary>
    /// Destroys the object after time seconds rather than deactivating it.
    /// </summary>
    public void HideGameObject(GameObject go, float time)
    {
        Destroy(go, time);
    }
    public void HideGameObject(GameObject go)
    {
        Destroy(go);
    }
}
