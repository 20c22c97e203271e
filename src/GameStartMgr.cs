/*
 * Runs the start screen: it shows the player's resources, level and ship, and answers UI events
 * through EventObserverMgr. GetMemberReference closes the loader, finds the UI and data
 * controllers under "GameStartCtrls", and registers eleven handlers. DestroySelf removes the same
 * eleven, event type and content for each. OnInit then loads the user's resources into the UI and
 * starts the login music. Every handler receives an object and casts it to the type its event
 * carries, so a sender passing another type throws. Ship upgrades work on temporary values:
 * UpSpeedMethod changes them, CancelUpShipMethod reverts them, and ChangeUserOwnShipMethod commits
 * the minerals and saves.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameStartMgr : AbstractMgrBase
{
    #region MemberField

    /// <summary>
    /// Main UI controller for the start scene; every handler reports its result through it.
    /// </summary>
    private UIGameStartCtrl m_GameStartUI;

    private StartDataCtrl m_DataCtrl;

    /// <summary>
    /// User resource entity captured in SetUserResource; level scrolling writes its CurrentLevel.
    /// </summary>
    private UserResourceEntity m_UserData;

    /// <summary>
    /// Ship list cached on the first opening of the ship house, reused on later openings.
    /// </summary>
    private List<ShipEntity> m_OwnShipDatas;

    /// <summary>
    /// When set, user data is initialised with InitData before it is read.
    /// </summary>
    public bool Test;

    #endregion

    #region Logic

    public GameStartMgr()
    {
    }

    protected override void DestroySelf()
    {
        // Each removal mirrors a registration in GetMemberReference; adding an event means adding
        // it in both places.
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, new OnActionHandler(this.OpenWindowMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, new OnActionHandler(this.CloseWindowMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.SelectLevel, new OnActionHandler(this.SelectLevelMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.RefreshUserResourceUI, new OnActionHandler(this.RefreshUserResourceUIMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.ScrollLevel, new OnActionHandler(this.ScrollLevelMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CloseAudio, new OnActionHandler(this.CloseAudioMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SelectShip, new OnActionHandler(this.SelectShipMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.ChangeUserOwnShipData, new OnActionHandler(this.ChangeUserOwnShipMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.UpSpeed, new OnActionHandler(this.UpSpeedMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CancelUpShip, new OnActionHandler(this.CancelUpShipMethod));
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.BuyShip, new OnActionHandler(this.BuyShipMethod));
    }

    protected override void GetMemberReference()
    {
        // The loader closes as soon as references are gathered, before OnInit fills the UI.
        SingletonMono<SceneMgrMaster>.Instance.CloseLoader();

        GameObject tGameStartCtrls = GameObject.Find("GameStartCtrls");
        this.m_GameStartUI = BaseOption.FindChild<UIGameStartCtrl>(tGameStartCtrls, "UICtrl");
        this.m_DataCtrl = BaseOption.FindChild<StartDataCtrl>(tGameStartCtrls, "StartDataCtrl");
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, new OnActionHandler(this.OpenWindowMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, new OnActionHandler(this.CloseWindowMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.SelectLevel, new OnActionHandler(this.SelectLevelMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.RefreshUserResourceUI, new OnActionHandler(this.RefreshUserResourceUIMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.ScrollLevel, new OnActionHandler(this.ScrollLevelMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CloseAudio, new OnActionHandler(this.CloseAudioMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SelectShip, new OnActionHandler(this.SelectShipMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.ChangeUserOwnShipData, new OnActionHandler(this.ChangeUserOwnShipMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.UpSpeed, new OnActionHandler(this.UpSpeedMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CancelUpShip, new OnActionHandler(this.CancelUpShipMethod));
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.BuyShip, new OnActionHandler(this.BuyShipMethod));
    }

    protected override void OnInit()
    {
        this.SetUserResource();
        SingletonMono<AudioBackgroundMgr>.Instance.Play(GameTags.LoginBgSound);
    }

    private void SelectShipMethod(object parameter)
    {
        ShipEntity entity = (ShipEntity)parameter;
        this.m_GameStartUI.SelectShipRefrence(entity);
    }

    private void SetUserResource()
    {
        UserResourceEntity entity;
        if (Test)
        {
            Singleton<UserPeresistData>.Instance.InitData();
            entity = Singleton<UserPeresistData>.Instance.GetUserResource();
        }
        else
        {
            entity = Singleton<UserPeresistData>.Instance.GetUserResource();
        }
        this.m_GameStartUI.SetResourceCount(SetResourceEnum.SetMineral, entity.MineralCount);
        this.m_GameStartUI.SetResourceCount(SetResourceEnum.SetPower, entity.PowerCount);
        this.m_GameStartUI.SetResourceCount(SetResourceEnum.SetStone, entity.StoneCount);
        // Levels above 15 wrap back to 1, so a saved level 16 opens at level 1. This happens
        // before the level data is looked up.
        if (entity.CurrentLevel > 15)
        {
            entity.CurrentLevel = 1;
        }

        this.m_UserData = entity;
        //设置用户当前所选飞船
        this.m_GameStartUI.SetGameStartShipUI(this.m_UserData.SelectedShip);

        GameLevel levelData = this.m_DataCtrl.GetLevelDataWithID(entity.CurrentLevel);
        this.m_GameStartUI.SetCurrentLevel(entity.CurrentLevel, entity.MaxLevel, levelData);

    }

    private void CancelUpShipMethod(object parameter)
    {
        // Undoing an upgrade copies each owned ship's committed speed back over its temporary
        // speed, and committed minerals over the temporary count.
        var ships = this.m_DataCtrl.GetShipData(this.m_UserData.OwnShips);
        foreach (var ship in ships)
        {
            ship.ShipTempSpeed = ship.ShipSpeed;
        }

        var tempUser = Singleton<UserPeresistData>.Instance.GetUserResource();
        tempUser.TempMineralCount = tempUser.MineralCount;
    }

    private void UpSpeedMethod(object parameter)
    {
        // The payload must hold string entries "Speed" and "SelectShipID"; a missing key or
        // non-numeric text throws.
        Dictionary<string, string> tData = (Dictionary<string, string>)parameter;
        string tSpeed = tData["Speed"];
        string tSelectShipID = tData["SelectShipID"];

        int tNextSpeed = int.Parse(tSpeed);
        int tSetSelectShipID = int.Parse(tSelectShipID);

        ShipEntity tSelectShip = this.m_DataCtrl.GetSingleShipDataWithID(tSetSelectShipID);
        // A speed equal to ShipMaxSpeed is still allowed; only a higher one is refused, with a log
        // and no change.
        if (tNextSpeed > tSelectShip.ShipMaxSpeed)
        {
            Debug.Log("已达到最大速度");
        }
        else
        {
            // The cost is 10 per step above speed 1: next speed 4 costs 30 minerals.
            int lastMineral = 10 * (tNextSpeed - 1);
            if (Singleton<UserPeresistData>.Instance.CheckUseMineral(lastMineral))
            {
                // Only the temporary speed and mineral count change; nothing is saved until
                // ChangeUserOwnShipMethod.
                tSelectShip.ShipTempSpeed = tNextSpeed;
                this.m_GameStartUI.UpSpeedMineralChange(tNextSpeed);
                Singleton<UserPeresistData>.Instance.TempUserMineral(lastMineral);
                this.m_GameStartUI.UpShipSpeed(tNextSpeed);
            }
            else
            {
                Debug.Log("不可升级");
            }
        }
    }

    private void ChangeUserOwnShipMethod(object parameter)
    {
        int tShipId = (int)parameter;
        this.m_DataCtrl.ShipJsonDataToList(this.m_UserData);
        UserResourceEntity user = Singleton<UserPeresistData>.Instance.GetUserResource();
        // The temporary mineral count left by upgrades becomes the real count. The chosen ship is
        // then selected and the result saved.
        user.MineralCount = user.TempMineralCount;
        user.SelectedShip = tShipId;
        this.m_DataCtrl.ChangeUserOwnShipData(tShipId);
        this.m_GameStartUI.RefreshUserResourceUI();

        Singleton<UserPeresistData>.Instance.SaveToJson();
        this.m_GameStartUI.SetGameStartShipUI(tShipId);
    }

    /// <summary>
    /// 购买飞船测试
    /// </summary>
    /// <param name="parameter"></param>
    private void BuyShipMethod(object parameter)
    {
        int tNewShipId = (int)parameter;
        // Saving and refreshing the shop happen only when the purchase succeeds.
        if (Singleton<UserPeresistData>.Instance.BuyShip(tNewShipId))
        {
            Singleton<UserPeresistData>.Instance.SaveToJson();
            m_GameStartUI.RefreshBuyUI();
        }
    }

    private void CloseAudioMethod(object parameter)
    {
        // True stops the background music and false resumes it.
        bool isClose = (bool)parameter;
        if (isClose)
        {
            SingletonMono<AudioBackgroundMgr>.Instance.StopPlayAudio();
        }
        else
        {
            SingletonMono<AudioBackgroundMgr>.Instance.ResumePlayAudio();
        }
    }

    private void ScrollLevelMethod(object parameter)
    {
        ScrollLevelDir dir = (ScrollLevelDir)parameter;
        this.m_GameStartUI.ScrollLevel(dir);
        // The level comes back from the UI after it scrolls, so the stored level follows what the
        // UI displays.
        int curLevel = this.m_GameStartUI.GetCurLevel();
        this.m_UserData.CurrentLevel = curLevel;
    }

    private void SelectLevelMethod(object parameter)
    {
        int levelID = (int)parameter;
        UserResourceEntity user = Singleton<UserPeresistData>.Instance.GetUserResource();
        // The level goes to the persisted user resource, not to m_UserData.
        user.CurrentLevel = levelID;
        
        this.m_GameStartUI.SetLevelRefrence(levelID);
    }

    private void RefreshUserResourceUIMethod(object parameter)
    {
        this.m_GameStartUI.RefreshUserResourceUI();
    }
    private void OpenWindowMethod(object parameter)
    {
        WindowUIType uiType = (WindowUIType)parameter;
        // The window opens before any type-specific set-up below.
        m_GameStartUI.OpenUIWindow(UIWindowName.GameStartCanvas, uiType, true);
        switch (uiType)
        {
            case WindowUIType.None:
                break;
            case WindowUIType.UILevelSelect:
                break;
            case WindowUIType.UIShipHouse:
                //刷新飞船列表
                if (!this.m_GameStartUI.ConfigureShip)
                {
                    var tShips = this.m_DataCtrl.GetShipData(this.m_UserData.OwnShips);
                    this.m_GameStartUI.SetShipHouseData(tShips);
                    this.m_GameStartUI.ConfigureShip = true;
                    this.m_OwnShipDatas = tShips;
                }
                else
                {
                    this.m_GameStartUI.SetShipHouseInit(this.m_OwnShipDatas[0]);
                }
                break;
            default:
                break;
        }
    }
    private void CloseWindowMethod(object parameter)
    {
        WindowUIType uiType = (WindowUIType)parameter;
        // The same UI call with false closes the window.
        m_GameStartUI.OpenUIWindow(UIWindowName.GameStartCanvas, uiType, false);
    }

    #endregion
}
