/// <summary>
/// Fixed game tuning. All weapon arrays are indexed in parallel with weaponName, so an entry added
/// to one must be added at the same position in every other.
/// </summary>
public static class Data
{
    public const int PlayerCoins = 3000;
    public const int PlayerMedikit = 5;
    public const int PlayerGrenade = 4;
	public const bool SetMusicMute = false;
	public const bool SetSoundMute =false;
	public const float Sensitivity = 0.08f;
    public const int RewardCoins = 3000;
    public const int MedikitPrice = 300;
    public const int GrenadePrice = 300;

    public const int killOneCoins = 25;
    public const int headShootNumCoins = 50;

    /// <summary>
    /// The index here is the weapon id used by WeaponProxy, and the name is its dictionary key.
    /// </summary>
    public static string[] weaponName = 
    { 
        "M1911",
        "ACR",
        "M590",
        "G36C" ,//4
        "RSASS" ,
        "MP7",//6
        "AK",
        "MP5",
        "M4",
        "M1187",
        "M24",//11
    };
    public static int[] weaponPrice =
    {
        1500//"M1911", 
        ,4000//"ACR",
        , 3000//"M590",
        , 3000//"G36C" 
        ,5000 //"RSASS" ,
        , 2500//"MP7",
        , 4000//"AK",
        , 3000//"MP5",
        , 4000//"M4",
        , 3000//"M1187",
        , 3000//"M24",
    };
    public static float[] weaponRange =
    {
        60//"M1911", 
        , 300//"ACR",
        , 30//"M590",
        , 200//"G36C" 
        , 500  //"RSASS" ,
        , 150//"MP7",
        , 300//"AK",
        , 150//"MP5",
        , 300//"M4",
        , 30//"M1187",
        , 500//"M24",
    };

    public static int[] weaponDamage =
    {
        40//"M1911", 
        , 60//"ACR",
        , 60//"M590",
        , 60//"G36C" 
        , 100  //"RSASS" ,
        , 60//"MP7",
        , 45//"AK",
        , 60//"MP5",
        , 60//"M4",
        , 60//"M1187",
        , 100//"M24",
    };

    /// <summary>
    /// Seconds between shots: 0.1 fires ten rounds per second.
    /// </summary>
    public static float[] weaponFireRate =
    {
        0.3f//"M1911", 
        ,0.085f//"ACR",
        ,0.65f//"M590",
        , 0.08f//"G36C" 
        , 0.3f  //"RSASS" ,
        , 0.06f//"MP7",
        , 0.11f//"AK",
        , 0.07f//"MP5",
        , 0.09f//"M4",
        , 0.65f//"M1187",
        , 1f//"M24",
    };

    /// <summary>
    /// Larger values mean a wider spread, so the shotgun-style entries at 5.5 scatter most.
    /// </summary>
    public static float[] weaponAccuracy =
    {
        1.5f//"M1911", 
        , 0.5f//"ACR",
        , 5.5f//"M590",
        , 1//"G36C" 
        , 0.5f  //"RSASS" ,
        , 1//"MP7",
        , 1//"AK",
        , 1//"MP5",
        , 1//"M4",
        , 5.5f//"M1187",
        , 0.5f//"M24",
    };

    public static int[] weaponMagazineSize =
    {
        12//"M1911", 
        , 30//"ACR",
        , 8//"M590",
        , 30//"G36C" 
        , 12  //"RSASS" ,
        , 25//"MP7",
        , 30//"AK",
        , 30//"MP5",
        , 30//"M4",
        , 8//"M1187",
        , 1//"M24",
    };

    public static float grenadeRange = 50;
    public static int grenadeDamage = 200;
    public static float grenadeFireRate = 1;
    public static float grenadeAccuracy = 1;

    public static int[] mapPrice = 
    {
        2500,
        2500,
        2500,
        2500,
    };

    /// <summary>
    /// Enemy count per level, indexed by level.
    /// </summary>
    public static int[] enemyNum = 
    {
        5,7,8,9,10,11,12,13,14,15,
        16,17,20,25,28,30,32,35,38,40,
        42,43,44,45,46,47,48,49,50
    };

    public static int[] passTime =
    {
        120,120,120,120
    };
}
