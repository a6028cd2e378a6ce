/*
 * Holds one map's lock state and its highest reached level in each game mode, saved through
 * UitlPlayerPrefabs under a key prefix plus the map id. The constructor loads the saved values and
 * reads price, pass time and kill target from the Data tables by id. SetGameMode picks a mode and
 * starts currentLevel at that mode's saved maximum. Setting CurrentLevel afterwards raises and
 * saves that maximum when it is passed, so SetGameMode has to be called before CurrentLevel is
 * set.
 */
using UnityEngine;
public class Map
{
    /// <summary>
    /// Each key prefix has the map id appended, so map 3's kill maximum is stored under
    /// "CONST_KILLMAXLEVEL3".
    /// </summary>
    public const string CONST_LOCKED = "CONST_LOCKED";

    public const string CONST_KILLMAXLEVEL = "CONST_KILLMAXLEVEL";

    public const string CONST_BOMBMAXLEVEL = "CONST_BOMBMAXLEVEL";

	public const string CONST_LIFEMAXLEVEL = "CONST_LIFEMAXLEVEL";

	public const string CONST_RESCUEMAXLEVEL = "CONST_RESCUEMAXLEVEL";

	private int id;
    private int killmaxlevel;
    private int bombmaxlevel;
	private int lifemaxlevel;
	private int rescuemaxlevel;
	private bool locked;
    private string mapName;
    private int currentLevel;
    private int price;
    private GameMode gameMode;

    /// <summary> 关卡通关时间 </summary>
    public int passTime;

    /// <summary> 爆头关卡需要爆头数 </summary>
    public int killTarget;

    private float time;

    public string des;
    public Map(int id,string mapName) {
        this.id = id;
        this.mapName = mapName;
        // A key that has never been saved reads as 1, so a new map starts at level 1 in every
        // mode.
        killmaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_KILLMAXLEVEL + id.ToString(),1);
        bombmaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_BOMBMAXLEVEL + id.ToString(), 1);
		lifemaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_LIFEMAXLEVEL + id.ToString(), 1);
		rescuemaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_RESCUEMAXLEVEL + id.ToString(), 1);

		// currentLevel starts at the kill maximum, the same value SetGameMode gives for Kill.
		currentLevel = killmaxlevel;
        // A map with no saved lock flag counts as locked.
        locked = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_LOCKED + id.ToString(), true);
        time = 200;
        // id indexes the Data tables directly, so it must lie within each table's bounds.
        price = Data.mapPrice[id];
        passTime = Data.passTime[id];
        killTarget = Data.enemyNum[id];
	}

    public int Id {
        get {
            return id;
        }
    }

    public bool Locked {
        get {
            return locked;
        }
        set {
            if (value != this.locked)
            {
                this.locked = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_LOCKED + id.ToString(), value);
            }
        }
    }

    public float Time
    {
        get
        {
            return time;
        }
    }

    public string MapName {
        get {
            return mapName;
        }
    }

    public GameMode Mode {
        get {
            return gameMode;
        }
    }

	public int MaxRescueLevel
	{
		get
		{
			return rescuemaxlevel;
		}
		// The max-level setters save whatever they are given, even a lower value; the check that
		// only raises a maximum is done in CurrentLevel.
		set
		{
			rescuemaxlevel = value;
			UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_RESCUEMAXLEVEL + id.ToString(), rescuemaxlevel);
		}
	}

	public int MaxLifeLevel
	{
		get
		{
			return lifemaxlevel;
		}
		set
		{
			lifemaxlevel = value;
			UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_LIFEMAXLEVEL + id.ToString(), lifemaxlevel);
		}
	}

	public int MaxBombLevel
    {
        get
        {
            return bombmaxlevel;
        }
        set {
            bombmaxlevel = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_BOMBMAXLEVEL + id.ToString(), bombmaxlevel);
        }
    }


    public int MaxKillLevel {
        get {
            return killmaxlevel;
        }
        set {
            killmaxlevel = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_KILLMAXLEVEL + id.ToString(), killmaxlevel);
        }
    }

    public int CurrentLevel
    {
        get {
            return currentLevel;
        }
        // With a Bomb maximum of 4, setting 5 saves MaxBombLevel as 5, while setting 3 leaves it
        // at 4.
        set {
            currentLevel = value;
            switch (gameMode)
            {
                case GameMode.Kill:
                    if (currentLevel > killmaxlevel)
                    {
                        this.MaxKillLevel = currentLevel;
                    }
                    break;
                    // Team mode forces the level back to 1 whatever was assigned and saves no
                    // maximum.
                    case GameMode.Team:
                    this.currentLevel = 1;
                    break;
                case GameMode.Bomb:
                    if (currentLevel > bombmaxlevel)
                    {
                        this.MaxBombLevel = currentLevel;
                    }
                    break;
				case GameMode.Life:
					if (currentLevel > lifemaxlevel)
					{
						this.MaxLifeLevel = currentLevel;
					}
					break;
				case GameMode.Rescue:
					if (currentLevel > rescuemaxlevel)
					{
						this.MaxRescueLevel = currentLevel;
					}
					break;
				default:
                    break;
            }
        }
    }

    public int Price {
        get {
            return price;
        }
    }

    public GameMode GameMode
    {
        get
        {
            return gameMode;
        }
    }

    /// <summary>
    /// num is cast without a range check; a value that matches no case keeps gameMode but leaves
    /// currentLevel unchanged.
    /// </summary>
    public void SetGameMode(int num) {
        gameMode = (GameMode)num;
        switch (gameMode)
        {
            case GameMode.Kill:
                currentLevel = killmaxlevel;
                break;
            case GameMode.Team:
                currentLevel = 1;
                break;
            case GameMode.Bomb:
                currentLevel = bombmaxlevel;
                break;
			case GameMode.Life:
				currentLevel = lifemaxlevel;
				break;
			case GameMode.Rescue:
				currentLevel = rescuemaxlevel;
				break;
			default:
                break;
        }
    }

}
