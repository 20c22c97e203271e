/*
 * Level-failed window with a level bar, a progress slider and a percentage text, plus restart and
 * back-to-start buttons that play a click sound and dispatch scene events. SetCurrentLevel updates
 * the bar and then checks the user's power, so restart can only be pressed while power remains.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRestart : UIWindowBase
{
    private UILevelBar m_LevelBar;
    private Button m_RestartBut;
    private Button m_RetGameStartBut;
    private Slider m_LevelSlider;
    private Text m_ProgressText;
    private Text m_RelifeHPText;

    protected override void OnInit()
    {
    }

    protected override void GetMemberReference()
    {
        //前往按钮
        m_RestartBut = BaseOption.FindChild<Button>(this.gameObject, "RestartBut");
        m_RestartBut.onClick.AddListener(() => { RestartButClickMethod(); });
        //返回按钮
        m_RetGameStartBut = BaseOption.FindChild<Button>(this.gameObject, "RetGameStart");
        m_RetGameStartBut.onClick.AddListener(() => { RetGameStartClickMethod(); });
        // The progress text is the "Value" child under CompleteProgress, not a direct child of
        // this window.
        m_LevelSlider = BaseOption.FindChild<Slider>(this.gameObject, "LevelSlider");
        var completeGo = BaseOption.FindChild(this.gameObject, "CompleteProgress");
        m_ProgressText = BaseOption.FindChild<Text>(completeGo, "Value");
        m_LevelBar = BaseOption.FindChild<UILevelBar>(this.gameObject, "LevelBar");
        m_RelifeHPText = BaseOption.FindChild<Text>(this.gameObject, "HpSubText");
    }

    protected override void DestroySelf()
    {

    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Besides updating the bar, this is the only place the power check runs, so the restart button
    /// reflects power as of the last call.
    /// </summary>
    public void SetCurrentLevel(int level, int maxLevel)
    {
        m_LevelBar.SetSingleLevel(level);
        CheckUserHP();
    }

    void CheckUserHP()
    {
        var usrResource = Singleton<UserPeresistData>.Instance.GetUserResource();
        // Zero or negative power disables restart and shows the not-enough-power text; any
        // positive amount enables it with the cost text, whatever the exact amount.
        if (usrResource.PowerCount <= 0)
        {
            m_RelifeHPText.text = "体力不足";
            m_RestartBut.interactable = false;
        }
        else
        {
            m_RelifeHPText.text = "体力-5";
            m_RestartBut.interactable = true;
        }
    }

    void RestartButClickMethod()
    {
        SingletonMono<AudioEffectMgr>.Instance.Play(GameTags.ButEffect1);
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.ReInit);
    }

    void RetGameStartClickMethod()
    {
        SingletonMono<AudioEffectMgr>.Instance.Play(GameTags.ButEffect1);
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNewScene, SceneType.GameStart);
    }

    /// <summary>
    /// percent is written straight to the slider, which Unity clamps to the slider's configured min
    /// and max.
    /// </summary>
    public void SetLevelSlider(float percent)
    {
        m_LevelSlider.value = percent;
    }

    public void SetLevelProgress(int value)
    {
        m_ProgressText.text = value.ToString();
    }
}
