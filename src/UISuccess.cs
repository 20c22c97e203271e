/*
 * Level-complete window with a level bar, the amount gained, and a reward shown as a count with an
 * icon. Both the reward button and the double button dispatch EnterNextLevel, with payload 0 for
 * the normal claim and 1 for the doubled one.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class UISuccess : UIWindowBase
{
    private UILevelBar m_LevelBar;
    private Text m_GetInfoValue;
    private Text m_BounceValue;
    private Image m_BounceUnit;
    private Button m_EnterNextLevelBut;
    private Button m_DoubleBut;

    protected override void OnInit()
    {
    }

    protected override void GetMemberReference()
    {
        //等级进度条
        m_LevelBar = BaseOption.FindChild<UILevelBar>(this.gameObject, "LevelBar");
        //获得数量
        var getInfo = BaseOption.FindChild(this.gameObject, "GetInfo");
        m_GetInfoValue = BaseOption.FindChild<Text>(getInfo, "Value");
        //赠送道具
        var bounceButGo = BaseOption.FindChild(this.gameObject, "BounceBut");
        m_BounceValue = BaseOption.FindChild<Text>(bounceButGo, "Value");
        m_BounceUnit = BaseOption.FindChild<Image>(bounceButGo, "Unit");
        m_EnterNextLevelBut = BaseOption.FindChild<Button>(this.gameObject, "BounceBut");
        m_EnterNextLevelBut.onClick.AddListener(() => { EnterNextButClick(); });
        //双倍领取
        m_DoubleBut = BaseOption.FindChild<Button>(this.gameObject, "DoubleBut");
        m_DoubleBut.onClick.AddListener(() => { DoubleBounceButClick(); });
    }

    protected override void DestroySelf()
    {

    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// fix is passed on unchanged to UILevelBar.SetCurrentLevel, which decides its effect.
    /// </summary>
    public void SetCurrentLevel(int level, int maxLevel, bool fix = false)
    {
        m_LevelBar.SetCurrentLevel(level, maxLevel, fix);
    }

    public void HideLeftItem()
    {
        m_LevelBar.SetLeftItemHidden();
    }

    public void SetBounceType(LevelBounceType type)
    {
        // The sprite is loaded from the UIOther resources by the enum member's name, so each
        // LevelBounceType value needs a sprite of the same name.
        m_BounceUnit.sprite = Singleton<ResourcesMgr>.Instance.LoadSprite(ResourcesMgr.ResourceType.UIOther, type.ToString());
    }

    public void SetGetInfoValue(int value)
    {
        m_GetInfoValue.text = value.ToString();
    }

    public void SetBounceValue(int value)
    {
        m_BounceValue.text = value.ToString();
    }


    void DoubleBounceButClick()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevel, 1);
    }

    void EnterNextButClick()
    {
        // The dictionary records the next level, one above the stored current level, with Double
        // set to "0".
        var usrResource = Singleton<UserPeresistData>.Instance.GetUserResource();
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("Level", (usrResource.CurrentLevel + 1).ToString());
        dic.Add("Double", "0");

        // Payload 0 separates this plain claim from the 1 sent by DoubleBounceButClick.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNextLevel, 0);
    }
}
