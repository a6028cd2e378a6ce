/// <summary>
/// Wraps one Player and registers itself as Instance in its constructor, giving the rest of the
/// game checked spending and plain adding. GetCoins and GetOneMedikit take the amount only when
/// enough is held and report whether they did; with 250 coins, GetCoins(300) returns false and
/// leaves 250. The Add methods apply the amount without a check.
/// </summary>
public class PlayerProxy
{
    public static PlayerProxy Instance;

    private Player Player;

    public PlayerProxy()
    {
        Instance = this;
        Player = new Player();
    }

    public bool GetCoins(int coinsNum)
    {
        if (Player.Coins >= coinsNum)
        {
            Player.Coins -= coinsNum;
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool GetOneMedikit()
    {
        if (Player.Medikit >= 1)
        {
            Player.Medikit--;
            return true;
        }
        return false;
    }

    public void AddCoins(int num)
    {
        Player.Coins += num;
    }

    public int Coins
    {
        get
        {
            return Player.Coins;
        }
    }

    public void AddMedikit(int num)
    {
        Player.Medikit += num;
    }

    public int Medikit
    {
        get
        {
            return Player.Medikit;
        }
    }

    public void AddGrenade(int num)
    {
        Player.Grenade += num;
    }

    public int Grenade
    {
        get
        {
            return Player.Grenade;
        }
        set
        {
            Player.Grenade--;
        }
    }
}
