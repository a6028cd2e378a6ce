/*
 * Checks the start screen from a fresh launch: play stays disabled until the progress bar fills,
 * then the menu shows the starting coins, medikits and grenades with the sign-in popup, which does
 * not reappear after a trip to the level panel.
 */
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void PlayWaitsForTheBarThenOpensTheMenuWithTheStartingStockAndSignInOnce()
    {
        Play.Fresh();
        string start = Play.Run("show");
        Assert.Contains("buttons: btnPlay(disabled)", start);
        Assert.Contains("! StartPanel.btnPlay is disabled", Play.Run("click StartPanel.btnPlay"));

        // 1.2 s is enough for the bar to fill completely.
        Play.Run("wait 1.2");
        Assert.Equal(1f, StartPanel.Instance.imgProgress.fillAmount);
        string menu = Play.Run("click StartPanel.btnPlay", "show");
        Assert.Contains("txtPlayerCoins: 3000", menu);
        Assert.Contains("txtPlayerMedikit: 5", menu);
        Assert.Contains("txtPlayerGrenade: 4", menu);
        Assert.Contains("Sign\n  buttons: btnSign btnClose", menu);

        // The sign-in pops up by itself on the first menu only.
        string again = Play.Run("click Sign.btnClose", "click MenuPanel.btnPlay", "click LevelPanel.btnBack", "show");
        Assert.Contains("MenuPanel", again);
        Assert.DoesNotContain("\nSign\n", again);
    }
}
