using System.Collections.Generic;

/// <summary>
/// The start screen's data: levels and ships from LocalDataMgr, with the player's owned ships and
/// their speeds (UserResourceEntity.OwnShips) laid over the shared ShipEntity objects.
/// </summary>
public class StartDataCtrl : AbstractBehaviour
{
    protected override void GetMemberReference()
    {
    }

    protected override void OnInit()
    {
    }

    public GameLevel GetLevelDataWithID(int levelId)
    {
        return Singleton<LocalDataMgr>.Instance.LoadGameLevelData().Find(l => l.Id == levelId);
    }

    public ShipEntity GetSingleShipDataWithID(int shipId)
    {
        return Singleton<LocalDataMgr>.Instance.LoadShipData().Find(s => s.Id == shipId);
    }

    /// <summary>
    /// Every ship, the owned ones at their own speed; no upgrade is pending on any of them.
    /// </summary>
    public List<ShipEntity> GetShipData(string ownShips)
    {
        List<ShipEntity> ships = UserPeresistData.ApplyOwnShips(ownShips);
        foreach (ShipEntity ship in ships)
        {
            ship.ShipTempSpeed = ship.ShipSpeed;
        }
        return ships;
    }

    /// <summary>
    /// Marks the user's owned ships as bought, at their saved speeds.
    /// </summary>
    public void ShipJsonDataToList(UserResourceEntity user)
    {
        UserPeresistData.ApplyOwnShips(user.OwnShips);
    }

    /// <summary>
    /// Commits the upgraded speed of every owned ship into the user's OwnShips.
    /// </summary>
    public void ChangeUserOwnShipData(int shipId)
    {
        UserPeresistData userData = Singleton<UserPeresistData>.Instance;
        Dictionary<int, int> ownShips = UserPeresistData.ParseOwnShips(userData.GetUserResource().OwnShips);
        foreach (ShipEntity ship in Singleton<LocalDataMgr>.Instance.LoadShipData())
        {
            if (ownShips.ContainsKey(ship.Id))
            {
                ship.ShipSpeed = ship.ShipTempSpeed;
                ownShips[ship.Id] = (int)ship.ShipTempSpeed;
            }
        }
        userData.SetOwnShips(ownShips);
    }
}
