/*
 * Finds the start canvas's widgets by name in GetMemberReference and wires six buttons. Through
 * AddDispatchClick, each button dispatches a fixed event type, content and parameter. Most other
 * methods pass straight through to the head bar, the level bar or the ship house. ScrollLevel and
 * SetLevelRefrence also look the level up in LocalDataMgr and update its title, keeping the old
 * title when no level has that Id. Ship sprites come from ResourcesMgr under PlayerSprite and are
 * cached after their first load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start screen's UI: it passes GameStartMgr's calls on to the head bar, the level bar and the
/// ship house, and its buttons send the start-screen events.
/// </summary>
public class UIGameStartCtrl : UIBase
{
    private UIHeadBar m_HeadBar;

    private UILevelBar m_LevelBar;

    private Image m_ShipImage;

    private UIShipHouse m_ShipHouse;

    /// <summary>
    /// Whether the ship house's list has been filled.
    /// </summary>
    public bool ConfigureShip { get; set; }

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        GameObject canvas = BaseOption.GetCanvas(UIWindowName.GameStartCanvas);
        m_HeadBar = BaseOption.FindChild<UIHeadBar>(canvas, "HeadBar");
        m_LevelBar = BaseOption.FindChild<UILevelBar>(canvas, "LevelBar");
        m_ShipImage = BaseOption.FindChild<Image>(canvas, "ShipImage");
        m_ShipHouse = BaseOption.FindChild<UIShipHouse>(canvas, WindowUIType.UIShipHouse.ToString());

        // NextLevelIcon dispatches ScrollLevelDir.Left and PreviousLevelIcon dispatches Right.
        // Whatever handles ScrollLevel receives these values as given.
        AddDispatchClick(canvas, "NextLevelIcon", ObserverEventType.PlayerCtrlEvent, ObserverEventContent.ScrollLevel, ScrollLevelDir.Left);
        AddDispatchClick(canvas, "PreviousLevelIcon", ObserverEventType.PlayerCtrlEvent, ObserverEventContent.ScrollLevel, ScrollLevelDir.Right);
        AddDispatchClick(canvas, "ShipHouseBut", ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, WindowUIType.UIShipHouse);
        AddDispatchClick(canvas, "SignBut", ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, WindowUIType.UISign);
        AddDispatchClick(canvas, "LevelSelectBut", ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, WindowUIType.UILevelSelect);
        // Start loads no scene itself: SceneMgrMaster listens for EnterNewScene and loads the
        // scene named GameRun.
        AddDispatchClick(canvas, "StartBut", ObserverEventType.SceneActEvent, ObserverEventContent.EnterNewScene, SceneType.GameRun);
    }

    protected override void OnInit()
    {
    }

    private void AddDispatchClick(GameObject canvas, string butName, ObserverEventType type, ObserverEventContent content, object parameter)
    {
        // Each listener captures its own type, content and parameter, so the buttons don't share
        // values, and every press sends the same parameter object.
        BaseOption.FindChild<Button>(canvas, butName).onClick.AddListener(() =>
        {
            Singleton<EventObserverMgr>.Instance.Dispatch(type, content, parameter);
        });
    }

    public void OpenUIWindow(string canvasName, WindowUIType type, bool open)
    {
        UIWindowBase.SetWindowOpen(canvasName, type, open);
    }

    public void SetResourceCount(SetResourceEnum type, int count)
    {
        // Any other SetResourceEnum value is ignored.
        switch (type)
        {
            case SetResourceEnum.SetMineral:
                m_HeadBar.SetMineralCount(count);
                break;
            case SetResourceEnum.SetPower:
                m_HeadBar.SetPowerCount(count);
                break;
            case SetResourceEnum.SetStone:
                m_HeadBar.SetStoneCount(count);
                break;
        }
    }

    public void RefreshUserResourceUI()
    {
        m_HeadBar.RefreshUI();
    }

    /// <summary>
    /// Shows the ship's sprite on the start screen.
    /// </summary>
    public void SetGameStartShipUI(int shipId)
    {
        // The id must exist in the ship data. Otherwise Find returns null, and reading ShipSprite
        // on the next line throws.
        ShipEntity ship = Singleton<LocalDataMgr>.Instance.LoadShipData().Find(s => s.Id == shipId);
        // With cache set, each sprite is loaded from Resources once and reused after that. The
        // path is the PlayerSprite folder plus the ship's sprite name.
        m_ShipImage.sprite = Singleton<ResourcesMgr>.Instance.LoadSprite(ResourcesMgr.ResourceType.PlayerSprite, ship.ShipSprite, true);
    }

    public void SetCurrentLevel(int level, int maxLevel, GameLevel levelData)
    {
        m_LevelBar.SetCurrentLevel(level, maxLevel);
        // levelData must not be null here, unlike in ShowLevelTitle, which checks.
        m_LevelBar.SetLevelTitle(levelData.LevelTitle);
    }

    public void ScrollLevel(ScrollLevelDir dir)
    {
        m_LevelBar.ScrollLevel(dir);
        // The title is read back from the bar after the scroll, so it names whatever level the bar
        // ended on.
        ShowLevelTitle(m_LevelBar.GetCurLevel());
    }

    public int GetCurLevel()
    {
        return m_LevelBar.GetCurLevel();
    }

    public void SetLevelRefrence(int level)
    {
        m_LevelBar.SetLevelRefrence(level);
        ShowLevelTitle(level);
    }

    private void ShowLevelTitle(int level)
    {
        GameLevel levelData = Singleton<LocalDataMgr>.Instance.LoadGameLevelData().Find(l => l.Id == level);
        // A level Id with no data keeps the previous title.
        if (levelData != null)
        {
            m_LevelBar.SetLevelTitle(levelData.LevelTitle);
        }
    }

    public void SetShipHouseData(List<ShipEntity> ships)
    {
        m_ShipHouse.SetShipScrollData(ships);
    }

    public void SetShipHouseInit(ShipEntity ship)
    {
        m_ShipHouse.SetShipHouseInit(ship);
    }

    public void SelectShipRefrence(ShipEntity ship)
    {
        m_ShipHouse.SelectShipRefrence(ship);
    }

    public void UpSpeedMineralChange(int speed)
    {
        m_ShipHouse.UpSpeedMineralChange(speed);
    }

    public void UpShipSpeed(int speed)
    {
        m_ShipHouse.UpShipSpeed(speed);
    }

    public void RefreshBuyUI()
    {
        m_ShipHouse.RefreshBuyUI();
    }
}
