/*
 * Sets up a single persistent game root that every scene can reach through Instance. On first
 * Awake it registers the platform interface, creates the player, settings, map and weapon proxies,
 * and starts audio with the saved mute settings. Any later copy destroys itself, so the first root
 * and its proxies stay in use.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour
{
	public static int teamEnemyNum = 16;
	public static int teamTime = 120;
	/// <summary> 开始游戏是第一次进入获取手枪金牌的界面 </summary>
	public bool firstMenu = true;
	public static GameRoot Instance;
	public PlayerProxy playerProxy;
	public MapProxy mapProxy;
	public WeaponProxy weaponProxy;
	public SetProxy setProxy;
	public GameObject PlayerGameObject;
	public WeaponsManager weaponsManager;
	public GameObject AIteam1;
	public GameObject AIteam2;
	public GameObject bombGameObject;
	public GameObject hostageObject;
	public string[] MapName = new string[4];
	public Sprite[] mapSprites = new Sprite[4];
	public Sprite[] WeaponSprites;
	public bool fristShowSign ;
	[HideInInspector]
	public int showPopuNum=0;
	private void Awake()
	{
		// A second GameRoot, for example one loaded again with a scene, removes itself so only the
		// first Instance and its state remain.
		if (Instance)
		{ 
			Destroy(gameObject);
		}
		else
		{
			fristShowSign = true;
			Instance = this;
			GameManager.SetPackage("com.example.sniper.shoot");
			GameInterface gameInterface = new GameInterfaceImp();
			gameInterface.SetInterface(gameInterface);
			playerProxy = new PlayerProxy(); 
			setProxy = new SetProxy();
			mapProxy = new MapProxy();
			// The weapon proxy gets only sprite names, in the Inspector's order, so index i in the
			// proxy matches WeaponSprites[i].
			string[] weaponSpriteNames = new string[WeaponSprites.Length];
			for (int i = 0; i < WeaponSprites.Length; i++)
			{
				weaponSpriteNames[i] = WeaponSprites[i].name;
			}
			weaponProxy = new WeaponProxy(weaponSpriteNames);
			AudioSourceManager audioSource = gameObject.GetComponent<AudioSourceManager>();
			// The audio manager reads its mute flags from setProxy, so setProxy must already be
			// created at this point.
			audioSource.Init(setProxy.MusicMute, setProxy.SoundMute);
			DontDestroyOnLoad(gameObject);
		}
	}



}
