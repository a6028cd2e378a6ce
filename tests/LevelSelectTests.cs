/*
 * Checks the level-select panel by running menu commands through Play and then reading two things:
 * the panel text that "show" prints, and the proxies and singletons behind it. Each test starts
 * from a fresh save with Play.ToMenu, or from a chosen save with MenuTests.MenuWith. Open then
 * enters the panel from the menu. The assertions depend on the exact wording, order and line
 * breaks of the "show" output, and on the tests running one at a time, since the save and the
 * statics are shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level select: maps, modes, level pages, team settings, rank, the map strip and the marker.</summary>
public class LevelSelectTests
{
    /// <summary>
    /// Reads LevelPanel.Instance on every use rather than keeping one, so a test that restarts the
    /// game and reopens the panel reads whatever LevelPanel.Instance is at that point.
    /// </summary>
    static LevelPanel Panel { get { return LevelPanel.Instance; } }

    static void Open()
    {
        // Level select opens with the promotion popup over it on the first plays after a fresh
        // start (see the promotion test in MenuTests), so the popup is closed here before the
        // panel is used.
        Play.Run("click MenuPanel.btnPlay", "click PopuPanel.btnClose");
    }

    /// <summary>The page's level buttons as show lists them: the first open ones, the rest locked.</summary>
    static string Page(int open)
    {
        // Page(3) gives btnLevels[0] to btnLevels[2] plain and btnLevels[3] to btnLevels[9] marked
        // "(disabled)". The space-joined text matches the order "show" prints buttons in.
        return string.Join(" ", Enumerable.Range(0, 10).Select(i => "btnLevels[" + i + "]" + (i < open ? "" : "(disabled)")));
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions are compared within 0.01 units instead of exactly, so float rounding in the
        // moved highlight or marker does not fail the check.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void MapsMoveTheHighlightAndALockedMapIsBoughtForItsPriceOrOpensTheShop()
    {
        Play.ToMenu();
        Open();
        Play.Run("click LevelPanel.btnMap1");
        Near(Panel.btnMap1.transform.position, Panel.imgCurrentMapBG.transform.position);

        // With the starting coins, map 2 is bought on the spot. Its locked button disappears from
        // the printout and no shop opens.
        string bought = Play.Run("click LevelPanel.btnMapLocekd2", "show");
        int coins = Data.PlayerCoins - Data.mapPrice[2];
        Assert.Equal(coins, PlayerProxy.Instance.Coins);
        Assert.False(MapProxy.Instance.MapList[2].Locked);
        Assert.Contains("LevelPanel\n  txtPlayerCoins: " + coins, bought);
        Assert.DoesNotContain("btnMapLocekd2", bought);
        Assert.DoesNotContain("ShopPanel", bought);

        // The test expects the coins left after map 2 not to cover mapPrice[3]. The click then
        // changes nothing and opens the shop in place of a purchase.
        string refused = Play.Run("click LevelPanel.btnMapLocekd3", "show");
        Assert.Equal(coins, PlayerProxy.Instance.Coins);
        Assert.True(MapProxy.Instance.MapList[3].Locked);
        Assert.Contains("btnMapLocekd3", refused);
        Assert.Contains("ShopPanel", refused);

        // The bought map becomes the current one. After the shop closes, the level pages name map
        // 2.
        Assert.Contains("txtCurrentMapName: " + GameRoot.Instance.MapName[2], Play.Run("click ShopPanel.btnShopClose", "click LevelPanel.btnSceneNext", "show"));
    }

    [Fact]
    public void LevelPagesLockWhatTheSavedMaximumHasNotReachedAndPickingALevelMovesTheMarker()
    {
        // The keys are the mode's prefix with the map id appended, so these are the kill and bomb
        // maxima on map 0.
        MenuTests.MenuWith((Map.CONST_KILLMAXLEVEL + 0, 13), (Map.CONST_BOMBMAXLEVEL + 0, 10));
        Open();
        // The first page shown is the one holding the saved maximum. A maximum of 13 gives the
        // page starting at 11, with levels 11 to 13 open, which is Page(3).
        string page = Play.Run("click LevelPanel.btnSceneNext", "show");
        Assert.Contains("txtLevels[0]: 11\n", page);
        Assert.Contains(Page(13 % 10), page);
        Assert.Contains(Page(10), Play.Run("click LevelPanel.btnLevelPre", "show"));
        // Going back from the first page keeps it in place.
        Assert.Contains("txtLevels[0]: 1\n", Play.Run("click LevelPanel.btnLevelPre", "show"));
        // Going forward does not stop at the saved maximum: the page from 21 is shown with every
        // level locked.
        page = Play.Run("click LevelPanel.btnLevelNext", "click LevelPanel.btnLevelNext", "show");
        Assert.Contains("txtLevels[0]: 21\n", page);
        Assert.Contains(Page(0), page);

        Play.Run("click LevelPanel.btnLevelPre", "click LevelPanel.btnLevels[1]");
        // Picking a level sets the current level but leaves the saved maximum at 13.
        Assert.Equal(12, MapProxy.Instance.currentMap.CurrentLevel);
        Assert.Equal(13, MapProxy.Instance.currentMap.MaxKillLevel);
        Near(Panel.btnLevels[1].transform.position, Panel.imgCurrentLevel.transform.position);
        Assert.Contains("! LevelPanel.btnLevels[3] is disabled", Play.Run("click LevelPanel.btnLevels[3]"));

        // A maximum of 10 is the last level of the first page: all ten open, the marker on the tenth.
        Play.Run("click LevelPanel.btnMode2", "click LevelPanel.btnBack");
        // Reopening keeps mode 2, which is bomb (see the goals below), so the pages follow its
        // saved maximum of 10 on map 0.
        Open();
        page = Play.Run("click LevelPanel.btnSceneNext", "show");
        Assert.Contains("txtLevels[0]: 1\n", page);
        Assert.Contains(Page(10), page);
        Near(Panel.btnLevels[9].transform.position, Panel.imgCurrentLevel.transform.position);
    }

    [Fact]
    public void ModesShowTheirGoalsTeamSettingsHaveFloorsAndRankAsksForTheModesBoard()
    {
        // Saves a kill maximum of 4 and a life maximum of 6 on map 1. Bomb and rescue have nothing
        // saved, and the rank request reports them as level 1.
        MenuTests.MenuWith((Map.CONST_KILLMAXLEVEL + 1, 4), (Map.CONST_LIFEMAXLEVEL + 1, 6));
        Open();
        Play.Run("click LevelPanel.btnMap1", "click LevelPanel.btnSceneNext");
        // Kill, Bomb, Life, Rescue ask for board map id * 4 + 1..4, with that mode's highest level.
        string[] goals = { "Destroy all enemies", null, "Dismantle the bomb and destroy all enemies", "Live to the end", "Save hostages and destroy all enemies" };
        // On map 1, the board ids 5 to 8 are 1 * 4 + 1 to 1 * 4 + 4. Index 1 is the team mode,
        // which the loop skips, so its zeros are never read.
        int[] boards = { 5, 0, 6, 7, 8 }, levels = { 4, 0, 1, 6, 1 };
        for (int mode = 0; mode < 5; mode++)
        {
            string shown = Play.Run("click LevelPanel.btnMode" + mode, "show", "click LevelPanel.btnRank");
            // The mode button is fetched by field name through reflection because the loop only
            // has the index. Renaming a btnMode field makes GetField return null here.
            Near(((UnityEngine.UI.Button)typeof(LevelPanel).GetField("btnMode" + mode).GetValue(Panel)).transform.position, Panel.imgCurrentModeBG.transform.position);
            if (mode == 1)
            {
                // 16 enemies and 120 seconds are the team values Play.Restart sets on every boot.
                // Team mode shows no level pages and asks for no leaderboard.
                Assert.Contains("txtTeamDes: Destroy 16 enemies in 120 sec", shown);
                Assert.DoesNotContain("txtLevels", shown);
                Assert.DoesNotContain("leaderboard", shown);
                continue;
            }
            Assert.Contains("txtLevelDes: " + goals[mode], shown);
            Assert.Contains("[sdk] leaderboard " + boards[mode] + " with level " + levels[mode], shown);
        }

        // Team: at least 10 enemies, at least 60 s in steps of 5.
        Play.Run("click LevelPanel.btnMode1");
        // Seven steps down from 16 would reach 9 and thirteen steps of 5 s down from 120 would
        // reach 55, so the printed 10 and 60 show the floors holding.
        for (int i = 0; i < 7; i++)
            Play.Run("click LevelPanel.btnSubEnemyNum");
        for (int i = 0; i < 13; i++)
            Play.Run("click LevelPanel.btnSubTime");
        Assert.Contains("txtTeamEnemyNum: 10\n  txtTeamTime: 60s\n  txtTeamDes: Destroy 10 enemies in 60 sec", Play.Run("show"));
        Assert.Contains("txtTeamEnemyNum: 11\n  txtTeamTime: 65s\n  txtTeamDes: Destroy 11 enemies in 65 sec",
            Play.Run("click LevelPanel.btnAddEnemyNum", "click LevelPanel.btnAddTime", "show"));
        // The team time is kept in a static on GameRoot, which is why Play.Restart resets it
        // before every boot.
        Assert.Equal(65, GameRoot.teamTime);

        string menu = Play.Run("click LevelPanel.btnBack", "show");
        Assert.Contains("MenuPanel", menu);
        Assert.DoesNotContain("LevelPanel", menu);
    }

    [Fact]
    public void TheMapStripGlidesWithinItsBoundsAndTheLevelMarkerSpins()
    {
        Play.ToMenu();
        Open();
        Transform strip = Panel.mapContainer.transform;
        TouchMap bounds = strip.GetComponent<TouchMap>();
        // After a drag toward negative x, the strip has to keep moving in the same direction once
        // released, stay above minX, and slow to less than one unit of movement over the following
        // second.
        Play.Run("drag LevelPanel.mapContainer 0 0 -300 0");
        float released = strip.localPosition.x;
        Play.Run("wait 2");
        float glided = strip.localPosition.x;
        Assert.True(released < 0 && glided < released && glided > bounds.minX, released + " then " + glided);
        Play.Run("wait 1");
        Assert.True(glided - strip.localPosition.x < 1);

        // A drag far past either end leaves the strip pinned to its bounds: x at minX with y at 0
        // the one way, maxX and maxY the other.
        Assert.Contains("TouchMap\n  at " + new Vector3(bounds.minX, 0, 0), Play.Run("drag LevelPanel.mapContainer 0 0 -3000 0", "wait 1", "show"));
        Play.Run("drag LevelPanel.mapContainer 0 0 3000 200", "wait 1");
        Near(new Vector3(bounds.maxX, bounds.maxY, 0), strip.localPosition);

        Play.Run("click LevelPanel.btnSceneNext");
        Transform marker = Panel.imgCurrentLevel.transform;
        float before = marker.eulerAngles.z;
        Play.Run("wait 1");
        // The marker's z angle grows by speedRotate over one second of waiting, within half a
        // degree.
        Assert.True(Mathf.Abs(before + marker.GetComponent<SelectedAni>().speedRotate - marker.eulerAngles.z) < 0.5f, before + " then " + marker.eulerAngles.z);
    }
}
