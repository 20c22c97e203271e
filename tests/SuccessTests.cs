/*
 * Plays whole levels through the PlayTest helpers and checks what happens when a level's time runs
 * out: the ship flies off, the rewards window opens, and collecting or doubling the reward updates
 * the user. Each test begins with PlayToEnd, waits past the ship's exit before clicking a reward
 * button, and then uses Restart to confirm that the new values survive a reload.
 */
using Together;
using Xunit;

/// <summary>Finish a level.</summary>
public class SuccessTests : PlayTest
{
    /// <summary>Plays the level from the top-left corner, reviving when hit, until its time is up.</summary>
    private static void PlayToEnd(int level)
    {
        StartLevel(level);
        Park(-4.8f, 8.5f);
        // Polls until LevelProgress reaches 1 within the limit of 300. Whenever the game-over
        // window shows, it clicks revive and then the suspend button so that play can go on.
        Assert.True(Until(() =>
        {
            if (Active("UIGameOver"))
            {
                Run("click RelifeBut");
                Run("click SuspendGameBut");
            }
            return Value("LevelProgress") >= 1;
        }, 300));
    }

    [Fact]
    public void TimeUpFliesShipOutAndOpensRewards()
    {
        PlayToEnd(1);
        // Level one's timer runs out about 20 seconds into game time.
        Assert.InRange(UnityEngine.Time.time, 20f, 20.2f);
        Run("wait 0.75");
        Assert.Empty(Enemies);
        Assert.False(Over);
        Assert.True(ShipPos.y > 9.6f + 1);
        // After 0.75 s the window is still closed, and 0.1 s later it is open, so it appears
        // within that gap.
        Assert.False(Active("UISuccess"));
        Run("wait 0.1");
        Assert.True(Active("UISuccess"));
        string show = Host.Show();
        Assert.Contains("Text GetInfo/Value: 2", show);
        Assert.Contains("Text BounceBut/Value: 15", show);
        Assert.Contains("Image BounceBut/Unit: Mineral", show);
    }

    [Fact]
    public void CollectAddsRewardAndOpensNextLevel()
    {
        PlayToEnd(1);
        Run("wait 0.9");
        Run("click BounceBut");
        string show = Host.Show();
        Assert.Contains("Scene: GameStart", show);
        Assert.Contains("Text Power/Value: 22", show);
        // The 15 minerals shown as the level-one reward are added to the 100 from first play,
        // giving 115.
        Assert.Contains("Text Mineral/Value: 115", show);
        Assert.Contains("Text GemStone/Value: 10", show);
        Assert.Contains("Page LevelBar: 2 (2)", show);
        Assert.Contains("Text LevelBar/LevelTitle: Debris Field", show);
        Restart();
        // Reading back after the restart proves that the reward and both level fields were saved.
        Assert.Equal(new[] { 22, 115, 2, 2 }, new[] { User.PowerCount, User.MineralCount, User.CurrentLevel, User.MaxLevel });
    }

    [Fact]
    public void DoubleGivesTwiceTheGemsAfterAnAd()
    {
        PlayToEnd(2);
        Run("wait 0.9");
        string show = Host.Show();
        Assert.Contains("Text GetInfo/Value: 2", show);
        Assert.Contains("Text BounceBut/Value: 20", show);
        Assert.Contains("Image BounceBut/Unit: GemStone", show);
        int ads = TGSDK.ShownCount;
        Run("click DoubleBut");
        // Exactly one ad is shown for the doubled reward.
        Assert.Equal(ads + 1, TGSDK.ShownCount);
        Assert.Contains("Scene: GameStart", Host.Show());
        Restart();
        // 50 gems is twice the 20 shown, plus the 10 that collecting level one leaves untouched,
        // and minerals stay at 100.
        Assert.Equal(new[] { 24, 50, 100, 3 }, new[] { User.PowerCount, User.StoneCount, User.MineralCount, User.CurrentLevel });
    }

    [Fact]
    public void AfterLevelFifteenStartBeginsAtLevelOne()
    {
        PlayToEnd(15);
        Run("wait 0.9");
        Run("click BounceBut");
        // Collecting the reward after level 15 sets the current level back to 1 instead of 16.
        Assert.Equal(1, User.CurrentLevel);
        Assert.Contains("Text LevelBar/LevelTitle: First Flight", Host.Show());
        Run("click StartBut");
        Assert.Contains("Page RunLevelBar: 1 (1)", Host.Show());
    }
}
