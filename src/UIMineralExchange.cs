/*
 * Lets the player trade gems for minerals at four minerals per gem. The + and - buttons step the
 * gem amount by one, between 0 and the gem count read from GetUserResource, and the mineral amount
 * follows at four times that. OnEnable resets both amounts to 0. The exchange button adds the
 * minerals to and subtracts the gems from the user resource entity, then dispatches a resource
 * refresh and a close event for this window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 矿产兑换
/// </summary>
public class UIMineralExchange : UIWindowBase {


    #region Button - 按钮

    private Button m_CloseBut;
    private Button m_AddBut;
    private Button m_SubBut;
    #endregion

    #region Text - 文本

    private Text m_GemCountText;
    private Text m_MineralCountText;
    #endregion

    #region Button - 按钮

    private Button m_ConfirmExchangeBut;
    #endregion

    /// <summary>
    /// 钻石数量
    /// </summary>
    private int m_GemStoneCount;

    /// <summary>
    /// 矿产数量
    /// </summary>
    private int m_MineralCount;

    /// <summary>
    /// 最大钻石数量
    /// </summary>
    private int m_GemMaxCount;



    protected override void OnInit() {

        

    }


    protected override void GetMemberReference() {

        m_CloseBut = BaseOption.FindChild<Button>(gameObject, "CloseBut");
        m_CloseBut.onClick.AddListener(() => {
            CloseWindowClick();
        });


        m_AddBut = BaseOption.FindChild<Button>(gameObject, "AddBut");
        m_AddBut.onClick.AddListener(()=> {
            // + 按钮
            OptionButClick(1);
        });

        m_SubBut = BaseOption.FindChild<Button>(gameObject, "SubBut");
        m_SubBut.onClick.AddListener(() => {
            // - 按钮
            OptionButClick(-1);
        });



        m_MineralCountText = BaseOption.FindChild<Text>(gameObject, "MineralValueText");
        m_GemCountText = BaseOption.FindChild<Text>(gameObject, "GemValueText");

        m_ConfirmExchangeBut = BaseOption.FindChild<Button>(gameObject, "ExchangeBut");
        m_ConfirmExchangeBut.onClick.AddListener(()=> {
            ConfirmExchangeButClick();
        });

        // 获取钻石数量
        UserResourceEntity userResourceData = Singleton<UserPeresistData>.Instance.GetUserResource();
        m_GemMaxCount = userResourceData.StoneCount;


    }


    protected override void DestroySelf() { }


    private void OnEnable() {

        m_MineralCount = 0;
        m_GemStoneCount = 0;
        m_MineralCountText.text = m_MineralCount.ToString();
        m_GemCountText.text = m_GemStoneCount.ToString();

        // 获取钻石数量
        UserResourceEntity userResourceData = Singleton<UserPeresistData>.Instance.GetUserResource();
        // Read again on every enable, so each opening is bounded by the gem count held at that
        // moment.
        m_GemMaxCount = userResourceData.StoneCount;

    }


    /// <summary>
    /// 检测兑换数值
    /// </summary>
    /// <param name="value"></param>
    bool CheckExchangeValue(int value) {

        // Accepts values from 0 to m_GemMaxCount inclusive; a rejected value only logs, and the
        // caller then leaves both amounts unchanged.
        if(value < 0) {

            Debug.Log("值不可小于0");

            return false;
        }


        if(value > m_GemMaxCount) {

            Debug.Log("值不可大于拥有数量");

            return false;
        }

        return true;
    }


    /// <summary>
    /// 关闭界面
    /// </summary>
    private void CloseWindowClick() {

        // 通知场景编辑关闭UI
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UIMineralExchange);
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    void OptionButClick(int option) {

        // Steps from the last accepted gem amount: at 0, - tries -1 and is refused; at 3, + gives
        // 4 gems and 16 minerals, provided at least 4 gems are owned.
        int curValue = m_GemStoneCount;

        if(option > 0) {
            curValue++;
        } else {
            curValue--;
        }


        if (CheckExchangeValue(curValue) == true) {

            m_MineralCount = curValue * 4;
            m_MineralCountText.text = m_MineralCount.ToString();
            m_GemStoneCount = curValue;
            m_GemCountText.text = m_GemStoneCount.ToString();

            // 钻石兑换矿产
            m_MineralCountText.text = m_MineralCount.ToString();


        }


    }

    /// <summary>
    /// 确认兑换
    /// </summary>
    void ConfirmExchangeButClick() {

        UserResourceEntity userResource = Singleton<UserPeresistData>.Instance.GetUserResource();
        // Applies the last accepted amounts to the entity returned by GetUserResource; at 0 and 0
        // the resources stay the same, but both events are still sent.
        userResource.MineralCount += m_MineralCount;  // 获取矿产

        userResource.StoneCount -= m_GemStoneCount;   // 减少钻石

        // 数据刷新
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.RefreshUserResourceUI, null);

        // 关闭界面
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UIMineralExchange);
    }

}
