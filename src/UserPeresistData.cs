using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the player's data: the live UserResourceEntity, saved as JSON in PlayerPrefs, or the
/// first-play data when nothing is saved.
/// </summary>
public class UserPeresistData : Singleton<UserPeresistData>
{
    private const string SaveKey = "UserResource";

    private UserResourceEntity m_UserResource;

    /// <summary>
    /// Set while a ship upgrade is paid from TempMineralCount and not yet confirmed or cancelled.
    /// </summary>
    private bool m_UpgradePending;

    public UserPeresistData()
    {
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CancelUpShip, new OnActionHandler(this.UpgradeEndMethod));
    }

    public UserResourceEntity GetUserResource()
    {
        if (m_UserResource == null)
        {
            string json = PlayerPrefs.GetString(SaveKey, "");
            if (json.Length == 0)
            {
                InitData();
            }
            else
            {
                m_UserResource = JsonMapper.ToObject<UserResourceEntity>(json);
            }
        }
        // With no upgrade pending, the temporary count is the real one, so minerals gained
        // outside the ship house are not lost when an upgrade is confirmed.
        if (!m_UpgradePending)
        {
            m_UserResource.TempMineralCount = m_UserResource.MineralCount;
        }
        return m_UserResource;
    }

    /// <summary>
    /// The first-play data: level 1 and the first ship at its base speed.
    /// </summary>
    public void InitData()
    {
        ShipEntity firstShip = Singleton<LocalDataMgr>.Instance.LoadShipData()[0];
        m_UserResource = new UserResourceEntity()
        {
            MineralCount = 100,
            TempMineralCount = 100,
            PowerCount = 20,
            StoneCount = 10,
            CurrentLevel = 1,
            MaxLevel = 1,
            SelectedShip = firstShip.Id,
        };
        SetOwnShips(new Dictionary<int, int>() { { firstShip.Id, (int)firstShip.ShipSpeed } });
    }

    public void SaveToJson()
    {
        PlayerPrefs.SetString(SaveKey, JsonMapper.ToJson(GetUserResource()));
    }

    public void ConsumeHP(int hp)
    {
        UserResourceEntity user = GetUserResource();
        user.PowerCount = System.Math.Max(0, user.PowerCount - hp);
    }

    /// <summary>
    /// Whether the minerals not yet committed to an upgrade cover the cost.
    /// </summary>
    public bool CheckUseMineral(int cost)
    {
        return cost <= GetUserResource().TempMineralCount;
    }

    /// <summary>
    /// Pays the cost from TempMineralCount; MineralCount changes only when the upgrade is confirmed.
    /// </summary>
    public void TempUserMineral(int cost)
    {
        UserResourceEntity user = GetUserResource();
        m_UpgradePending = true;
        user.TempMineralCount -= cost;
    }

    /// <summary>
    /// Adds the ship to the owned ships at its base speed; false when it is owned already.
    /// </summary>
    public bool BuyShip(int shipId)
    {
        Dictionary<int, int> ownShips = ParseOwnShips(GetUserResource().OwnShips);
        if (ownShips.ContainsKey(shipId))
        {
            return false;
        }
        ShipEntity ship = Singleton<LocalDataMgr>.Instance.LoadShipData().Find(s => s.Id == shipId);
        ship.ShipHaveBuy = true;
        ownShips.Add(shipId, (int)ship.ShipSpeed);
        SetOwnShips(ownShips);
        return true;
    }

    /// <summary>
    /// The owned ships of OwnShips JSON text, ship id to speed.
    /// </summary>
    public static Dictionary<int, int> ParseOwnShips(string ownShips)
    {
        Dictionary<string, int> ships = JsonMapper.ToObject<Dictionary<string, int>>(ownShips);
        return ships.ToDictionary(p => int.Parse(p.Key), p => p.Value);
    }

    /// <summary>
    /// Every ship of LocalDataMgr, the owned ones of OwnShips JSON text marked bought at their speed.
    /// </summary>
    public static List<ShipEntity> ApplyOwnShips(string ownShips)
    {
        Dictionary<int, int> owned = ParseOwnShips(ownShips);
        List<ShipEntity> ships = Singleton<LocalDataMgr>.Instance.LoadShipData();
        foreach (ShipEntity ship in ships)
        {
            int speed;
            ship.ShipHaveBuy = owned.TryGetValue(ship.Id, out speed);
            if (ship.ShipHaveBuy)
            {
                ship.ShipSpeed = speed;
            }
        }
        return ships;
    }

    public void SetOwnShips(Dictionary<int, int> ownShips)
    {
        GetUserResource().OwnShips = JsonMapper.ToJson(ownShips.ToDictionary(p => p.Key.ToString(), p => p.Value));
    }

    private void UpgradeEndMethod(object parameter)
    {
        m_UpgradePending = false;
    }
}
