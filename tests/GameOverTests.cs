/*
 * Drives level play through the host's text commands and checks what follows a hit, mostly through
 * the text that Host.Show returns. A hit freezes the ship, the enemies and the level progress, and
 * about a second later the revive window counts down from 3. Reviving shows an ad and relaunches
 * the ship from the centre with three seconds in which hits do nothing. When the countdown runs
 * out, 5 power is charged and the restart screen opens; retrying rebuilds the level, its spawn
 * timer and its star clock from zero, and returning loads the start scene from the saved data.
 */
using System.Linq;
using Together;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Game over, revive, restart.</summary>
public class GameOverTests : PlayTest
{
    /// <summary>Starts level 1, is hit by its first enemy and waits for the revive window.</summary>
    private static void HitOnLevelOne(int power = 20)
    {
        Restart(true);
        // Set before the start button is clicked, so a test can begin the level with no power at
        // all.
        User.PowerCount = power;
        Run("click StartBut");
        Run("click SuspendGameBut");
        // The first enemy comes at 2 s, so after 2.2 s there is one to be hit by.
        Run("wait 2.2");
        Hit();
        // The revive window opens between 0.9 s and 1.1 s after the hit, as the first test pins
        // down.
        Run("wait 1.1");
    }

    [Fact]
    public void HitStopsPlayThenReviveWindowCountsDown()
    {
        StartLevel(1);
        Run("wait 2.2");
        Hit();
        float progress = Value("LevelProgress");
        Assert.True(Over);
        Assert.True(Ship.transform.GetComponentInChildren<Animator>().GetBool("GameOver"));
        Vector3 at = ShipPos;
        // A touch and drag after the hit must leave the ship where it was.
        Run("touch 0 -5");
        Run("drag 3 0");
        Run("wait 0.9");
        Assert.Equal(at, ShipPos);
        Assert.Empty(Enemies);
        Assert.Equal(progress, Value("LevelProgress"));
        Assert.False(Active("UIGameOver"));
        // The extra 0.2 s brings the time since the hit to 1.1 s, past the point where the window
        // opens.
        Run("wait 0.2");
        Assert.True(Active("UIGameOver"));
        Assert.Contains("Text UIGameOver/TimeValue: 3", Host.Show());
        Run("wait 1");
        Assert.Contains("Text UIGameOver/TimeValue: 2", Host.Show());
        Run("wait 1");
        Assert.Contains("Text UIGameOver/TimeValue: 1", Host.Show());
    }

    [Fact]
    public void ReviveRelaunchesFromCentreWithThreeSecondsGrace()
    {
        HitOnLevelOne();
        // Taken before the click, so the check below counts exactly one ad shown by the revive.
        int ads = TGSDK.ShownCount;
        Run("click RelifeBut");
        Assert.Equal(ads + 1, TGSDK.ShownCount);
        // No count saved: 0 - 1 is at most 0, so an ad plays and -1 is kept.
        Assert.Equal(-1, PlayerPrefs.GetInt("RelifeCount"));
        Assert.Contains("Text AdText: 给予奖励", Host.Show());
        Assert.Equal(Vector3.zero, ShipPos);
        Assert.False(Over);
        Assert.Empty(Enemies);
        Assert.False(Active("UIGameOver"));
        Assert.True(Active("UILaunch"));
        float progress = Value("LevelProgress");
        // While UILaunch waits for a tap, the level progress must not move.
        Run("wait 1");
        Assert.Equal(progress, Value("LevelProgress"));
        Run("click SuspendGameBut");
        Assert.True(Until(() => !Active("UILaunch"), 1));
        // The ship collides again only 3 s after the relaunch.
        Run("wait 1");
        Hit();
        Assert.False(Over);
        // 1 s plus 2.1 s puts this hit at 3.1 s after the relaunch, past the grace period, so it
        // ends play again.
        Run("wait 2.1");
        Hit();
        Assert.True(Over);
    }

    [Fact]
    public void CountdownEndChargesFivePowerAndShowsRestart()
    {
        HitOnLevelOne();
        float progress = Value("LevelProgress");
        // 1.1 s have already passed since the hit, so 3.1 s more carries the three-second
        // countdown to its end.
        Run("wait 3.1");
        Assert.False(Active("UIGameOver"));
        Assert.True(Active("UIReStart"));
        // The power of 20 that HitOnLevelOne set, less the 5 charged when the countdown ended.
        Assert.Equal(15, User.PowerCount);
        string show = Host.Show();
        Assert.Contains("Page UIReStart/LevelBar: 1 (1)", show);
        // The progress is shown as a whole percent, cut down rather than rounded: 0.158 shows as
        // 15.
        Assert.Contains("Text CompleteProgress/Value: " + (int)(progress * 100), show);
        Assert.Equal(progress, Value("LevelSlider"));
        Assert.Contains("Text UIReStart/HpSubText: 体力-5", show);
        Assert.True(GameObject.Find("RestartBut").GetComponent<Button>().interactable);
        // After a program restart the power still reads 15, so the charge was saved and not only
        // held in memory.
        Restart();
        Assert.Equal(15, User.PowerCount);
    }

    [Fact]
    public void ClosingReviveWithoutPowerDisablesRetry()
    {
        // Power of 0, so closing the window leaves nothing to charge.
        HitOnLevelOne(0);
        Run("click CloseBut");
        Assert.True(Active("UIReStart"));
        Assert.Equal(0, User.PowerCount);
        Assert.Contains("Text UIReStart/HpSubText: 体力不足", Host.Show());
        // Host.Execute is called directly because Run would fail on the "No active" answer that
        // this check expects.
        Assert.Contains("No active button", Host.Execute("click RestartBut"));
    }

    [Fact]
    public void RetryRestartsLevelFromItsBeginning()
    {
        StartLevel(1);
        // Six seconds of play, so a restart from the beginning can be told apart from a resume.
        Run("wait 6");
        Hit();
        Run("wait 1.1");
        Run("click CloseBut");
        Run("click RestartBut");
        Assert.False(Active("UIReStart"));
        Assert.True(Active("UILaunch"));
        Assert.Empty(Enemies);
        Assert.Equal(Vector3.zero, GameObject.Find("Background").transform.position);
        Run("wait 1");
        Assert.Empty(Enemies);
        Run("click SuspendGameBut");
        Assert.True(Until(() => !Active("UILaunch"), 1));
        Run("wait 1.5");
        // From zero, 1.5 s of play gives 1.5/20 to 2/20; a resume would have kept the progress of
        // about 6/20.
        Assert.InRange(Value("LevelProgress"), 1.5f / 20, 2f / 20);
        // The spawn timer starts over too: the first enemy waits its 2 s again.
        Assert.Empty(Enemies);
        // The background moves down 0.55 per second from the origin, so 1.5 s to 2 s of scrolling
        // puts it between these heights.
        Assert.InRange(GameObject.Find("Background").transform.position.y, -0.55f * 2, -0.55f * 1.5f);
        Assert.Equal(15, User.PowerCount);
    }

    [Fact]
    public void RetryStartsTheStarClockOver()
    {
        StartLevel(4);
        Spawned("NormalStar1");
        Hit();
        Run("wait 1.1");
        Run("click CloseBut");
        Run("click RestartBut");
        Run("click SuspendGameBut");
        // As on a first run, NormalStar1 comes after its 8 s, not 6 s past the last run's star.
        Assert.True(Until(() => Enemies.Any(e => e.name.StartsWith("NormalStar1")), 8.5f));
    }

    [Fact]
    public void ReturnLoadsStartScreenWithSavedData()
    {
        HitOnLevelOne();
        Run("click CloseBut");
        Run("click RetGameStart");
        string show = Host.Show();
        Assert.Contains("Scene: GameStart", show);
        // 20 less the 5 charged when the revive window was closed.
        Assert.Contains("Text Power/Value: 15", show);
        Assert.Contains("Page LevelBar: 1 (1)", show);
    }
}
