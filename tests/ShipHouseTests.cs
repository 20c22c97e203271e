/*
 * Drives the ship house through Host text commands and checks Host.Show's text dump and the saved
 * User fields. OpenShipHouse can seed the owned ships as JSON mapping ship id to speed, then
 * starts the host and opens the house. Ship reads a ship entity from LocalDataMgr. The tests show
 * upgrades held in temporary values (TempMineralCount, ShipTempSpeed) until ConfirmBut commits
 * them, while CloseBut drops them.
 */
using UnityEngine;
using Xunit;

/// <summary>The ship house: browse, buy, upgrade, cancel and confirm.</summary>
public class ShipHouseTests : GameTest
{
    private static string OpenShipHouse(string ownShips = null)
    {
        // With null, whatever User.OwnShips already holds is kept.
        if (ownShips != null) User.OwnShips = ownShips;
        Host.Start();
        Run("click ShipHouseBut");
        return Host.Show();
    }

    private static ShipEntity Ship(int id)
    {
        return Singleton<LocalDataMgr>.Instance.LoadShipData().Find(s => s.Id == id);
    }

    [Fact]
    public void BrowseListsEveryShipAndShowsTheSelectedOne()
    {
        string show = OpenShipHouse("{\"1\":7}");
        Assert.Contains("ShipItem(Clone)/ShipImage: RocketSprite", show);
        Assert.Contains("ShipItem(Clone)/ShipImage: EagleSprite", show);
        Assert.Contains("ShipItem(Clone)/ShipImage: HuntSkySprite", show);
        Assert.Contains("Text ShipHouseContent/UpSpeedText: 7", show);
        // The cost shown follows the speed at ten per point: speed 7 costs 70, and speed 6 costs
        // 60 in another test.
        Assert.Contains("Text ShipUp/UpText: 升级需要70个矿石", show);
        Run("click NextShipBut");
        show = Host.Show();
        Assert.Contains("Depict: A swift ship with a narrow body.", show);
        Assert.Contains("Text ShipHouseContent/UpSpeedText: 6", show);
        Assert.Contains("Slider ShipHouseContent/UpSlider: 0.50", show);
        Assert.Contains("BuyShipText: Build this ship", show);
        // A ship that is not owned shows no upgrade text.
        Assert.DoesNotContain("ShipUp/UpText", show);
        Run("swipe ShipTypeScroll -200");
        Assert.Contains("Depict: A heavy hunter built for speed.", Host.Show());
        Run("click CloseBut");
        Run("click ShipHouseBut");
        show = Host.Show();
        // Reopening the house starts again at page 1, the Rocket.
        Assert.Contains("Page ShipHouseContent/ShipTypeScroll: 1", show);
        Assert.Contains("Depict: A light rocket, easy to steer.", show);
    }

    [Fact]
    public void ArrowsStepFromTheShipShown()
    {
        OpenShipHouse();
        Run("swipe ShipTypeScroll -200");
        // Reaching the heavy hunter here means the arrow counted on from the page the swipe left,
        // not from the page before it.
        Run("click NextShipBut");
        Assert.Contains("Depict: A heavy hunter built for speed.", Host.Show());
        Run("click CloseBut");
        Run("click ShipHouseBut");
        Run("click NextShipBut");
        // After reopening, the arrow starts again from the first ship.
        Assert.Contains("Depict: A swift ship with a narrow body.", Host.Show());
    }

    [Fact]
    public void BuyMakesTheShipOwnedAndSaves()
    {
        OpenShipHouse();
        Run("click NextShipBut");
        Run("click BuyShipBut");
        Assert.True(Ship(2).ShipHaveBuy);
        Assert.Contains("ShipUp/UpText", Host.Show());
        // Execute returns the host's reply, so the refusal of an inactive button can be checked as
        // text.
        Assert.Contains("No active button BuyShipBut", Host.Execute("click BuyShipBut"));
        // Buying a ship that is already owned returns false.
        Assert.False(Singleton<UserPeresistData>.Instance.BuyShip(2));
        Restart();
        // After a restart the saved list holds ship 2 at its listed speed of 6.
        Assert.Equal("{\"1\":5,\"2\":6}", User.OwnShips);
        Assert.Equal(100, User.MineralCount);
    }

    [Fact]
    public void UpgradeRaisesTheSpeedWithoutCommitting()
    {
        OpenShipHouse();
        Run("click UpAddBut");
        string show = Host.Show();
        Assert.Contains("Text ShipHouseContent/UpSpeedText: 6", show);
        Assert.Contains("Slider ShipHouseContent/UpSlider: 0.60", show);
        Assert.Contains("Text ShipUp/UpText: 升级需要60个矿石", show);
        Assert.Contains("Text Mineral/Value: 100", show);
        Assert.Equal(100, User.MineralCount);
        // One upgrade at speed 5 costs 50, so only the temporary count falls, from 100 to 50,
        // while the committed count and ShipSpeed stay unchanged.
        Assert.Equal(50, User.TempMineralCount);
        Assert.Equal(5, Ship(1).ShipSpeed);
    }

    [Fact]
    public void UpgradeIsRefusedAtMaxSpeed()
    {
        OpenShipHouse("{\"1\":10}");
        Run("click UpAddBut");
        Assert.Contains("Text ShipHouseContent/UpSpeedText: 10", Host.Show());
        // At speed 10 the upgrade does nothing, and confirming spends no minerals.
        Assert.Equal(10, Ship(1).ShipTempSpeed);
        Run("click ConfirmBut");
        Assert.Equal(100, User.MineralCount);
    }

    [Fact]
    public void UpgradeIsRefusedForWantOfMinerals()
    {
        // 49 is one short of the 50 that the first Rocket upgrade costs.
        User.MineralCount = 49;
        OpenShipHouse();
        Run("click UpAddBut");
        Assert.Contains("Text ShipHouseContent/UpSpeedText: 5", Host.Show());
        Run("click ConfirmBut");
        Assert.Equal(49, User.MineralCount);
        Assert.Equal("{\"1\":5}", User.OwnShips);
    }

    [Fact]
    public void CancelDropsThePendingUpgrades()
    {
        OpenShipHouse();
        Run("click UpAddBut");
        Run("click CloseBut");
        // Closing resets the temporary speed and minerals to their committed values, so the later
        // confirm has nothing to commit.
        Assert.Equal(5, Ship(1).ShipTempSpeed);
        Assert.Equal(100, User.TempMineralCount);
        Run("click ShipHouseBut");
        Run("click ConfirmBut");
        Assert.Equal(100, User.MineralCount);
        Assert.Equal("{\"1\":5}", User.OwnShips);
    }

    [Fact]
    public void ConfirmCommitsAndKeepsMineralsGainedOutside()
    {
        OpenShipHouse("{\"1\":5,\"2\":6}");
        Run("click CloseBut");
        Run("click Mineral");
        Run("click AddBut");
        Run("click ExchangeBut");
        Run("click ShipHouseBut");
        Run("click NextShipBut");
        Run("click UpAddBut");
        Run("click ConfirmBut");
        // The exchange adds 4 to make 104, and Eagle's upgrade from 6 to 7 costs 60. That leaves
        // 44, so minerals gained outside the house survive the confirm.
        Assert.Equal(104 - 60, User.MineralCount);
        // Confirming also selects the ship on screen and closes the house.
        Assert.Equal(2, User.SelectedShip);
        Assert.Null(GameObject.Find("UIShipHouse"));
        string show = Host.Show();
        Assert.Contains("Text Mineral/Value: 44", show);
        Assert.Contains("Image ShipImage: EagleSprite", show);
        // After a reload, the minerals, the selected ship and the upgraded speed are still there.
        Restart(true);
        show = Host.Show();
        Assert.Contains("Text Mineral/Value: 44", show);
        Assert.Contains("Image ShipImage: EagleSprite", show);
        Assert.Equal("{\"1\":5,\"2\":7}", User.OwnShips);
    }
}
