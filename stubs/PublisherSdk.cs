// Stand-in for the publisher's SDK and its ad network: it prints what it is asked. The package check
// always refuses, and the ad network pays nothing.
using UnityEngine;

public enum GameStateRALMEVEL
{
    MENU,
    GAMEPLAY,
    PAUSE,
    GAMEOVER,
    EXIT
}

public static class GameR
{
    public static GameStateRALMEVEL gameState;
    public static string packageName;
}

public static class U3dCall
{
    public static bool CheckPackage()
    {
        return false;
    }

    public static void ShareOther()
    {
        Debug.Log("[sdk] share");
    }

    public static void ShowMoreGames()
    {
        Debug.Log("[sdk] more games");
    }

    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        Debug.Log("[sdk] leaderboard " + type + " with level " + maxlevel);
    }

    public static void ShowAchievementsRequested(int maxlevel)
    {
        Debug.Log("[sdk] achievements with level " + maxlevel);
    }
}

public static class AdsManager
{
    public static void ShowFullAds()
    {
        Debug.Log("[ads] full-screen ad");
    }

    public static void HideBanner()
    {
        Debug.Log("[ads] banner hidden");
    }

    /// <summary>No ad is watched here, so no coins are paid.</summary>
    public static void GetFreeCoins()
    {
        Debug.Log("[ads] rewarded ad unavailable: no coins");
    }
}

/// <summary>The game's callbacks, kept by the SDK once handed in.</summary>
public abstract class GameInterface
{
    public static GameInterface Instance;

    public void SetInterface(GameInterface gameInterface)
    {
        Instance = gameInterface;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Unity's ad package; the game reaches ads through AdsManager only.</summary>
    public static class Advertisement
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Unity's standard input assets; the HUD reads no input through it.</summary>
    public static class CrossPlatformInputManager
    {
    }
}
