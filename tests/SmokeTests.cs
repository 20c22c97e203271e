using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void StartShows()
    {
        Restart(true);
        Assert.Contains("Scene: GameStart", Host.Show());
    }
}
