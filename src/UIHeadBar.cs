/*
 * Top bar showing mineral, power and gem stone counts, each in a "Value" text found under its own
 * button. GetMemberReference wires the buttons and finds the texts, and the mineral and setting
 * buttons ask the event manager to open their windows. Counts are either pushed in through the Set
 * methods or pulled from the user's stored resources by RefreshUI.
 */
using UnityEngine.UI;

public class UIHeadBar : UIBase
{
    private Text m_MineralCount;
    private Text m_PowerCount;
    private Text m_StoneCount;

    private Button m_MineralBut;
    private Button m_PowerBut;
    private Button m_GemStoneBut;
    private Button m_SettingBut;

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        m_MineralBut = BaseOption.FindChild<Button>(this.gameObject, "Mineral");
        m_MineralBut.onClick.AddListener(() => { ExchangeMineralButClick(); });
        m_PowerBut = BaseOption.FindChild<Button>(this.gameObject, "Power");
        m_PowerBut.onClick.AddListener(() => { PowerButClick(); });
        m_GemStoneBut = BaseOption.FindChild<Button>(this.gameObject, "GemStone");
        m_GemStoneBut.onClick.AddListener(() => { GemStoneButClick(); });
        m_SettingBut = BaseOption.FindChild<Button>(this.gameObject, "Setting");
        m_SettingBut.onClick.AddListener(() => { SettingButClick(); });

        // The count labels are looked up under the buttons, so these lines must follow the button
        // lookups above.
        m_MineralCount = BaseOption.FindChild<Text>(m_MineralBut.gameObject, "Value");
        m_PowerCount = BaseOption.FindChild<Text>(m_PowerBut.gameObject, "Value");
        m_StoneCount = BaseOption.FindChild<Text>(m_GemStoneBut.gameObject, "Value");
    }

    protected override void OnInit()
    {
    }

    void ExchangeMineralButClick()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, WindowUIType.UIMineralExchange);
    }

    void PowerButClick()
    {

    }

    void GemStoneButClick()
    {

    }

    void SettingButClick()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.OpenWindowUI, WindowUIType.UISetting);
    }

    /// <summary>
    /// Each setter writes straight to a label assigned in GetMemberReference, so that method must
    /// have run first.
    /// </summary>
    public void SetMineralCount(int mineralCount)
    {
        m_MineralCount.text = mineralCount.ToString();

    }

    public void SetPowerCount(int powerCount)
    {
        m_PowerCount.text = powerCount.ToString();
    }

    public void SetStoneCount(int stoneCount)
    {
        m_StoneCount.text = stoneCount.ToString();
    }

    /// <summary>
    /// Only the mineral and stone labels are refreshed here; the power label changes only through
    /// SetPowerCount.
    /// </summary>
    public void RefreshUI()
    {
        var usrRes = Singleton<UserPeresistData>.Instance.GetUserResource();
        m_MineralCount.text = usrRes.MineralCount.ToString();
        m_StoneCount.text = usrRes.StoneCount.ToString();
    }
}
