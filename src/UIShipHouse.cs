/*
 * Drives a shipyard window: GetMemberReference finds the child widgets by name and wires their
 * clicks, SetShipScrollData builds one scroll page per ship and selects the first, and
 * SelectShipRefrence fills the description, speed, slider, upgrade cost and buy-or-upgrade layout
 * for the chosen ship. Player actions are not applied here; buying, speeding up, confirming and
 * closing are sent as events through EventObserverMgr, and results are shown through the public
 * methods RefreshBuyUI and UpShipSpeed. The selected ship's ID, its max speed and the page index
 * are the state these handlers share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShipHouse : UIWindowBase {
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private Button m_CloseBut;

    /// <summary>
    /// 船舶厂按钮
    /// </summary>
    private Toggle m_ShipHouseCheck;

    /// <summary>
    /// 成就按钮
    /// </summary>
    private Toggle m_AchievementCheck;

    /// <summary>
    /// 船舶厂内容
    /// </summary>
    private GameObject m_ShipHouseContent;

    /// <summary>
    /// 成就内容
    /// </summary>
    private GameObject m_AchievementContent;

    /// <summary>
    /// 船舰改装内容
    /// </summary>
    private GameObject m_ShipUpContent;

    /// <summary>
    /// 船简介
    /// </summary>
    private GameObject m_ShipDepict;

    /// <summary>
    /// 建造船舶文本
    /// </summary>
    private Text m_BuyShipText;

    /// <summary>
    /// 购买船舶
    /// </summary>
    private Button m_ShipBuyBut;

    /// <summary>
    /// 船速提升
    /// </summary>
    private Button m_SpeedAddBut;

    /// <summary>
    /// 船舶选择滚动
    /// </summary>
    private ShipTypeScoll m_ShipScroll;

    /// <summary>
    /// 船描述
    /// </summary>
    private Text m_DepctTxt;

    /// <summary>
    /// 船舶速度
    /// </summary>
    private Text m_SpeedTxt;

    /// <summary>
    /// 船舶提升矿石
    /// </summary>
    private Text m_UpLevelText;

    /// <summary>
    /// 船舶页码
    /// </summary>
    private int m_PageIndex = 1;

    /// <summary>
    /// 船舶最小页码
    /// </summary>
    private int m_MinPage = 1;

    /// <summary>
    /// 船舶最大页面
    /// </summary>
    private int m_MaxPage = 3;

    /// <summary>
    /// 确认按钮
    /// </summary>
    private Button m_ConfirmBut;

    /// <summary>
    /// 前一船舶切换
    /// </summary>
    private Button m_PriviousBut;

    /// <summary>
    /// Steps the scroll one page right, up to m_MaxPage.
    /// </summary>
    private Button m_NextShipBut;

    /// <summary>
    /// 船舶数据集合
    /// </summary>
    private List<ShipEntity> m_ShipDatas;

    /// <summary>
    /// 选中船舶ID
    /// </summary>
    private int m_SelectedShipID;

    /// <summary>
    /// 选中船舶最大速度
    /// </summary>
    private float m_SelectedShipMaxSpeed;

    /// <summary>
    /// Shows the current speed as a fraction of the selected ship's max speed, so it stays within
    /// 0..1 while speed does not exceed the max.
    /// </summary>
    private Slider m_UpShipSpeedSlider;

    protected override void OnInit ()
	{
        // Default selection until SelectShipRefrence replaces it; m_BuyShipText is only assigned
        // in GetMemberReference, so that method must have run before OnInit.
        m_SelectedShipID = 1;
        m_BuyShipText.gameObject.SetActive(false);
	}

    protected override void GetMemberReference()
    {
        m_CloseBut = BaseOption.FindChild<Button>(gameObject, "CloseBut");
        m_CloseBut.onClick.AddListener(() => {
            CloseWindowClick();
        });

        m_ShipHouseCheck = BaseOption.FindChild<Toggle>(gameObject,"ShipHouseToggle");
        // Both toggles share one handler that ignores the passed value and re-reads both isOn
        // states, so each content panel simply follows its own toggle.
        m_ShipHouseCheck.onValueChanged.AddListener(( value) => {
            ToggleValueChange(value);
        });
        m_AchievementCheck = BaseOption.FindChild<Toggle>(gameObject,"AchievementToggle");
        m_AchievementCheck.onValueChanged.AddListener((value) => {
            ToggleValueChange(value);
        });
        m_ShipHouseContent = BaseOption.FindChild(gameObject,"ShipHouseContent");
        // The shipyard tab starts visible and the achievement tab hidden.
        m_ShipHouseContent.gameObject.SetActive(true);
        m_AchievementContent = BaseOption.FindChild(gameObject,"AchievementContent");
        m_AchievementContent.gameObject.SetActive(false);

        m_ShipScroll = BaseOption.FindChild<ShipTypeScoll>(gameObject, "ShipTypeScroll");

        m_DepctTxt = BaseOption.FindChild<Text>(gameObject, "Depict");
        m_SpeedTxt = BaseOption.FindChild<Text>(gameObject,"UpSpeedText");

        m_SpeedAddBut = BaseOption.FindChild<Button>(gameObject, "UpAddBut");
        m_SpeedAddBut.onClick.AddListener(() => {
            ShipSpeedAddClick();
        });

        m_ShipBuyBut = BaseOption.FindChild<Button>(gameObject, "BuyShipBut");
        m_ShipBuyBut.onClick.AddListener(() => {
            ShipBuyClick();
        });
        // Hidden until a selected ship turns out to be unbought.
        m_ShipBuyBut.gameObject.SetActive(false);

        m_ConfirmBut = BaseOption.FindChild<Button>(gameObject, "ConfirmBut");
        m_ConfirmBut.onClick.AddListener(() => {
            ConfirmButClick();
        });

        m_UpShipSpeedSlider = BaseOption.FindChild<Slider>(gameObject, "UpSlider");

        m_PriviousBut = BaseOption.FindChild<Button>(gameObject, "PriviousShipBut");
        m_PriviousBut.onClick.AddListener(() => {
            ScrollPageClick(ScrollLevelDir.Left);
        });

        m_NextShipBut = BaseOption.FindChild<Button>(gameObject, "NextShipBut");
        m_NextShipBut.onClick.AddListener(() => {
            ScrollPageClick(ScrollLevelDir.Right);
        });

        m_UpLevelText = BaseOption.FindChild<Text>(gameObject, "UpText");

        m_ShipUpContent = BaseOption.FindChild(gameObject,"ShipUp");
        m_ShipDepict = BaseOption.FindChild(gameObject, "ShipDepict");
        m_BuyShipText = BaseOption.FindChild<Text>(gameObject, "BuyShipText");
    }

    protected override void DestroySelf()
    {
    }

    public override void InActive()
    {
        base.InActive();
        // After the base handling, dispatches CancelUpShip with no payload each time the window is
        // made inactive.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.CancelUpShip,null);
    }

    /// <summary>
    /// 船速提升价格刷新
    /// </summary>
    public void UpSpeedMineralChange(int speed) {
        // Cost is ten ore per unit of speed: speed 5 produces the text 升级需要50个矿石.
        speed *= 10;
        System.Text.StringBuilder str = new System.Text.StringBuilder("升级需要");
        str.Append(speed.ToString());
        str.Append("个矿石");

        m_UpLevelText.text = str.ToString();
    }

    /// <summary>
    /// 船舶厂开启时调用
    /// </summary>
    public void SetShipHouseInit(ShipEntity ship) {
        //选中船初始为1并水平滚动到ID为1的船上
        m_ShipScroll.SetCurrentPage(1);
        SelectShipRefrence(ship);
    }

    /// <summary>
    /// 选择船后刷新
    /// </summary>
    public void SelectShipRefrence(ShipEntity shipData) {
        // Caches the ID and max speed so the buy, speed-up and confirm handlers and UpShipSpeed
        // act on this ship.
        m_SelectedShipID = shipData.Id;
        // The arrows step from the page shown, which a swipe or a reopening may have changed.
        m_PageIndex = m_ShipScroll.CurrentPage;
        m_SelectedShipMaxSpeed = shipData.ShipMaxSpeed;
        //刷新描述
        m_DepctTxt.text = shipData.ShipDepict;
        //刷新速度
        m_SpeedTxt.text = int.Parse(shipData.ShipSpeed.ToString()).ToString();
        //刷新速度滚动条
        m_UpShipSpeedSlider.value = shipData.ShipSpeed / shipData.ShipMaxSpeed;
        //刷新建造价格
        UpSpeedMineralChange((int)shipData.ShipSpeed);

        // Unbought ships show the buy button and text and hide the upgrade area and speed button;
        // bought ships get the reverse, the same layout RefreshBuyUI sets.
        if (!shipData.ShipHaveBuy) {
            m_ShipUpContent.SetActive(false);
            m_SpeedAddBut.gameObject.SetActive(false);
            m_ShipBuyBut.gameObject.SetActive(true);
            m_BuyShipText.gameObject.SetActive(true);
        }else {
            m_ShipUpContent.SetActive(true);
            m_SpeedAddBut.gameObject.SetActive(true);
            m_ShipBuyBut.gameObject.SetActive(false);
            m_BuyShipText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 购买船刷新UI
    /// </summary>
    public void RefreshBuyUI() {
        // Switches to the bought layout without re-reading any ship data, so it matches the
        // selection only when the selected ship is the one bought.
        m_ShipUpContent.SetActive(true);
        m_SpeedAddBut.gameObject.SetActive(true);
        m_ShipBuyBut.gameObject.SetActive(false);
        m_BuyShipText.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭界面点击
    /// </summary>
    private void CloseWindowClick() {
        // Closing is not done locally; the window type in the payload tells the receiver which
        // window to close.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UIShipHouse);        
    }

    /// <summary>
    /// 设置船Scroll滚动列表
    /// </summary>
    public void SetShipScrollData(List<ShipEntity> datas) {
        //清空当前所有船
        m_ShipScroll.RemoveAllPages(true);
        // Kept in the same order as the pages added below, one page per ship.
        m_ShipDatas = datas;
        GameObject ship = null;
        for (int i = 0; i < datas.Count; i++) {            
            // Loads a new ShipItem instance per entry; its Page component becomes a scroll page
            // and its UIShipItem shows that ship's image.
            ship = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.UIOther, "ShipItem", true, true);
            m_ShipScroll.AddPage(ship.GetComponent<UI.Pagination.Page>());
            UIShipItem item = ship.GetComponent<UIShipItem>();
            item.SetShipImg(datas[i]);
        }
        // Selects the first ship, so datas must hold at least one entry or the index throws.
        SelectShipRefrence(datas[0]);
    }

    /// <summary>
    /// 滚动页点击
    /// </summary>
    private void ScrollPageClick(ScrollLevelDir dir) {
        // Clamps to m_MinPage..m_MaxPage, which is 1..3: on page 2, Left gives 1; on page 3, Right
        // stays 3.
        switch (dir) {
            case ScrollLevelDir.Left:
                if (m_PageIndex == m_MinPage) {
                    m_PageIndex = m_MinPage;
                }else {
                    m_PageIndex--;
                }
                break;
            case ScrollLevelDir.Right:
                if (m_PageIndex == m_MaxPage) {
                    m_PageIndex = m_MaxPage;
                }else {
                    m_PageIndex++;
                }
                break;
            default:
                break;
        }

        // Scrolls even when the index did not change.
        m_ShipScroll.SetCurrentPage(m_PageIndex);
    }

    /// <summary>
    /// 点击船购买
    /// </summary>
    private void ShipBuyClick() {
        // Only sends the request with the selected ID; the layout changes only when RefreshBuyUI
        // or SelectShipRefrence is called.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent,ObserverEventContent.BuyShip,m_SelectedShipID);
    }

    /// <summary>
    /// 船速度提升点击
    /// </summary>
    private void ShipSpeedAddClick() {
        //当前速度增加
        int speed = int.Parse(m_SpeedTxt.text);
        // Steps from the speed currently displayed, so text 4 sends Speed 5. Both values travel as
        // strings keyed Speed and SelectShipID, and nothing on screen changes here.
        speed++;
        Dictionary<string, string> tData = new Dictionary<string, string>();
        tData.Add("Speed", speed.ToString());
        tData.Add("SelectShipID",m_SelectedShipID.ToString());
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent,ObserverEventContent.UpSpeed,tData);
    }

    /// <summary>
    /// 船速度提升
    /// </summary>
    public void UpShipSpeed(int speed) {
        m_SpeedTxt.text = speed.ToString();
        // An int divided by the float max gives a fraction: speed 4 with max 10 sets the slider to
        // 0.4.
        m_UpShipSpeedSlider.value = speed / m_SelectedShipMaxSpeed;
    }

    private void ConfirmButClick() {
        // Records the selected ship as the user's ship, closes the window, then asks for user data
        // to be saved, in that order.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.ChangeUserOwnShipData, m_SelectedShipID);
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UIShipHouse);
        //通知保存数据
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SaveUserData, null);
    }

    private void ToggleValueChange(bool value) {        
            m_ShipHouseContent.gameObject.SetActive(m_ShipHouseCheck.isOn);
            m_AchievementContent.gameObject.SetActive(m_AchievementCheck.isOn);
    }
}
