/// <summary>
/// Holds the player's coins, medikits and grenades in fields. Setting a property writes the new
/// value through UitlPlayerPrefabs under its key at once, so a compound change like Coins -= 300
/// saves immediately. The constructor loads the stored values and falls back to Data's defaults of
/// 3000 coins, 5 medikits and 4 grenades.
/// </summary>
public class Player
{
    public const string CONST_COINS = "CONST_COINS";
    public const string CONST_MEDIKIT = "CONST_MEDIKIT";
    public const string CONST_GRENADE = "CONST_GRENADE";

    private int coins;

    public int Coins
    {
        get { return coins; }
        set
        {
            coins = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_COINS, value);
        }
    }

    private int medikit;

    public int Medikit
    {
        get { return medikit; }
        set
        {
            medikit = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_MEDIKIT, value);
        }
    }

    private int grenade;

    public int Grenade
    {
        get { return grenade; }
        set
        {
            grenade = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_GRENADE, value);
        }
    }

    public Player()
    {
        coins = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_COINS, Data.PlayerCoins);
        medikit = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_MEDIKIT, Data.PlayerMedikit);
        grenade = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_GRENADE, Data.PlayerGrenade);
    }
}
