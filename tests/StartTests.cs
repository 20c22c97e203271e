/*
 * Drives the start screen through text commands and checks it by searching the text dump that
 * Host.Show returns for lines pairing an object's path with its value. Each test sets user fields,
 * starts or restarts the host, clicks buttons with Run, then asserts on the dump, on user fields,
 * or on whether a window's GameObject can be found. StartWith fixes the highest level reached
 * before the screen is built. AssertBarOn checks the level bar, its title and the chosen level
 * together. Clicks that should be refused go through Host.Execute so that its reply text can be
 * matched.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The start screen: what it shows, its windows and the level choice.</summary>
public class StartTests : GameTest
{
    /// <summary>
    /// Sets MaxLevel before Host.Start so that the screen is built with that many levels reachable.
    /// </summary>
    private static void StartWith(int maxLevel)
    {
        User.MaxLevel = maxLevel;
        Host.Start();
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so a window that is hidden or destroyed both
    /// count as closed.
    /// </summary>
    private static bool IsOpen(WindowUIType window)
    {
        return GameObject.Find(window.ToString()) != null;
    }

    [Fact]
    public void StartScreenShowsTheFirstPlayData()
    {
        Restart(true);
        string show = Host.Show();
        Assert.Contains("Scene: GameStart", show);
        // Compares against the live User fields, so the check holds whatever the first-play
        // amounts are.
        Assert.Contains("Text Mineral/Value: " + User.MineralCount, show);
        Assert.Contains("Text Power/Value: " + User.PowerCount, show);
        Assert.Contains("Text GemStone/Value: " + User.StoneCount, show);
        Assert.Contains("Image ShipImage: RocketSprite", show);
        Assert.Contains("Page LevelBar: 1 (1)", show);
        Assert.Contains("Text LevelBar/LevelTitle: First Flight", show);
        Assert.Contains("Music: LoginBgSound", show);
    }

    [Fact]
    public void SavedUserIsShownOnTheNextStart()
    {
        User.MineralCount = 77;
        User.StoneCount = 3;
        User.CurrentLevel = 2;
        User.MaxLevel = 2;
        User.SelectedShip = 3;
        // Saving before the restart lets the reload read these values: ship 3 should show
        // HuntSkySprite and level 2 should be titled Debris Field.
        Singleton<UserPeresistData>.Instance.SaveToJson();
        Restart(true);
        string show = Host.Show();
        Assert.Contains("Text Mineral/Value: 77", show);
        Assert.Contains("Text GemStone/Value: 3", show);
        Assert.Contains("Image ShipImage: HuntSkySprite", show);
        Assert.Contains("Text LevelBar/LevelTitle: Debris Field", show);
    }

    [Fact]
    public void MineralExchangeTradesGemsForMinerals()
    {
        Restart(true);
        Run("click Mineral");
        Run("click AddBut");
        Run("click AddBut");
        Run("click SubBut");
        Run("click AddBut");
        // Add, add, sub, add leaves two gems, and at four minerals each the window shows 8.
        Assert.Contains("Text UIMineralExchange/MineralValueText: 8", Host.Show());
        Run("click ExchangeBut");
        // The exchange adds the 8 minerals and removes the 2 gems, which gives 108 and 8.
        Assert.Equal(108, User.MineralCount);
        Assert.Equal(8, User.StoneCount);
        Assert.Contains("Text Mineral/Value: 108", Host.Show());
        // A completed exchange closes the window by itself, and the next lines check that CloseBut
        // closes it too.
        Assert.False(IsOpen(WindowUIType.UIMineralExchange));
        Run("click Mineral");
        Run("click CloseBut");
        Assert.False(IsOpen(WindowUIType.UIMineralExchange));
    }

    [Fact]
    public void MineralExchangeReopensAtNothing()
    {
        Restart(true);
        Run("click Mineral");
        Run("click AddBut");
        Run("click AddBut");
        Run("click ExchangeBut");
        Run("click Mineral");
        string show = Host.Show();
        // The counters start again at zero instead of keeping the 2 gems from the last exchange.
        Assert.Contains("GemValueText: 0", show);
        Assert.Contains("MineralValueText: 0", show);
    }

    [Fact]
    public void MineralExchangeRefusesPastTheGemsOwned()
    {
        User.StoneCount = 1;
        Host.Start();
        Run("click Mineral");
        // With one gem owned, Sub at zero stays at zero and the second Add is refused, so the
        // window shows 1 gem for 4 minerals.
        Run("click SubBut");
        Run("click AddBut");
        Run("click AddBut");
        string show = Host.Show();
        Assert.Contains("GemValueText: 1", show);
        Assert.Contains("MineralValueText: 4", show);
        Run("click ExchangeBut");
        Assert.Equal(0, User.StoneCount);
        Assert.Equal(104, User.MineralCount);
    }

    [Fact]
    public void SettingsSwapChecksAndStopAndResumeTheMusic()
    {
        Restart(true);
        Run("click Setting");
        Run("click AudioBut");
        string show = Host.Show();
        // The first AudioBut click swaps the two check images and stops the music, and the second
        // click at 113 brings the login music back.
        Assert.Contains("Image UISetting/AudioCheck1: SettingEnableBut", show);
        Assert.Contains("Image UISetting/AudioCheck2: SettingDisableBut", show);
        Assert.Contains("Music: none", show);
        Run("click AudioBut");
        Assert.Contains("Music: LoginBgSound", Host.Show());
        Run("click ShackBut");
        Assert.Contains("Image UISetting/ShackCheck1: SettingEnableBut", Host.Show());
        Run("click CloseBut");
        Assert.False(IsOpen(WindowUIType.UISetting));
    }

    [Fact]
    public void SignInWindowOpensAndCloses()
    {
        Restart(true);
        Run("click SignBut");
        Assert.True(IsOpen(WindowUIType.UISign));
        Run("click CloseBut");
        Assert.False(IsOpen(WindowUIType.UISign));
    }

    /// <summary>The bar's current page and the title name the level, which is the one chosen, and no page shows one past the last.</summary>
    private static void AssertBarOn(int level)
    {
        string show = Host.Show();
        // Any page number passes and only the bracketed level is fixed, so for level 5 both "1
        // (5)" and "2 (5)" match.
        Assert.Matches(@"Page LevelBar: \d+ \(" + level + @"\)", show);
        Assert.Contains("Text LevelBar/LevelTitle: " + Singleton<LocalDataMgr>.Instance.LoadGameLevelData().Find(l => l.Id == level).LevelTitle, show);
        // Every visible page label must be a reached level, which rules out a page showing
        // MaxLevel + 1.
        Assert.All(Regex.Matches(show, @"Text PageItem\(Clone\)/Text: (\d+)"), m => Assert.InRange(int.Parse(m.Groups[1].Value), 1, User.MaxLevel));
        Assert.Equal(level, User.CurrentLevel);
    }

    [Fact]
    public void LevelArrowsStepThroughEveryLevelReached()
    {
        // Two and three levels page by label; four and more relabel four looping pages.
        foreach ((int current, int max) in new[] { (2, 2), (1, 3), (4, 4), (6, 6) })
        {
            Restart();
            User.CurrentLevel = current;
            // For (1, 3) the bar starts at the bottom, so the backward loop below runs zero times.
            StartWith(max);
            AssertBarOn(current);
            for (int level = current - 1; level >= 1; level--)
            {
                Run("click PreviousLevelIcon");
                AssertBarOn(level);
                // Clicks are spaced by half a second of game time before the next arrow press.
                Run("wait 0.5");
            }
            // At level 1 the back arrow is inactive, and Execute returns the refusal text instead
            // of the run failing.
            Assert.Contains("No active button PreviousLevelIcon", Host.Execute("click PreviousLevelIcon"));
            for (int level = 2; level <= max; level++)
            {
                Run("click NextLevelIcon");
                AssertBarOn(level);
                Run("wait 0.5");
            }
            Assert.Contains("No active button NextLevelIcon", Host.Execute("click NextLevelIcon"));
            // Stepping back and forward once more checks that the bar returns to the last level
            // and not past it.
            Run("click PreviousLevelIcon");
            Run("wait 0.5");
            Run("click NextLevelIcon");
            AssertBarOn(max);
        }
    }

    [Fact]
    public void LevelSelectOffersTheLevelsReachedAndShowsTheChoice()
    {
        StartWith(6);
        Run("click LevelSelectBut");
        // Level 7 lies beyond the six reached, so its button is not active.
        Assert.Contains("No active button Level7", Host.Execute("click Level7"));
        Run("click Level5");
        Assert.False(IsOpen(WindowUIType.UILevelSelect));
        AssertBarOn(5);
        Run("wait 0.5");
        // The arrows continue from the level chosen in the window.
        Run("click PreviousLevelIcon");
        AssertBarOn(4);
    }
}
