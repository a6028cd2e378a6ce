/*
 * Static entry points that move the game between states and reach platform services. Each state
 * change stores the state through SetGameState and logs it, and load, pause, game over and exit
 * also show a full-screen ad; LoadGame also hides the banner. Store pages are opened by a URL
 * built from a package name.
 */
using UnityEngine;

public class GameManager {

    public static void  SetGameState(GameStateRALMEVEL gs)
    {
        GameR.gameState = gs;
    }

	public static void SetPackage(string pn)
	{
        GameR.packageName = pn;
	}

	public static bool CheckPackage()
	{
        return U3dCall.CheckPackage();
	}

	/// <summary>
	/// Uses the package name saved by SetPackage, so SetPackage must be called first.
	/// </summary>
	public static void RateGame()
	{
		Application.OpenURL ("market://details?id=" + GameR.packageName);
	}

	public static void ShareOther()
	{
		U3dCall.ShareOther ();
	}

	/// <summary>
	/// Takes the package name as an argument, unlike RateGame.
	/// </summary>
	public static void OpenDownload(string pName)
	{
		Application.OpenURL ("market://details?id=" + pName);
	}

	public static void MoreGame()
	{
		U3dCall.ShowMoreGames ();
	}

	public static void ShowLeaderboardsRequested(int maxlevel , int type)
	{
        U3dCall.ShowLeaderboardsRequested(maxlevel, type);
	}

	public static void ShowAchievementsRequested(int maxlevel)
	{
		U3dCall.ShowAchievementsRequested (maxlevel);
	}

	/// <summary>
	/// GameStart and ExitMenu both return to MENU and show no ad.
	/// </summary>
	public static void GameStart()
	{
        SetGameState(GameStateRALMEVEL.MENU);
		Debug.Log ("RALMEVEL++GameStart" );
	}
	
	public static void LoadGame()
	{
        SetGameState(GameStateRALMEVEL.GAMEPLAY);
		Debug.Log ("RALMEVEL++LoadGame" );

        AdsManager.ShowFullAds();
        AdsManager.HideBanner();
	}

	public static void GamePause()
	{
        SetGameState(GameStateRALMEVEL.PAUSE);
		Debug.Log ("RALMEVEL++GamePause"  );

        AdsManager.ShowFullAds();
	}

	public static void GameOver()
	{
        SetGameState(GameStateRALMEVEL.GAMEOVER);
		Debug.Log ("RALMEVEL++GameOver" );

        AdsManager.ShowFullAds();
	}

	public static void ExitMenu()
	{
        SetGameState(GameStateRALMEVEL.MENU);
		Debug.Log ("RALMEVEL++ExitMenu" );
	}
	
	public static void ExitGame()
	{
        SetGameState(GameStateRALMEVEL.EXIT);
		Debug.Log ("RALMEVEL++ExitGame" );

        AdsManager.ShowFullAds();
	}

	public static void GetFreeCoins()
	{
		Debug.Log ("RALMEVEL++GetFreeCoint" );
        AdsManager.GetFreeCoins();
	}
}
